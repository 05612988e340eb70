/// <summary>
/// Script placement; Subscript is zero, so the default value is Subscript rather than Regular.
/// </summary>
internal enum ScriptPosition
{
    Subscript = 0,

    Superscript = 1,

    Regular = 2
}
