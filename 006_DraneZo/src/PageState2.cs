/// <summary>
/// Holds the working state for one ShapeGroup4 document. That state is the current page, the
/// resources, and text settings (font size, underline, leading, spacing and brush), each read and
/// written through plain accessors.
/// </summary>
internal sealed class PageState2
{
	private ShapeGroup4 document;

	private SceneNode page;

	private PathNode2 resources;

	private float fontSize;

	private bool underline;

	private float leading;

	private float spacing;

	private AlignMode2 brush;

	internal PageState2(ShapeGroup4 value)
	{
		document = value;
	}

	internal ShapeGroup4 GetDocument()
	{
		return document;
	}

	internal SceneNode GetPage()
	{
		return page;
	}

	internal void SetPage(SceneNode value)
	{
		page = value;
	}

	internal PathNode2 GetResources()
	{
		return resources;
	}

	internal void SetResources(PathNode2 value)
	{
		resources = value;
	}

	internal float GetFontSize()
	{
		return fontSize;
	}

	internal void SetFontSize(float value)
	{
		fontSize = value;
	}

	internal bool IsUnderline()
	{
		return underline;
	}

	internal void SetUnderline(bool value)
	{
		underline = value;
	}

	internal float GetLeading()
	{
		return leading;
	}

	internal void SetLeading(float value)
	{
		leading = value;
	}

	public float GetSpacing()
	{
		return spacing;
	}

	public void SetSpacing(float value)
	{
		spacing = value;
	}

	internal AlignMode2 GetBrush()
	{
		return brush;
	}

	internal void SetBrush(AlignMode2 value)
	{
		brush = value;
	}

	/// <summary>
	/// Takes the last child of the document's last section; if that section has no children, the
	/// index is -1.
	/// </summary>
	internal SceneNode GetLastPage()
	{
		SectionBlock section = GetPageList();
		return section[section.GetChildCount() - 1];
	}

	internal SectionBlock GetPageList()
	{
		return (SectionBlock)document[document.GetChildCount() - 1];
	}

	/// <summary>
	/// Disposes the document and clears the references, so GetDocument returns null and GetPageList
	/// or GetLastPage cannot be used afterwards.
	/// </summary>
	internal void Release()
	{
		document.Dispose();
		document = null;
		page = null;
		resources = null;
	}
}
