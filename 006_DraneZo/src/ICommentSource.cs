/// <summary>
/// Returns the comments for a given IContentResult as a List of IQuantity.
/// </summary>
internal interface ICommentSource
{
	System.Collections.Generic.List<IQuantity> GetComments(IContentResult result);
}
