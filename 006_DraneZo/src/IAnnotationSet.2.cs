/*
 * Extends IRange and IDomNode with accessors for integer position and size, DOM-style navigation,
 * keys, values and errors. It adds three methods that return a Bitmap: one for a document page,
 * one for a page number with a stream, and one for a thumbnail.
 */
using System.Drawing;
using System.IO;

interface IAnnotationSet : IRange, IDomNode
{
    IntegerOperand GetY();
    IntegerOperand GetX();
    IImageProcessor GetProcessor();
    IntegerOperand GetWidth();
    IRange2 GetItem();
    IFlaggable GetKeys();
    IDomNode GetParent();
    IDomList GetStart2();
    IDomList GetEnd2();
    IFlaggable GetValues();
    IDomList GetCurrent();
    IRunCollection GetErrors();
    IntegerOperand GetHeight();
    IRange2 GetOwner();
    IntegerOperand GetTop();
    ITextSpan GetText();
    IDomCollection GetMinimum();
    IDomCollection GetMaximum();
    Bitmap RenderPage(DraneZo.Document document, int pageNumber, bool highlight);
    Bitmap RenderStream(int pageNumber, Stream output);
    bool IsEmpty3();
    IContextBase GetContext();
    bool IsVisible();
    IDomNode GetSibling();
    Bitmap RenderThumbnail();
    bool HasKey(string key);
}
