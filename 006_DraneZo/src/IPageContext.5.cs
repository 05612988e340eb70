/// <summary>
/// Gathers a page's resources, contents, annotations, fonts, images and forms, and finds an object
/// by a zj reference.
/// </summary>
internal interface IPageContext {
    olq GetResources();
    png GetContents();
    IResourcesHolder GetAnnotations();
    DraneZo.Page GetPage();
    ISchemaProvider GetFonts();
    IPageCollection GetImages();
    old FindObject(zj reference);
    System.Collections.Generic.List<IOperatorInfo> GetForms();
}
