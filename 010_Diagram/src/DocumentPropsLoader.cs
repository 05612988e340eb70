/*
 * Reads the document-properties section of a diagram from the processor's source and stores the
 * values on the Diagram passed in. The constructor records which property names are known. Run
 * checks the opening token, then walks the tokens at the owner's level and hands each property
 * entry to ApplyNamedProperty. That method uses the entry's name to pick a fixed reader for
 * alternate names, build numbers, edit time or the metric flag. For an unknown name it builds a
 * CustomProp through ParsePropType and SetCustomValue. The source is disposed when Run ends.
 */
using System;
using System.Globalization;

/// <summary>
/// Loads the document properties of a diagram.
/// </summary>
sealed class DocumentPropsLoader : ProcessorBase
{
    /// <summary>
    /// Target of all reads: the property readers write into diagram.DocumentProps, and ApplyMetric
    /// writes into diagram.Metric.
    /// </summary>
    private Aspose.Diagram.Diagram diagram;

    // Constructors
    public DocumentPropsLoader(Aspose.Diagram.Diagram diagram, DisposableBase fatroot)
        : base(diagram.DocumentProps.GetOwner(), fatroot)
    {
        this.diagram = diagram;
        // Registration has to happen before Run, because ApplyNamedProperty treats a name with no
        // registered handlers as a custom property.
        InitializeHandlers();
    }

