/*
 * Names seven token kinds, each with a Description attribute repeating its member name, so the
 * kind can be found by text.
 */
using System;
using System.ComponentModel;
[DescribedEnum]
internal enum DomTokenKind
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
