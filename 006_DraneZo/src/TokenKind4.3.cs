/*
 * Markup token kinds from StartTag at 0 to EOF at 6, each tagged with a Description attribute that
 * holds its own member name.
 */
using System;
using System.ComponentModel;
[sbb]
internal enum TokenKind4 : int {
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
