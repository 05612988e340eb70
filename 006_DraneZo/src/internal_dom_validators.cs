/// <summary>
/// Maps the script properties of the param element.
/// </summary>
internal sealed class ParamElementMap : ElementBinding<ParamElement>
{
    // --------------
    // Constructor
    // --------------

    public ParamElementMap(BindingContext context)
        : base(context)
    {
    }

    /// <summary>
    /// This is the tag name the binding is looked up by; together with NamespaceUri it identifies
    /// the element.
    /// </summary>
    override public string ElementName
    {
        get
        {
            return StringTable.Get(-880881342);
        }
    }

    override public string NamespaceUri
    {
        get
        {
            // ObjectElementMap returns the same table entry, so the param and object bindings
            // share one namespace.
            return StringTable.Get(-880878109);
        }
    }

    /// <summary>
    /// Each AddProperty call pairs a script name and access kind with a getter delegate and a
    /// setter delegate. Every setter unwraps the script value and runs it through
    /// Convert.ChangeType. An unconvertible value throws instead of being ignored; for example
    /// "abc" for an int gives a FormatException, and null for an int gives an InvalidCastException.
    /// </summary>
    override protected void MapProperties(AttributeRegistry<ParamElement>.Builder builder)
    {
        // This name key is the same table entry that ObjectElementMap uses for its own Type
        // property.
        builder.AddProperty(StringTable.Get(-881136263), MemberKind.ReadWrite,
            delegate (ParamElement elt) { return ToScriptValue(elt.Type); },
            delegate (ParamElement elt, ScriptValue2 value) { elt.Type = (string)System.Convert.ChangeType(value.Unwrap(), typeof(string)); });
        // Value is an int, so the getter boxes it with the object cast to reach the object
        // overload of ToScriptValue. A script "12" is stored as 12.
        builder.AddProperty(StringTable.Get(-881143530), MemberKind.ReadWrite,
            delegate (ParamElement elt) { return ToScriptValue((object)elt.Value); },
            delegate (ParamElement elt, ScriptValue2 value) { elt.Value = (int)System.Convert.ChangeType(value.Unwrap(), typeof(int)); });
    }
}

/// <summary>
/// Maps the script properties of the object element.
/// </summary>
internal sealed class ObjectElementMap : ElementBinding<ObjectElement2>
{
    // --------------
    // Constructor
    // --------------

    public ObjectElementMap(BindingContext context)
        : base(context)
    {
    }

    override public string ElementName
    {
        get
        {
            return StringTable.Get(-880881109);
        }
    }

    override public string NamespaceUri
    {
        get
        {
            return StringTable.Get(-880878109);
        }
    }

