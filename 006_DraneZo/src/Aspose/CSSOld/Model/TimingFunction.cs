namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists timing curves, Linear at 0 through CubicBezier at 5.
    /// </summary>
    internal enum TimingFunction
    {
        Linear,
        Ease,
        EaseIn,
        EaseOut,
        EaseInOut,
        CubicBezier,
    }
}
