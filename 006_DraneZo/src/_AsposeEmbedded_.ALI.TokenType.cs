/*
 * Token kinds numbered 0 to 6, each with a Description attribute whose text matches its member
 * name, so the label and the identifier stay aligned.
 */
using System;
using System.ComponentModel;

[DescribedEnum]
internal enum TokenType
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
    EOF = 6
}