    override protected void MapProperties(AttributeRegistry<ObjectElement2>.Builder builder)
    {
        // The getter wraps the form through ValueConverter with the current context and passes a
        // missing form through as null. The setter casts GetObject directly to FormElement, so a
        // non-form object throws InvalidCastException.
        builder.AddProperty(StringTable.Get(-880877740), MemberKind.ReadWrite,
            delegate (ObjectElement2 elt)
            {
                ElementReference form = elt.Form;
                if (form == null)
                {
                    return null;
                }
                return ValueConverter.Wrap(form, GetContext()).ToValue();
            },
            delegate (ObjectElement2 elt, ScriptValue2 value) { elt.Form = (FormElement)value.GetObject(); });
        // The remaining string properties follow the same pattern as Type on the param element:
        // the value is read straight through and written after conversion to string.
        builder.AddProperty(StringTable.Get(-881150496), MemberKind.ReadWrite,
            delegate (ObjectElement2 elt) { return ToScriptValue(elt.Code); },
            delegate (ObjectElement2 elt, ScriptValue2 value) { elt.Code = (string)System.Convert.ChangeType(value.Unwrap(), typeof(string)); });
        builder.AddProperty(StringTable.Get(-880877989), MemberKind.ReadWrite,
            delegate (ObjectElement2 elt) { return ToScriptValue(elt.Align); },
            delegate (ObjectElement2 elt, ScriptValue2 value) { elt.Align = (string)System.Convert.ChangeType(value.Unwrap(), typeof(string)); });
        builder.AddProperty(StringTable.Get(-880877993), MemberKind.ReadWrite,
            delegate (ObjectElement2 elt) { return ToScriptValue(elt.Archive); },
            delegate (ObjectElement2 elt, ScriptValue2 value) { elt.Archive = (string)System.Convert.ChangeType(value.Unwrap(), typeof(string)); });
        builder.AddProperty(StringTable.Get(-881096357), MemberKind.ReadWrite,
            delegate (ObjectElement2 elt) { return ToScriptValue(elt.Border); },
            delegate (ObjectElement2 elt, ScriptValue2 value) { elt.Border = (string)System.Convert.ChangeType(value.Unwrap(), typeof(string)); });
        builder.AddProperty(StringTable.Get(-880878043), MemberKind.ReadWrite,
            delegate (ObjectElement2 elt) { return ToScriptValue(elt.CodeBase); },
            delegate (ObjectElement2 elt, ScriptValue2 value) { elt.CodeBase = (string)System.Convert.ChangeType(value.Unwrap(), typeof(string)); });
        builder.AddProperty(StringTable.Get(-880881101), MemberKind.ReadWrite,
            delegate (ObjectElement2 elt) { return ToScriptValue(elt.CodeType); },
            delegate (ObjectElement2 elt, ScriptValue2 value) { elt.CodeType = (string)System.Convert.ChangeType(value.Unwrap(), typeof(string)); });
        builder.AddProperty(StringTable.Get(-880881152), MemberKind.ReadWrite,
            delegate (ObjectElement2 elt) { return ToScriptValue(elt.ClassId); },
            delegate (ObjectElement2 elt, ScriptValue2 value) { elt.ClassId = (string)System.Convert.ChangeType(value.Unwrap(), typeof(string)); });
        builder.AddProperty(StringTable.Get(-881161619), MemberKind.ReadWrite,
            delegate (ObjectElement2 elt) { return ToScriptValue(elt.Data); },
            delegate (ObjectElement2 elt, ScriptValue2 value) { elt.Data = (string)System.Convert.ChangeType(value.Unwrap(), typeof(string)); });
        // Declare is a bool, so ChangeType applies the usual Convert rules. The string "true"
        // becomes true, a number 0 becomes false, and "yes" throws a FormatException.
        builder.AddProperty(StringTable.Get(-880881122), MemberKind.ReadWrite,
            delegate (ObjectElement2 elt) { return ToScriptValue((object)elt.Declare); },
            delegate (ObjectElement2 elt, ScriptValue2 value) { elt.Declare = (bool)System.Convert.ChangeType(value.Unwrap(), typeof(bool)); });
        builder.AddProperty(StringTable.Get(-881163022), MemberKind.ReadWrite,
            delegate (ObjectElement2 elt) { return ToScriptValue(elt.Height); },
            delegate (ObjectElement2 elt, ScriptValue2 value) { elt.Height = (string)System.Convert.ChangeType(value.Unwrap(), typeof(string)); });
        // Hspace, TabIndex and Vspace are ints. A script number such as 3.7 is rounded by Convert
        // to 4, and 2.5 goes to the even 2, rather than being truncated.
        builder.AddProperty(StringTable.Get(-880878030), MemberKind.ReadWrite,
            delegate (ObjectElement2 elt) { return ToScriptValue((object)elt.Hspace); },
            delegate (ObjectElement2 elt, ScriptValue2 value) { elt.Hspace = (int)System.Convert.ChangeType(value.Unwrap(), typeof(int)); });
        builder.AddProperty(StringTable.Get(-881142247), MemberKind.ReadWrite,
            delegate (ObjectElement2 elt) { return ToScriptValue(elt.Name); },
            delegate (ObjectElement2 elt, ScriptValue2 value) { elt.Name = (string)System.Convert.ChangeType(value.Unwrap(), typeof(string)); });
        builder.AddProperty(StringTable.Get(-880880916), MemberKind.ReadWrite,
            delegate (ObjectElement2 elt) { return ToScriptValue(elt.Standby); },
            delegate (ObjectElement2 elt, ScriptValue2 value) { elt.Standby = (string)System.Convert.ChangeType(value.Unwrap(), typeof(string)); });
        builder.AddProperty(StringTable.Get(-880878179), MemberKind.ReadWrite,
            delegate (ObjectElement2 elt) { return ToScriptValue((object)elt.TabIndex); },
            delegate (ObjectElement2 elt, ScriptValue2 value) { elt.TabIndex = (int)System.Convert.ChangeType(value.Unwrap(), typeof(int)); });
        // This uses the same name key as the param element's Type property.
        builder.AddProperty(StringTable.Get(-881136263), MemberKind.ReadWrite,
            delegate (ObjectElement2 elt) { return ToScriptValue(elt.Type); },
            delegate (ObjectElement2 elt, ScriptValue2 value) { elt.Type = (string)System.Convert.ChangeType(value.Unwrap(), typeof(string)); });
        builder.AddProperty(StringTable.Get(-880881431), MemberKind.ReadWrite,
            delegate (ObjectElement2 elt) { return ToScriptValue(elt.UseMap); },
            delegate (ObjectElement2 elt, ScriptValue2 value) { elt.UseMap = (string)System.Convert.ChangeType(value.Unwrap(), typeof(string)); });
        builder.AddProperty(StringTable.Get(-880878052), MemberKind.ReadWrite,
            delegate (ObjectElement2 elt) { return ToScriptValue((object)elt.Vspace); },
            delegate (ObjectElement2 elt, ScriptValue2 value) { elt.Vspace = (int)System.Convert.ChangeType(value.Unwrap(), typeof(int)); });
        builder.AddProperty(StringTable.Get(-881162750), MemberKind.ReadWrite,
            delegate (ObjectElement2 elt) { return ToScriptValue(elt.Width); },
            delegate (ObjectElement2 elt, ScriptValue2 value) { elt.Width = (string)System.Convert.ChangeType(value.Unwrap(), typeof(string)); });
    }
}

