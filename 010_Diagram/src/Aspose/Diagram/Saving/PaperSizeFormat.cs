/*
 * Paper sizes numbered implicitly: Custom 0, A0 to A7 as 1 to 8, B0 to B7 as 9 to 16, C0 to C7 as
 * 17 to 24, then Letter 25 through Monarch 33.
 */
namespace Aspose.Diagram.Saving {
    public enum PaperSizeFormat {
        Custom,
        A0,
        A1,
        A2,
        A3,
        A4,
        A5,
        A6,
        A7,
        B0,
        B1,
        B2,
        B3,
        B4,
        B5,
        B6,
        B7,
        C0,
        C1,
        C2,
        C3,
        C4,
        C5,
        C6,
        C7,
        Letter,
        Legal,
        Legal13,
        Tabloid,
        Executive,
        DL,
        COM9,
        COM10,
        Monarch,
    }
}
