/// <summary>
/// Exposes a FitParameters object to scripts as a property group with six numeric constants and
/// seven read-only properties. Each property reads one member of the parameters and returns null
/// when that member is absent. Otherwise it wraps the member through CollectionWrapperFactory with
/// the group's current context and turns the wrapper into a CssValue. No setters are registered, so
/// scripts can only read these members.
/// </summary>
internal sealed class FitParameterProperties : StylePropertyGroupBase<FitParameters>
{
    public override string Name
    {
        get { return ResourceStrings.GetString(990674972); }
    }

    public override string Description
    {
        get { return ResourceStrings.GetString(990675499); }
    }

    /// <summary>
    /// Constants are registered first and hold the numbers 0 to 5. Each property passes a null
    /// setter together with ValueKind.ReadOnly.
    /// </summary>
    protected override void RegisterProperties(PropertyCollectionBase<FitParameters>.PropertyRegistrar registrar)
    {
        // Names come from ResourceStrings by numeric key, and the constant values are the doubles
        // 0 through 5 built by CreateNumber.
        registrar.RegisterConstant(ResourceStrings.GetString(990675046), CreateNumber(0d));
        registrar.RegisterConstant(ResourceStrings.GetString(990675017), CreateNumber(1d));
        registrar.RegisterConstant(ResourceStrings.GetString(990675101), CreateNumber(2d));
        registrar.RegisterConstant(ResourceStrings.GetString(990675174), CreateNumber(3d));
        registrar.RegisterConstant(ResourceStrings.GetString(990675146), CreateNumber(4d));
        registrar.RegisterConstant(ResourceStrings.GetString(990682908), CreateNumber(5d));
        // All seven getters share one shape and differ only in which member of FitParameters they
        // read.
        registrar.RegisterProperty(ResourceStrings.GetString(990416495), ValueKind.ReadOnly, new PropertyGetter<FitParameters, CssValue>(GetTypeValue), (PropertySetter<FitParameters, CssValue>)null);
        registrar.RegisterProperty(ResourceStrings.GetString(990682981), ValueKind.ReadOnly, new PropertyGetter<FitParameters, CssValue>(GetTableValues), (PropertySetter<FitParameters, CssValue>)null);
        registrar.RegisterProperty(ResourceStrings.GetString(990682967), ValueKind.ReadOnly, new PropertyGetter<FitParameters, CssValue>(GetSlope), (PropertySetter<FitParameters, CssValue>)null);
        registrar.RegisterProperty(ResourceStrings.GetString(990682971), ValueKind.ReadOnly, new PropertyGetter<FitParameters, CssValue>(GetIntercept), (PropertySetter<FitParameters, CssValue>)null);
        registrar.RegisterProperty(ResourceStrings.GetString(990682955), ValueKind.ReadOnly, new PropertyGetter<FitParameters, CssValue>(GetAmplitude), (PropertySetter<FitParameters, CssValue>)null);
        registrar.RegisterProperty(ResourceStrings.GetString(990683067), ValueKind.ReadOnly, new PropertyGetter<FitParameters, CssValue>(GetExponent), (PropertySetter<FitParameters, CssValue>)null);
        registrar.RegisterProperty(ResourceStrings.GetString(990683050), ValueKind.ReadOnly, new PropertyGetter<FitParameters, CssValue>(GetOffset), (PropertySetter<FitParameters, CssValue>)null);
    }

    /// <summary>
    /// Reads Type. A null member yields a null CssValue without creating a wrapper; otherwise
    /// CollectionWrapperFactory.Create is called on every read, using GetContext().
    /// </summary>
    private CssValue GetTypeValue(FitParameters parameters)
    {
        FormInfo value = parameters.Type;
        if (value == null)
        {
            return null;
        }
        return CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    /// <summary>
    /// Uses the same null check and wrapping as GetTypeValue, applied to TableValues.
    /// </summary>
    private CssValue GetTableValues(FitParameters parameters)
    {
        FormInfo value = parameters.TableValues;
        if (value == null)
        {
            return null;
        }
        return CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    /// <summary>
    /// Wraps Slope the same way, and a null Slope stays null.
    /// </summary>
    private CssValue GetSlope(FitParameters parameters)
    {
        FormInfo value = parameters.Slope;
        if (value == null)
        {
            return null;
        }
        return CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    /// <summary>
    /// Wraps Intercept the same way, and a null Intercept stays null.
    /// </summary>
    private CssValue GetIntercept(FitParameters parameters)
    {
        FormInfo value = parameters.Intercept;
        if (value == null)
        {
            return null;
        }
        return CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    /// <summary>
    /// Wraps Amplitude the same way, and a null Amplitude stays null.
    /// </summary>
    private CssValue GetAmplitude(FitParameters parameters)
    {
        FormInfo value = parameters.Amplitude;
        if (value == null)
        {
            return null;
        }
        return CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    /// <summary>
    /// Wraps Exponent the same way, and a null Exponent stays null.
    /// </summary>
    private CssValue GetExponent(FitParameters parameters)
    {
        FormInfo value = parameters.Exponent;
        if (value == null)
        {
            return null;
        }
        return CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    /// <summary>
    /// Wraps Offset the same way, and a null Offset stays null.
    /// </summary>
    private CssValue GetOffset(FitParameters parameters)
    {
        FormInfo value = parameters.Offset;
        if (value == null)
        {
            return null;
        }
        return CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }
}
