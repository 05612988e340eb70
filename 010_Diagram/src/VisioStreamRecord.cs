/*
 * Maps Visio stream record names to explicit hexadecimal type codes, listed out of numeric order
 * and grouped by related record kind, such as the header/footer entries or the master entries,
 * rather than sorted by value.
 */
using System;

/// <summary>
/// All codes are distinct, so casting a code to this type yields at most one name, and an unlisted
/// code gives an unnamed value.
/// </summary>
internal enum VisioStreamRecord
{
    RootStream = 0x14,
    Colors = 0x16,
    FaceNamesData = 0xD7,
    FaceNamesPointer = 0xD8,
    Windows = 0x29,
    Window = 0x2A,
    EventItems = 0x2E,
    EventItem = 0x2F,
    HeaderFooter = 0xCB,
    HeaderFooterChild1 = 0xCC,
    HeaderFooterChild2 = 0xCD,
    StyleSheets = 0x1A,
    Masters = 0x1D,
    Master = 0x1E,
    MasterShortcut = 0xCE,
    PageSheet = 0x46,
    ShapeGroup = 0x47,
    Shape = 0x48,
    ShapeGuide = 0x4D,
    ShapeForeign = 0x4E,
    Pages = 0x27,
    Page = 0x15,
    DocumentSheet = 0x31,
    StringRefs = 0xC9,
    StringRefs3 = 0x3F,
    Prompt = 0x0A,
    Url = 0xCF,
    ArrayStrings = 0x32,
    String = 0x33,
    PropList = 0x68,
    ForeignData = 0x0C,
    Text = 0x0E,
    OleInfo = 0x0D,
    OleData = 0x1F,
    GeomList = 0x6C,
    UserList = 0x67,
    CharList = 0x69,
    ConnectionList = 0x72,
    Icon = 0x23,
    UnicodeString = 0xD1,
    FaceNames = 0x18,
    EmailRoutingData = 0x30
}
