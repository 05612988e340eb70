#nullable disable

/// <summary>
/// Holds the states of the HTML tokenizer.
/// </summary>
internal enum TokenizerState
{
    /// <summary>
    /// Data is 0, so a new or zeroed state field starts in Data; values run from 0 to 74 without
    /// gaps, matching the hex comments.
    /// </summary>
    Data = 0,
    TagOpen = 1,
    TagName = 2,
    SelfClosingStartTag = 3,
    EndTagOpen = 4,
    BeforeAttributeName = 5,
    AttributeName = 6,
    AfterAttributeName = 7,
    BeforeAttributeValue = 8,
    AttributeValueUnquoted = 9,
    AttributeValueSingleQuoted = 10, // 0x0000000A
    AttributeValueDoubleQuoted = 11, // 0x0000000B
    AfterAttributeValueQuoted = 12, // 0x0000000C
    BogusComment = 13, // 0x0000000D
    MarkupDeclarationOpen = 14, // 0x0000000E
    /// <summary>
    /// Comment states take 15 to 20.
    /// </summary>
    CommentStart = 15, // 0x0000000F
    Comment = 16, // 0x00000010
    CommentStartDash = 17, // 0x00000011
    CommentEndDash = 18, // 0x00000012
    CommentEnd = 19, // 0x00000013
    CommentEndBang = 20, // 0x00000014
    /// <summary>
    /// Doctype states take 21 to 36.
    /// </summary>
    Doctype = 21, // 0x00000015
    BeforeDoctypeName = 22, // 0x00000016
    DoctypeName = 23, // 0x00000017
    AfterDoctypeName = 24, // 0x00000018
    BogusDoctype = 25, // 0x00000019
    AfterDoctypePublicKeyword = 26, // 0x0000001A
    BeforeDoctypePublicIdentifier = 27, // 0x0000001B
    DoctypePublicIdentifierDoubleQuoted = 28, // 0x0000001C
    DoctypePublicIdentifierSingleQuoted = 29, // 0x0000001D
    AfterDoctypePublicIdentifier = 30, // 0x0000001E
    BetweenDoctypePublicAndSystemIdentifiers = 31, // 0x0000001F
    AfterDoctypeSystemKeyword = 32, // 0x00000020
    BeforeDoctypeSystemIdentifier = 33, // 0x00000021
    DoctypeSystemIdentifierDoubleQuoted = 34, // 0x00000022
    DoctypeSystemIdentifierSingleQuoted = 35, // 0x00000023
    AfterDoctypeSystemIdentifier = 36, // 0x00000024
    CdataSection = 37, // 0x00000025
    CdataSectionBracket = 38, // 0x00000026
    CdataSectionEnd = 39, // 0x00000027
    Rcdata = 40, // 0x00000028
    RcdataLessthanSign = 41, // 0x00000029
    RCDATAEndTagOpen = 42, // 0x0000002A
    RCDATAEndTagName = 43, // 0x0000002B
    /// <summary>
    /// Script data states, including the escaped and double-escaped variants, take 44 to 61.
    /// </summary>
    ScriptData = 44, // 0x0000002C
    ScriptDataLessthanSign = 45, // 0x0000002D
    ScriptDataEndTagOpen = 46, // 0x0000002E
    ScriptDataEndTagName = 47, // 0x0000002F
    ScriptDataEscapeStart = 48, // 0x00000030
    ScriptDataEscapeStartDash = 49, // 0x00000031
    ScriptDataEscapedDashDash = 50, // 0x00000032
    ScriptDataEscaped = 51, // 0x00000033
    ScriptDataEscapedDash = 52, // 0x00000034
    ScriptDataEscapedLessthanSign = 53, // 0x00000035
    ScriptDataEscapedEndTagOpen = 54, // 0x00000036
    ScriptDataEscapedEndTagName = 55, // 0x00000037
    ScriptDataDoubleEscapeStart = 56, // 0x00000038
    ScriptDataDoubleEscaped = 57, // 0x00000039
    ScriptDataDoubleEscapedDash = 58, // 0x0000003A
    ScriptDataDoubleEscapedDashDash = 59, // 0x0000003B
    ScriptDataDoubleEscapedLessthanSign = 60, // 0x0000003C
    ScriptDataDoubleEscapeEnd = 61, // 0x0000003D
    Rawtext = 62, // 0x0000003E
    PlainText = 63, // 0x0000003F
    RawtextLessthanSign = 64, // 0x00000040
    RawtextEndTagOpen = 65, // 0x00000041
    RawtextEndTagName = 66, // 0x00000042
    /// <summary>
    /// Character reference states take 67 to 74 and close the list.
    /// </summary>
    CharacterReferenceState = 67, // 0x00000043
    NumericCharacterReferenceState = 68, // 0x00000044
    HexadecimalCharacterReferenceStartState = 69, // 0x00000045
    DecimalCharacterReferenceStartState = 70, // 0x00000046
    HexadecimalCharacterReferenceState = 71, // 0x00000047
    DecimalCharacterReferenceState = 72, // 0x00000048
    NumericCharacterReferenceEndState = 73, // 0x00000049
    /// <summary>
    /// A new state needs a value above 74 so that existing numbers stay fixed.
    /// </summary>
    CharacterReferenceEndState = 74, // 0x0000004A
}
