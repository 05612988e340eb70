/// <summary>
/// Factory that creates lookups, resource scopes, style sheet lists, font settings, serializers and
/// style writers, some built from documents or elements.
/// </summary>
internal interface IDomFactory
{
  IDomLookup CreateObject(Document3 p0, ObjectOptions p1);

  IResourceScope CreateNode(Element2 p0);

  IResourceScope CreateNode(Document3 p0);

  IStyleSheetList CreateSpan(Document3 p0);

  IFontSettings2 CreateHandle();

  ISerializer CreateReference();

  StyleWriter CreateWriter();
}
