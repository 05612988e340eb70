/*
 * Lists pseudo-element and pseudo-class kinds; numbering starts at 1, so FirstLine is 1, Selection
 * is 16 and 0 names no member.
 */
namespace Aspose.CSSOld.Model
{
    internal enum PseudoElementType
    {
        FirstLine = 1,
        FirstLetter,
        After,
        Before,
        Marker,

        First,
        Left,
        Right,
        Link,
        Visited,
        Focus,
        Active,
        Hover,
        Target,
        Default,
        Selection,
    }
}
