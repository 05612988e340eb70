/// <summary>
/// Gives access to a document's styles, fonts, layout, resources, page info and ready state.
/// </summary>
internal interface IDocumentServices
{
    StyleSet GetStyles();
    MemberKinds GetFonts();
    LayoutInfo GetLayout();
    bool IsReady();
    ResourceSet GetResources();
    PageInfo GetPageInfo();
}
