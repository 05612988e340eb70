/// <summary>
/// Eleven icon kinds with explicit int values 0 through 10, starting at Check.
/// </summary>
internal enum AnnotationIconType : int
{
    Check = 0,
    Circle = 1,
    Comment = 2,
    Cross = 3,
    Help = 4,
    Insert = 5,
    Key = 6,
    NewParagraph = 7,
    Note = 8,
    Paragraph = 9,
    Star = 10,
}
