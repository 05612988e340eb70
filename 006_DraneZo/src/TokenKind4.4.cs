/// <summary>
/// Token kinds from StartTag to EOF, each tagged with a Description attribute holding its name.
/// </summary>
[DescribedEnum]
internal enum TokenKind4
{
    /// <summary>
    /// The Description strings copy the member names, so renaming a member means editing its string
    /// by hand.
    /// </summary>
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
