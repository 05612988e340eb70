/// <summary>
/// Getter-only page contract over IDocumentBorders and IPdfObject. It returns annotation, page and
/// entry lists, scale, key, settings, action, rotation and name, plus crop, trim and media values
/// typed as ISymbolMap.
/// </summary>
internal interface IPageObject : IDocumentBorders, IPdfObject
{
    INumericValue2 GetAnnotationsList();

    IRealProperty GetScale();

    ArrayOperand GetPageKey();

    INamedResourceMap GetPageSettings();

    ISymbolMap GetCropMin();

    ISymbolMap GetCropMax();

    INamedValues GetPageAction();

    ISymbolMap GetMediaBox();

    IRotation GetRotation();

    INumericValue2 GetPageArray();

    INumericValue2 GetPageEntries();

    ISymbolMap GetTrimMin();

    ISymbolMap GetTrimMax();

    INamedValue2 GetName();
}
