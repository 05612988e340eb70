/// <summary>
/// Returns the six PDF resource groups: fonts, images, color spaces, patterns, shadings and
/// ExtGStates.
/// </summary>
internal interface IResourceProvider2
{
    NodeKind3 GetFonts();
    IdentifierNode GetImages();
    Node2 GetColorSpaces();
    TypeDefinition GetPatterns();
    Handle<ask> GetShadings();
    VisitorHost GetExtGStates();
}
