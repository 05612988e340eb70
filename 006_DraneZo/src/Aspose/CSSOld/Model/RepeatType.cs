namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists repeat modes; RepeatX is 0, so it is the default value.
    /// </summary>
    internal enum RepeatType
    {
        RepeatX,
        RepeatY,
        Repeat,
        NoRepeat,
    }
}
