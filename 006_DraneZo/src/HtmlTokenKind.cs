/// <summary>
/// Seven token kinds, numbered 0 to 6 from StartTag to EOF, so StartTag is the default. Each
/// Description attribute repeats its member's name, so the description text and ToString agree.
/// </summary>
[vdu]
internal enum HtmlTokenKind
{
    [System.ComponentModel.Description("StartTag")]
    StartTag,
    [System.ComponentModel.Description("EndTag")]
    EndTag,
    [System.ComponentModel.Description("Character")]
    Character,
    [System.ComponentModel.Description("Comment")]
    Comment,
    [System.ComponentModel.Description("Doctype")]
    Doctype,
    [System.ComponentModel.Description("Attribute")]
    Attribute,
    [System.ComponentModel.Description("EOF")]
    EOF
}
