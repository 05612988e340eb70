/*
 * Recovers from a failed page operation. It asks the document's ImageDownscaler to collect
 * garbage; if that fails, it rethrows the given exception, otherwise it renders the page again
 * into a fresh entry store and returns the first entry produced.
 */
using System;

internal sealed class PdfPageResolver : IErrorFactory
{
   private DraneZo.Document document;
   internal PdfPageResolver(DraneZo.Document document)
   {
      this.document = document;
   }
   public object __nff21a76a39f0f55d08f72f8b(int pageNumber, System.Exception exception)
   {
      if (ImageDownscaler.FromContext(document.rawDocument.__n269fb76b3df4cc1da017bd42().__nc5825a50a02961b3892fcc36()).CollectGarbage() == ImageDownscaler.GcResult.Failed)
         throw exception;
      else
      {
         DraneZo.Page page = document.Pages[pageNumber];
         DefaultRenderSettings settings = new DefaultRenderSettings();
         PageRenderer2 renderer = PdfObjectFactory.CreateDocumentWithPages(document.rawDocument, page.hjxy, (IAttributeStore)new EntryCollection10());
         ((PdfGraphicsRenderer)(object)renderer.GetCanvas()).SetForceTextPaths(false);
         // Render draws into the renderer built above, whose device is the EntryCollection10;
         // index 0 is the first entry that store collected.
         SizedItem result = ((EntryCollection10)(object)((IPageRenderer3)settings).Render(document.rawDocument, page.hjxy, renderer).Device()).GetEntries()[0];
         return result;
      }
   }
}
