/*
 * Tokenizer token kinds, each tagged with a Description matching its member name, numbered zero
 * through six with EOF last.
 */
using System;
using System.ComponentModel;

[cco]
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
