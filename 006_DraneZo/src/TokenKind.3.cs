/// <summary>
/// Token kinds from start and end tags through characters, comments, doctype and attributes to end
/// of input; each Description text equals its member name.
/// </summary>
[uce]
internal enum TokenKind : int {
    [System.ComponentModel.Description("StartTag")]
    StartTag = 0,
    [System.ComponentModel.Description("EndTag")]
    EndTag = 1,
    [System.ComponentModel.Description("Character")]
    Character = 2,
    [System.ComponentModel.Description("Comment")]
    Comment = 3,
    [System.ComponentModel.Description("Doctype")]
    Doctype = 4,
    [System.ComponentModel.Description("Attribute")]
    Attribute = 5,
    [System.ComponentModel.Description("EOF")]
    EOF = 6,
}
