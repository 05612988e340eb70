/// <summary>
/// Declares access to a list of child document objects and to a color-space kind.
/// </summary>
internal interface IChildProvider
{
	System.Collections.Generic.IList<IDocumentObject> GetChildren();

	ColorSpaceKind GetColorSpaceKind();
}
