/// <summary>
/// Publishes six read-only properties of an SvgSpecularLightingElement to script, with separate X
/// and Y entries for the kernel unit length. Every getter reads one ElementReference from the
/// element and returns null when it is absent. Otherwise it converts the reference with
/// ValueConverter.FromElement and this binding's context. No constants or methods are registered,
/// and no setter is supplied.
/// </summary>
internal sealed class FilterEffectAttributeBinding : ElementBinding<SvgSpecularLightingElement>
{
    public FilterEffectAttributeBinding(BindingContext context)
        : base(context)
    {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string BindingName()
    {
        return StringTable.Get(-880870552);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string DisplayName()
    {
        // This uses the same string key as ComponentTransferBinding.DisplayName, so both bindings
        // report the same display name.
        return StringTable.Get(-880875790);
    }
    protected override void RegisterMembers(AttributeRegistry<SvgSpecularLightingElement>.Builder builder)
    {
        // There are six AddProperty calls, each ReadOnly with a null setter. Adding an attribute
        // needs a getter below and a matching line here.
        builder.AddProperty(StringTable.Get(-880870361), MemberKind.ReadOnly, new System.Func<SvgSpecularLightingElement, ScriptValue2>(GetIn1), (System.Action<SvgSpecularLightingElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880871352), MemberKind.ReadOnly, new System.Func<SvgSpecularLightingElement, ScriptValue2>(GetSurfaceScale), (System.Action<SvgSpecularLightingElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880870579), MemberKind.ReadOnly, new System.Func<SvgSpecularLightingElement, ScriptValue2>(GetSpecularConstant), (System.Action<SvgSpecularLightingElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880870574), MemberKind.ReadOnly, new System.Func<SvgSpecularLightingElement, ScriptValue2>(GetSpecularExponent), (System.Action<SvgSpecularLightingElement, ScriptValue2>)null);
        // The kernel unit length is exposed as two properties, one per axis, each read through its
        // own getter.
        builder.AddProperty(StringTable.Get(-880869422), MemberKind.ReadOnly, new System.Func<SvgSpecularLightingElement, ScriptValue2>(GetKernelUnitLengthX), (System.Action<SvgSpecularLightingElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880869446), MemberKind.ReadOnly, new System.Func<SvgSpecularLightingElement, ScriptValue2>(GetKernelUnitLengthY), (System.Action<SvgSpecularLightingElement, ScriptValue2>)null);
    }
    private ScriptValue2 GetIn1(SvgSpecularLightingElement element)
    {
        ElementReference value = element.In1;
        if (value == null)
        {
            // A null member gives a script null rather than a conversion of null.
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetSurfaceScale(SvgSpecularLightingElement element)
    {
        ElementReference value = element.SurfaceScale;
        if (value == null)
        {
            return null;
        }

        // SurfaceScale is converted as an element reference, not wrapped as a number with
        // WrapValue.
        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetSpecularConstant(SvgSpecularLightingElement element)
    {
        ElementReference value = element.SpecularConstant;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetSpecularExponent(SvgSpecularLightingElement element)
    {
        ElementReference value = element.SpecularExponent;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetKernelUnitLengthX(SvgSpecularLightingElement element)
    {
        ElementReference value = element.KernelUnitLengthX;
        // Each axis is null-checked on its own, so a script can see one axis as null while the
        // other has a value.
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetKernelUnitLengthY(SvgSpecularLightingElement element)
    {
        ElementReference value = element.KernelUnitLengthY;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
}
