/*
 * Declares a COM-visible page context. It exposes the document, page, resources and annotations,
 * and gives access to lfv items by key, as a sequence or as the current item. Items can be removed
 * or added with aahi data, with or without an existing item, and fonts can be enumerated as qgx
 * and images as ColorProfileBase.
 */
using DraneZo;

[System.Runtime.InteropServices.ComVisible(true)]
[ComType(ExposureLevel.ezei)]
internal interface IPageContext
{
    szz GetDocument();
    gwy GetPage();
    clg GetResources();
    gno GetAnnotations();
    lfv FindItem(xrx key);
    System.Collections.Generic.IEnumerable<lfv> GetItems();
    lfv GetCurrentItem();
    void RemoveItem(lfv item);
    void AddItem(lfv item, aahi data);
    void AddItem(aahi data);
    System.Collections.Generic.IEnumerable<qgx> GetFonts();
    System.Collections.Generic.IEnumerable<ColorProfileBase> GetImages();
}
