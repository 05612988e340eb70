/// <summary>
/// Three underline styles numbered from zero; None is 0, so it is the default value.
/// </summary>
internal enum UnderlineStyle
{
    None,
    Single,
    Double,
}
