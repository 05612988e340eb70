/// <summary>
/// Reports the page as active when its crop box is empty or has neither width nor height; having
/// either dimension makes it not flat.
/// </summary>
internal sealed class EmptyContentChecker : IActivatable
{
	private readonly DocumentNode2 page;

	public EmptyContentChecker(DocumentNode2 inputPage)
	{
		page = inputPage;
	}

	public bool IsActive()
	{
		var cropBox = ArrayWriter.GetCropBox(page);
		return cropBox.IsEmpty() || IsFlat(cropBox);
	}

	private bool IsFlat(ElementNode5 cropBox)
	{
		if (cropBox.HasWidth()) return false;
		if (cropBox.HasHeight()) return false;
		return true;
	}
}
