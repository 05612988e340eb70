/// <summary>
/// Gets ous options for a text segment, optionally with a font source.
/// </summary>
internal interface IOptionsProvider
{
    global::ous GetOptions(global::IStringSegment text, bool flag);
    global::ous GetOptionsWithContext(global::IStringSegment text, bool flag, global::IFontSource fontSource);
}
