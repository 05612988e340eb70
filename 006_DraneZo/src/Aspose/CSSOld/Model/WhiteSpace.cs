namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists white space handling modes, Normal at 0 through PreLine at 4.
    /// </summary>
    internal enum WhiteSpace
    {
        Normal,
        Pre,
        Nowrap,
        PreWrap,
        PreLine,
    }
}
