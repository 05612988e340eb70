/// <summary>
/// Lists seven paragraph alignments, and Left = 0 is the default value of an unset field.
/// </summary>
internal enum ParagraphAlignment
{
    Left = 0,
    Center = 1,
    Right = 2,
    Justified = 3,
    JustifiedLow = 4,
    Distributed = 5,
    ThaiDistributed = 6,
}
