/// <summary>
/// Exposes an mvh element's base value as read-write and its animated value as read-only to script;
/// both getters wrap the stored FormInfo through CollectionWrapperFactory using eeiq().
/// </summary>
internal sealed class AnimatedValueBindings2 : StylePropertyGroupBase<mvh>
{
    public override string ElementName
    {
        get { return ResourceStrings.yfi(990675759); }
    }

    protected override void BuildBindings(PropertyCollectionBase<mvh>.PropertyRegistrar registrar)
    {
        registrar.elgc(ResourceStrings.yfi(990676128), ValueKind.ReadWrite, new PropertyGetter<mvh, CssValue>(GetBaseValue), new PropertySetter<mvh, CssValue>(SetBaseValue));
        // A ReadOnly entry passes a null setter, so script can read the animated value but cannot
        // assign it.
        registrar.elgc(ResourceStrings.yfi(990676118), ValueKind.ReadOnly, new PropertyGetter<mvh, CssValue>(GetAnimatedValue), (PropertySetter<mvh, CssValue>)null);
    }

    private CssValue GetBaseValue(mvh element)
    {
        FormInfo baseValue = element.BaseVal;
        if (baseValue == null)
        {
            // A missing value comes back as null rather than as an empty wrapper.
            return null;
        }
        return CollectionWrapperFactory.eyxp(baseValue, eeiq()).eyxn();
    }

    private void SetBaseValue(mvh element, CssValue value)
    {
        element.BaseVal = (MeasurementElement)value.aalw();
    }

    private CssValue GetAnimatedValue(mvh element)
    {
        FormInfo animatedValue = element.AnimVal;
        if (animatedValue == null)
        {
            return null;
        }
        return CollectionWrapperFactory.eyxp(animatedValue, eeiq()).eyxn();
    }
}
