/*
 * Immutable label at a point, with a level and text, plus one mutable selection flag; visitors
 * reach it through VisitLabel.
 */
using System.Drawing;
using System.IO;
using Aspose.Cells;

internal sealed class PositionedLabel : IDrawable2
{
	private readonly PointF location;

	private readonly int level;

	private readonly string text;

	private bool selected;

	public PositionedLabel(PointF location, int level, string text)
	{
		this.location = location;
		this.level = level;
		this.text = text;
	}

	/// <summary>
	/// Double dispatch: the visitor's label-specific overload is picked here.
	/// </summary>
	public override void AcceptVisitor(ShapeVisitor visitor)
	{
		visitor.VisitLabel(this);
	}

	public PointF GetLocation()
	{
		return location;
	}

	public int GetLevel()
	{
		return level;
	}

	public string GetText()
	{
		return text;
	}

	public bool IsSelected()
	{
		return selected;
	}

	/// <summary>
	/// Selection is the only state that can change after construction.
	/// </summary>
	public void SetSelected(bool value)
	{
		selected = value;
	}

	public override void WriteTo(TextWriter writer)
	{
	}
}
