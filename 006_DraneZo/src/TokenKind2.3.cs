/*
 * Kinds of markup tokens from start tag to end of file, each tagged with a Description equal to
 * its own name, and the type marked as a described enum.
 */
using System.ComponentModel;

[DescribedEnum]
internal enum TokenKind2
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
    /// <summary>
    /// EOF carries the highest code, 6.
    /// </summary>
    [Description("EOF")]
    EOF = 6,
}
