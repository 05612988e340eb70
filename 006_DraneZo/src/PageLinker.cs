/*
 * Links the items that nas.dntl finds for one page index to a node from the PDF document's
 * metadata, in both directions. It then calls gxll on the document.
 */
using System;
using DraneZo;
using DraneZo.Operators;

internal sealed class PageLinker
{
    internal void LinkPage(int pageIndex, Document document)
    {
        // A null page collection or an index at or past Count returns without changing anything. A
        // negative index is not checked here.
        if (document.Pages == null || document.Pages.Count <= pageIndex)
        {
            return;
        }

        IPdfDocument2 pdfDocument = document.gxhg;
        var locator = new nas();
        IItemList items = locator.dntl(pageIndex, document.Pages.hbiu as INavigableItem);
        IContentNode node = pdfDocument.Metadata().__n6dbbe2eebf78226b9dd674f4()[StringTable.aeqn(-566615793)].__ned39dfaaac3d6a5ffd920386();
        node.__n6dbbe2eebf78226b9dd674f4().__ned4ddcbf57b5f40e137ccb1b(StringTable.aeqn(-566370130), (PdfObject)items);
        foreach (PdfObject item in items)
        {
            // Each item receives a reference back to the node under a second key.
            item.__n6dbbe2eebf78226b9dd674f4().__ned4ddcbf57b5f40e137ccb1b(StringTable.aeqn(-566369921), (PdfObject)node);
        }

        document.gxll();
    }
};
