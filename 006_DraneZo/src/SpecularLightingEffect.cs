/*
 * Maps specular lighting data to style values for one element. DefineAttributes registers six
 * number-valued properties, each paired with a getter that reads one FormInfo from the data. Every
 * getter follows the same path: a missing value gives null, leaving the property empty, and a
 * present one is wrapped with the current context and converted to a CssValue. Nothing is read at
 * registration, because each getter runs only when a property is requested.
 */
using System.Runtime.CompilerServices;

internal sealed class SpecularLightingEffect : StylePropertyGroupBase<SpecularLightingData>
{
    [SpecialName]
    public override string ElementName()
    {
        return ResourceStrings.GetString(990680753);
    }

    [SpecialName]
    public override string ElementCategory()
    {
        return ResourceStrings.GetString(990675499);
    }

    /// <summary>
    /// Each Register call passes null as its last argument, so only a getter is supplied for these
    /// properties.
    /// </summary>
    protected override void DefineAttributes(PropertyCollectionBase<SpecularLightingData>.PropertyRegistrar registrar)
    {
        PropertyCollectionBase<SpecularLightingData>.PropertyRegistrar firstRegistrar = registrar;
        firstRegistrar.Register(ResourceStrings.GetString(990682598), ValueKind.Number, new PropertyGetter<SpecularLightingData, CssValue>(this.GetIn1), null);
        registrar.Register(ResourceStrings.GetString(990681489), ValueKind.Number, new PropertyGetter<SpecularLightingData, CssValue>(this.GetSurfaceScale), null);
        registrar.Register(ResourceStrings.GetString(990680732), ValueKind.Number, new PropertyGetter<SpecularLightingData, CssValue>(this.GetSpecularConstant), null);
        registrar.Register(ResourceStrings.GetString(990680715), ValueKind.Number, new PropertyGetter<SpecularLightingData, CssValue>(this.GetSpecularExponent), null);
        // This inline getter repeats the steps of the named getters for KernelUnitLengthX, so any
        // change to their shared logic must be made here as well.
        registrar.Register(ResourceStrings.GetString(990681355), ValueKind.Number, (PropertyGetter<SpecularLightingData, CssValue>) ((SpecularLightingData data) =>
        {
            FormInfo value = data.KernelUnitLengthX;
            if (value == null)
            {
                return null;
            }
            // GetContext is called every time the getter runs, so conversion uses the context in
            // effect at that moment.
            return CollectionWrapperFactory.Wrap(value, this.GetContext()).ToCssValue();
        }), null);
        registrar.Register(ResourceStrings.GetString(990681443), ValueKind.Number, new PropertyGetter<SpecularLightingData, CssValue>(this.GetKernelUnitLengthY), null);
    }

    private CssValue GetIn1(SpecularLightingData data)
    {
        FormInfo value = data.In1;
        // Returning early keeps a null value away from the wrapper.
        if (value == null)
        {
            return null;
        }
        return CollectionWrapperFactory.Wrap(value, this.GetContext()).ToCssValue();
    }

    private CssValue GetSurfaceScale(SpecularLightingData data)
    {
        FormInfo value = data.SurfaceScale;
        if (value == null)
        {
            return null;
        }
        return CollectionWrapperFactory.Wrap(value, this.GetContext()).ToCssValue();
    }

    private CssValue GetSpecularConstant(SpecularLightingData data)
    {
        FormInfo value = data.SpecularConstant;
        if (value == null)
        {
            return null;
        }
        return CollectionWrapperFactory.Wrap(value, this.GetContext()).ToCssValue();
    }

    private CssValue GetSpecularExponent(SpecularLightingData data)
    {
        FormInfo value = data.SpecularExponent;
        if (value == null)
        {
            return null;
        }
        return CollectionWrapperFactory.Wrap(value, this.GetContext()).ToCssValue();
    }

    /// <summary>
    /// This is the Y counterpart of the inline getter for KernelUnitLengthX.
    /// </summary>
    private CssValue GetKernelUnitLengthY(SpecularLightingData data)
    {
        FormInfo value = data.KernelUnitLengthY;
        if (value == null)
        {
            return null;
        }
        return CollectionWrapperFactory.Wrap(value, this.GetContext()).ToCssValue();
    }
}
