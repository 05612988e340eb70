/// <summary>
/// Subscript is 0, so an unset ScriptPosition means subscript, not Regular.
/// </summary>
internal enum ScriptPosition : int
{
    Subscript = 0,
    Superscript = 1,
    Regular = 2,
}
