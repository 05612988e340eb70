/*
 * Lists token kinds, each tagged with a Description string equal to its name, from StartTag at
 * zero to EOF at six.
 */
using System.ComponentModel;

[DescribedEnum]
internal enum TokenKind
{
    [Description("StartTag")]
    StartTag = 0,
    [Description("EndTag")]
    EndTag = 1,
    [Description("Character")]
    Character = 2,
    [Description("Comment")]
    Comment = 3,
    [Description("Doctype")]
    Doctype = 4,
    [Description("Attribute")]
    Attribute = 5,
    [Description("EOF")]
    EOF = 6,
}
