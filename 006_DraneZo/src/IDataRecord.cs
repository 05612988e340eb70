/// <summary>
/// Read-only record whose getter methods expose an alignment byte, font name and family,
/// foreground, background, and a DomLocator style.
/// </summary>
internal interface IDataRecord {
    byte get_Alignment();
    string get_FontName();
    string get_FontFamily();
    object get_Foreground();
    object get_Background();
    DomLocator get_Style();
}
