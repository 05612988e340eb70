namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists ruby overhang choices; Auto is 0 and None is 3.
    /// </summary>
    internal enum RubyOverhang
    {
        Auto,
        Start,
        End,
        None,
    }
}
