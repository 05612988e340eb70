/// <summary>
/// Script position with Subscript as 0, the default, followed by Superscript and Regular.
/// </summary>
internal enum ScriptPosition
{
    Subscript,
    Superscript,
    Regular
}
