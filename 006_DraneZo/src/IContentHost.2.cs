/*
 * Exposes the surrounding render context, document, page, annotations, forms and links to content
 * code, and GetAction looks up entries by ActionKey.
 */
using System.Collections.Generic;

internal interface IContentHost
{
    IRenderHost GetContext();
    DocumentContext GetDocument();
    IAnnotationSource GetPageContext();
    DraneZo.Page GetPage();
    ISymbolTable GetAnnotations();
    IFormFieldSource GetForms();
    IWidgetInfo GetAction(ActionKey key);
    List<IFormElement> GetLinks();
}