/// <summary>
/// Maps the script properties and methods of the text node.
/// </summary>
internal sealed class TextNodeMap : ElementBinding<TextNode>
{
    // --------------
    // Constructor
    // --------------

    public TextNodeMap(BindingContext context)
        : base(context)
    {
    }

    override public string ElementName
    {
        get
        {
            return StringTable.Get(-881185318);
        }
    }

    override public string NamespaceUri
    {
        get
        {
            // Text nodes use a different namespace table entry from the param and object bindings.
            return StringTable.Get(-880883528);
        }
    }

    override protected void MapProperties(AttributeRegistry<TextNode>.Builder builder)
    {
        // All four properties are read-only with a null setter, so a script can read these values
        // but has no setter to assign through.
        builder.AddProperty(StringTable.Get(-880895827), MemberKind.ReadOnly,
            delegate (TextNode elt) { return ToScriptValue((object)elt.IsElementContentWhitespace); },
            null);
        builder.AddProperty(StringTable.Get(-880895860), MemberKind.ReadOnly,
            delegate (TextNode elt) { return ToScriptValue(elt.WholeText); },
            null);
        builder.AddProperty(StringTable.Get(-881248030), MemberKind.ReadOnly,
            delegate (TextNode elt) { return ToScriptValue(elt.NodeName); },
            null);
        builder.AddProperty(StringTable.Get(-881248077), MemberKind.ReadOnly,
            delegate (TextNode elt) { return ToScriptValue((object)elt.NodeType); },
            null);
        // SplitText converts its first argument with ChangeType, so a numeric string like "5" is
        // accepted. An empty args array throws IndexOutOfRangeException.
        builder.AddMethod(StringTable.Get(-880895844), delegate (TextNode elt, ScriptValue2[] args)
        {
            int offset = (int)System.Convert.ChangeType(args[0].GetObject(), typeof(int));
            ElementReference result = elt.SplitText(offset);
            // A null node from SplitText is returned as null rather than wrapped, matching the
            // Form getter.
            if (result == null)
            {
                return null;
            }
            return ValueConverter.Wrap(result, GetContext()).ToValue();
        });
        builder.AddMethod(StringTable.Get(-880895636), delegate (TextNode elt, ScriptValue2[] args)
        {
            // Unlike SplitText, this casts the argument directly to string, so a number passed
            // from script throws InvalidCastException.
            string content = (string)args[0].GetObject();
            ElementReference result = elt.ReplaceWholeText(content);
            if (result == null)
            {
                return null;
            }
            return ValueConverter.Wrap(result, GetContext()).ToValue();
        });
    }
}