    /// <summary>
    /// Registers the property handlers
    /// </summary>
    protected void InitializeHandlers()
    {
        // Each name is paired with one invoker. ApplyNamedProperty only tests whether GetHandlers
        // returns an array and never calls the invokers, so registering a name is what keeps it
        // out of the custom-property path. The first name registered here is also the token text
        // that Run looks for.
        GetOptions().Register(StringTable.GetString2(-231438909), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231438894)) });
        GetOptions().Register(StringTable.GetString2(-231438917), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231438946)) });
        GetOptions().Register(StringTable.GetString2(-231439257), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231439288)) });
        GetOptions().Register(StringTable.GetString2(-231439315), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231439307)) });
        GetOptions().Register(StringTable.GetString2(-231439335), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231439126)) });
        GetOptions().Register(StringTable.GetString2(-231439113), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231439162)) });
    }

    /// <summary>
    /// Reads the properties from the source
    /// </summary>
    public override void Run()
    {
        // With no source there is nothing to read, and nothing is disposed.
        if (GetSource() == null)
        {
            return;
        }
        try
        {
            TokenReader token = new TokenReader();
            token.SetText(string.Empty);
            // The first token must exist and match the expected opening text; anything else is
            // reported as a diagram error whose message names that expected text.
            if (!(GetSource().ReadToken(token) && token.GetText() == StringTable.GetString2(-231420478)))
            {
                DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(StringTable.GetString2(-231437214), new string[] { StringTable.GetString2(-231420478) }));
            }
            // Reading stops once ReadToken finds no further token at the owner's level; tokens
            // with any other text cause no action here.
            while (source.ReadToken(token, GetOwner().GetLevel()))
            {
                string name = token.GetText();
                if (name != null && name == StringTable.GetString2(-231438909))
                {
                    ApplyNamedProperty();
                }
            }
        }
        finally
        {
            // Disposal runs on success and on error, including the error raised for a bad opening
            // token.
            GetSource().Dispose();
        }
    }

    public void ApplyNamedProperty()
    {
        // A missing attribute yields an empty string; if no handlers are registered for it, the
        // length check below drops it.
        string name = GetSource().GetAttribute(StringTable.GetString2(-231423706), string.Empty);
        MethodInvoker[] handlers = GetOptions().GetHandlers(name);
        if (handlers != null)
        {
            try
            {
                // Dispatch is by string comparison, so a registered name with no branch below is
                // accepted and nothing is read for it.
                if (name == StringTable.GetString2(-231438917))
                {
                    ApplyAlternateNames();
                }
                else if (name == StringTable.GetString2(-231439257))
                {
                    ApplyBuildNumberCreated();
                }
                else if (name == StringTable.GetString2(-231439315))
                {
                    ApplyBuildNumberEdited();
                }
                else if (name == StringTable.GetString2(-231439335))
                {
                    // A failure while reading the edit time is swallowed, so TimeEdited keeps the
                    // value it had and loading goes on.
                    try
                    {
                        ApplyTimeEdited();
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (name == StringTable.GetString2(-231439113))
                {
                    ApplyMetric();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        else if (name != null && name.Length > 0)
        {
            // Names never registered in InitializeHandlers are kept as custom properties.
            AddCustomProperty(name);
        }
    }

    public void ApplyAlternateNames()
    {
        // The element tags these readers expect are the same type tags ParsePropType maps:
        // alternate names use the String tag, build numbers the Number tag, edit time the Date tag
        // and the metric flag the Bool tag. If the element is absent, the property is left
        // unchanged.
        if (GetSource().ReadElement(StringTable.GetString2(-231439151)))
        {
            diagram.DocumentProps.AlternateNames = GetSource().ReadString();
        }
    }

    public void ApplyBuildNumberCreated()
    {
        if (GetSource().ReadElement(StringTable.GetString2(-231439194)))
        {
            // The raw 64-bit number is stored as the text that FormatPackedId produces, not as a
            // number.
            diagram.DocumentProps.BuildNumberCreated = DiagramValueConverter.FormatPackedId(GetSource().ReadInt64());
        }
    }

    public void ApplyBuildNumberEdited()
    {
        if (GetSource().ReadElement(StringTable.GetString2(-231439194)))
        {
            diagram.DocumentProps.BuildNumberEdited = DiagramValueConverter.FormatPackedId(GetSource().ReadInt64());
        }
    }

    public void ApplyTimeEdited()
    {
        if (GetSource().ReadElement(StringTable.GetString2(-231439169)))
        {
            diagram.DocumentProps.TimeEdited = GetSource().ReadDate(diagram.DocumentProps.TimeEdited);
        }
    }

    public void ApplyMetric()
    {
        if (GetSource().ReadElement(StringTable.GetString2(-231439218)))
        {
            diagram.Metric = GetSource().ReadBoolean();
        }
    }

    /// <summary>
    /// Reads a custom property and adds it to the document properties.
    /// </summary>
    public void AddCustomProperty(string name)
    {
        // The property is added only if a type token follows; otherwise it is built and then
        // discarded.
        Aspose.Diagram.CustomProp prop = new Aspose.Diagram.CustomProp();
        prop.Name = name;
        TokenReader token = new TokenReader();
        token.SetText(string.Empty);
        if (GetSource().ReadToken(token))
        {
            // An unrecognised type name falls back to String, so the value is kept as raw text.
            prop.PropType = ParsePropType(token.GetText());
            string value = GetSource().ReadString();
            SetCustomValue(prop, value);
            diagram.DocumentProps.CustomProps.Add(prop);
        }
    }

    public Aspose.Diagram.PropType ParsePropType(string typeName)
    {
        // String is both the starting value and the result for the String tag, so any text that
        // matches no tag also ends up as String.
        Aspose.Diagram.PropType propType = Aspose.Diagram.PropType.String;
        if (typeName == StringTable.GetString2(-231439151))
        {
            propType = Aspose.Diagram.PropType.String;
        }
        else if (typeName == StringTable.GetString2(-231439218))
        {
            propType = Aspose.Diagram.PropType.Bool;
        }
        else if (typeName == StringTable.GetString2(-231439194))
        {
            propType = Aspose.Diagram.PropType.Number;
        }
        else if (typeName == StringTable.GetString2(-231439169))
        {
            propType = Aspose.Diagram.PropType.Date;
        }
        return propType;
    }

    [ConditionalWrite(true)]
    public void SetCustomValue(Aspose.Diagram.CustomProp prop, string value)
    {
        // The PropType set by ParsePropType decides which typed slot of CustomValue receives the
        // text; only that slot is written.
        switch (prop.PropType)
        {
            case Aspose.Diagram.PropType.String:
                prop.CustomValue.ValueString = value;
                return;
            case Aspose.Diagram.PropType.Bool:
                prop.CustomValue.ValueBool = ValueChecks.ToBoolean(value);
                return;
            case Aspose.Diagram.PropType.Number:
                // Parsing uses the invariant culture, so "1.5" reads as 1.5 on every machine. Text
                // that is not a number throws FormatException, which nothing here catches, so it
                // propagates out of Run.
                prop.CustomValue.ValueNumber = double.Parse(value, CultureInfo.InvariantCulture);
                return;
            case Aspose.Diagram.PropType.Date:
                // Dates are parsed with the invariant culture too, so the result does not depend
                // on the machine's locale.
                prop.CustomValue.ValueDate = DateTime.Parse(value, CultureInfo.InvariantCulture);
                return;
            // ParsePropType yields only the four handled types, so AddCustomProperty never reaches
            // this branch.
            default:
                return;
        }
    }
}
