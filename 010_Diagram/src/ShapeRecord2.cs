internal sealed class ShapeRecord2 : LabeledIntToken
{
    /// <summary>
    /// Int token labeled fpLightingIntensity, passing 2 and 1073741940 to base.
    /// </summary>
    public ShapeRecord2() : base(2, "fpLightingIntensity", 1073741940)
    {
    }
}
