/// <summary>
/// States of an HTML tokenizer, named after the states of the WHATWG HTML tokenization algorithm.
/// Values run contiguously from 0 to 74, so a state can index a 75-element table.
/// </summary>
internal enum TokenizerState
{
    /// <summary>
    /// Data is zero, so it is also default(TokenizerState), and an unassigned field of this type
    /// starts in this state.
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
    AttributeValueSingleQuoted = 10,
    AttributeValueDoubleQuoted = 11,
    AfterAttributeValueQuoted = 12,
    /// <summary>
    /// BogusComment through CommentEndBang cover markup declarations and the dash and bang
    /// sequences that close a comment.
    /// </summary>
    BogusComment = 13,
    MarkupDeclarationOpen = 14,
    CommentStart = 15,
    Comment = 16,
    CommentStartDash = 17,
    CommentEndDash = 18,
    CommentEnd = 19,
    CommentEndBang = 20,
    /// <summary>
    /// The doctype states run from the keyword through the public and system identifiers, each
    /// identifier having double- and single-quoted variants.
    /// </summary>
    Doctype = 21,
    BeforeDoctypeName = 22,
    DoctypeName = 23,
    AfterDoctypeName = 24,
    BogusDoctype = 25,
    AfterDoctypePublicKeyword = 26,
    BeforeDoctypePublicIdentifier = 27,
    DoctypePublicIdentifierDoubleQuoted = 28,
    DoctypePublicIdentifierSingleQuoted = 29,
    AfterDoctypePublicIdentifier = 30,
    BetweenDoctypePublicAndSystemIdentifiers = 31,
    AfterDoctypeSystemKeyword = 32,
    BeforeDoctypeSystemIdentifier = 33,
    DoctypeSystemIdentifierDoubleQuoted = 34,
    DoctypeSystemIdentifierSingleQuoted = 35,
    AfterDoctypeSystemIdentifier = 36,
    /// <summary>
    /// CDATA section states track the closing bracket sequence.
    /// </summary>
    CdataSection = 37,
    CdataSectionBracket = 38,
    CdataSectionEnd = 39,
    /// <summary>
    /// RCDATA, script data (including escaped and double-escaped forms), RAWTEXT and PLAINTEXT are
    /// text-content states: the first three leave them only on a matching end tag, and PLAINTEXT is
    /// never left.
    /// </summary>
    Rcdata = 40,
    RcdataLessthanSign = 41,
    RCDATAEndTagOpen = 42,
    RCDATAEndTagName = 43,
    ScriptData = 44,
    ScriptDataLessthanSign = 45,
    ScriptDataEndTagOpen = 46,
    ScriptDataEndTagName = 47,
    ScriptDataEscapeStart = 48,
    ScriptDataEscapeStartDash = 49,
    ScriptDataEscapedDashDash = 50,
    ScriptDataEscaped = 51,
    ScriptDataEscapedDash = 52,
    ScriptDataEscapedLessthanSign = 53,
    ScriptDataEscapedEndTagOpen = 54,
    ScriptDataEscapedEndTagName = 55,
    ScriptDataDoubleEscapeStart = 56,
    ScriptDataDoubleEscaped = 57,
    ScriptDataDoubleEscapedDash = 58,
    ScriptDataDoubleEscapedDashDash = 59,
    ScriptDataDoubleEscapedLessthanSign = 60,
    ScriptDataDoubleEscapeEnd = 61,
    Rawtext = 62,
    PlainText = 63,
    RawtextLessthanSign = 64,
    RawtextEndTagOpen = 65,
    RawtextEndTagName = 66,
    /// <summary>
    /// The character reference states cover named, decimal and hexadecimal references.
    /// </summary>
    CharacterReferenceState = 67,
    NumericCharacterReferenceState = 68,
    HexadecimalCharacterReferenceStartState = 69,
    DecimalCharacterReferenceStartState = 70,
    HexadecimalCharacterReferenceState = 71,
    DecimalCharacterReferenceState = 72,
    NumericCharacterReferenceEndState = 73,
    CharacterReferenceEndState = 74,
}
