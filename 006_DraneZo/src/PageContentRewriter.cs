/*
 * Renders annotation appearance streams into a page's content processing. Only annotations whose
 * dictionary holds a given key are considered. The normal appearance must resolve to a stream
 * whose resources entry yields a graphics state. That stream is parsed into operators and handed
 * to the processor, together with resources built from the page's document and that state. Any
 * exception from one annotation is swallowed, so the remaining annotations are still processed.
 */
using System;
using DraneZo;

internal sealed class PageContentRewriter : IPageRenderer
{
    public void RenderPage(Page page, IPageProcessor processor)
    {
        // Pages with no annotation collection, or an empty one, are skipped.
        if (page.EnginePage.GetDictionary().GetAnnotations() != null && page.EnginePage.GetDictionary().GetAnnotations().Count() != 0)
        {
            foreach (var annotation in page.EnginePage.GetDictionary().GetAnnotations())
            {
                try
                {
                    var dictionary = annotation.AsDictionary();
                    if (dictionary.ContainsKey(StringDecoder2.GetString(1580665644)))
                    {
                        var appearance = AnnotationRendererBase.ResolveNormalAppearance(dictionary);
                        if (appearance != null && (appearance.HasAbma() || appearance.HasWav() && appearance.GetWav().Value().HasAbma()))
                        {
                            var stream = appearance.GetAbma();
                            var resourcesEntry = ((INamedValueMap)stream).GetChild(StringDecoder2.GetString(1580206073));
                            var graphicsState = resourcesEntry == null ? null : PdfObjectFactory.CreateGraphicsState(resourcesEntry.AsDictionary());
                            if (graphicsState != null)
                            {
                                // The using block disposes the operator collection after the
                                // processor has finished with it.
                                using (var operatorCollection = new OperatorCollection((IStreamObject)stream, (IPageContent2)null))
                                    processor.ProcessContents(page, operatorCollection, Resources.Create(page.EngineDocument, graphicsState));
                            }
                        }
                    }
                }
                catch { }
            }
        }
    }
}
