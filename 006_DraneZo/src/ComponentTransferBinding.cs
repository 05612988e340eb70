/// <summary>
/// Exposes an SvgComponentTransferFunctionElement to script as six numeric constants and seven
/// read-only properties. Each property getter reads one member of the element. A non-null member is
/// turned into a script value through ValueConverter.FromElement with this binding's context; a
/// null member becomes a script null. Every registration passes null as its setter.
/// </summary>
internal sealed class ComponentTransferBinding : ElementBinding<SvgComponentTransferFunctionElement>
{
    public ComponentTransferBinding(BindingContext context)
        : base(context)
    {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string BindingName()
    {
        // BindingName and DisplayName use different string keys. The DisplayName key is the same
        // one FilterEffectAttributeBinding returns.
        return StringTable.Get(-880877363);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string DisplayName()
    {
        return StringTable.Get(-880875790);
    }
    protected override void RegisterMembers(AttributeRegistry<SvgComponentTransferFunctionElement>.Builder builder)
    {
        // The constants take consecutive values 0 through 5, one per name.
        builder.AddConstant(StringTable.Get(-880877401), CreateNumber(0d));
        builder.AddConstant(StringTable.Get(-880877424), CreateNumber(1d));
        builder.AddConstant(StringTable.Get(-880877236), CreateNumber(2d));
        builder.AddConstant(StringTable.Get(-880877273), CreateNumber(3d));
        builder.AddConstant(StringTable.Get(-880877293), CreateNumber(4d));
        builder.AddConstant(StringTable.Get(-880877107), CreateNumber(5d));
        // Passing MemberKind.ReadOnly with a null Action registers only a getter, and this is done
        // for each of the seven properties.
        builder.AddProperty(StringTable.Get(-881136263), MemberKind.ReadOnly, new System.Func<SvgComponentTransferFunctionElement, ScriptValue2>(GetFunctionType), (System.Action<SvgComponentTransferFunctionElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880877148), MemberKind.ReadOnly, new System.Func<SvgComponentTransferFunctionElement, ScriptValue2>(GetTableValues), (System.Action<SvgComponentTransferFunctionElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880877130), MemberKind.ReadOnly, new System.Func<SvgComponentTransferFunctionElement, ScriptValue2>(GetSlope), (System.Action<SvgComponentTransferFunctionElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880877182), MemberKind.ReadOnly, new System.Func<SvgComponentTransferFunctionElement, ScriptValue2>(GetIntercept), (System.Action<SvgComponentTransferFunctionElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880877166), MemberKind.ReadOnly, new System.Func<SvgComponentTransferFunctionElement, ScriptValue2>(GetAmplitude), (System.Action<SvgComponentTransferFunctionElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880876958), MemberKind.ReadOnly, new System.Func<SvgComponentTransferFunctionElement, ScriptValue2>(GetExponent), (System.Action<SvgComponentTransferFunctionElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880876941), MemberKind.ReadOnly, new System.Func<SvgComponentTransferFunctionElement, ScriptValue2>(GetOffset), (System.Action<SvgComponentTransferFunctionElement, ScriptValue2>)null);
    }
    private ScriptValue2 GetFunctionType(SvgComponentTransferFunctionElement element)
    {
        // Type is read as an ElementReference, not as a number, and goes through the same
        // conversion as the six other getters.
        ElementReference value = element.Type;
        if (value == null)
        {
            // A missing member is returned as null without conversion, so
            // ValueConverter.FromElement never receives null from this binding.
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetTableValues(SvgComponentTransferFunctionElement element)
    {
        // TableValues follows the same path as the single-valued members; this binding does not
        // split it into separate numbers.
        ElementReference value = element.TableValues;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetSlope(SvgComponentTransferFunctionElement element)
    {
        ElementReference value = element.Slope;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetIntercept(SvgComponentTransferFunctionElement element)
    {
        ElementReference value = element.Intercept;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetAmplitude(SvgComponentTransferFunctionElement element)
    {
        ElementReference value = element.Amplitude;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetExponent(SvgComponentTransferFunctionElement element)
    {
        ElementReference value = element.Exponent;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    /// <summary>
    /// GetOffset is the last of seven getters that differ only in which element member they read.
    /// Any change to the null rule or to the conversion has to be made in each of them.
    /// </summary>
    private ScriptValue2 GetOffset(SvgComponentTransferFunctionElement element)
    {
        ElementReference value = element.Offset;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
}
