/*
 * A layout item that carries an Image. The GetIndex and SetIndex overrides read and write
 * priority, not index. The separate GetIndex2 and SetIndex2 use the index field. GetDepth2 exposes
 * margin, GetSize returns Height, and the base receives spacing with three zero values.
 */
using System.Drawing;

internal sealed class ImageItem : LayoutItem4
{
	public int priority;
	public int margin;
	public int index;
	public Image image;

	public ImageItem(SessionOptions options, Image image, int width, int spacing, int height, int x, int y, int index)
		: base(options, spacing, 0f, 0f, 0f)
	{
		margin = 0;
		Height = height;
		Spacing = spacing;
		this.image = image;
		this.index = index;
	}

	public int GetIndex2()
	{
		return index;
	}

	public Image GetImage()
	{
		return image;
	}

	public int GetSize()
	{
		return Height;
	}

	public override int GetIndex()
	{
		return priority;
	}

	public override int GetDepth2()
	{
		return margin;
	}

	public void SetIndex2(int value)
	{
		index = value;
	}

	public void SetMargin(int value)
	{
		margin = value;
	}

	public override void SetIndex(int value)
	{
		priority = value;
	}
}
