/// <summary>
/// Resolver that maps annotations, image regions and images to file entries. It also converts text
/// runs, creates page objects, finds canvases, builds tables, and resets its state.
/// </summary>
internal interface IResolver {
    FileEntry Resolve(Annotation2 annotation);
    FileEntry ResolveType(ImageRegion region);
    FileEntry ResolveMember(ImageElement2 image);
    ConvertedRun Convert(TextRun2 run);
    PageObject Create(PageInfo3 page);
    Canvas Find(AnnotationBase2 annotation);
    TextTable Build(TableExtractor extractor);
    ResolverState Reset();
}
