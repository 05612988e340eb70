/*
 * Declares a cloneable context that exposes a grid, a key string, an iterator, a pen map and a
 * message view.
 */
using DraneZo;


internal interface PdfContext
{
    PdfContext Clone();
    IGrid2 GetSequence();
    string GetKey();
    ieh GetIterator();
    IPropertyMap GetPen();
    IMessageView GetCache();
}
