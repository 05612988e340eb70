/*
 * Stores how a tagged paragraph is placed: horizontal and vertical alignment, a margin, and four
 * flags for column start, keep-with-next, new page and inline placement. Each property is a plain
 * get/set over its backing field with no checks or side effects, so any value is accepted and
 * anything never assigned keeps its type's default (false for the flags).
 */
using DraneZo.Text;

namespace DraneZo.Tagged;

public class PositionSettings
{
	private HorizontalAlignment horizontalAlignment;
	private MarginInfo margin;
	private VerticalAlignment verticalAlignment;
	private bool isFirstParagraphInColumn;
	private bool isKeptWithNext;
	private bool isInNewPage;
	private bool isInLineParagraph;

	public HorizontalAlignment HorizontalAlignment
	{
		get
		{
			return horizontalAlignment;
		}
		set
		{
			horizontalAlignment = value;
		}
	}

	public MarginInfo Margin
	{
		get
		{
			return margin;
		}
		set
		{
			margin = value;
		}
	}

	public VerticalAlignment VerticalAlignment
	{
		get
		{
			return verticalAlignment;
		}
		set
		{
			verticalAlignment = value;
		}
	}

	public bool IsFirstParagraphInColumn
	{
		get
		{
			return isFirstParagraphInColumn;
		}
		set
		{
			isFirstParagraphInColumn = value;
		}
	}

	public bool IsKeptWithNext
	{
		get
		{
			return isKeptWithNext;
		}
		set
		{
			isKeptWithNext = value;
		}
	}

	public bool IsInNewPage
	{
		get
		{
			return isInNewPage;
		}
		set
		{
			isInNewPage = value;
		}
	}

	public bool IsInLineParagraph
	{
		get
		{
			return isInLineParagraph;
		}
		set
		{
			isInLineParagraph = value;
		}
	}
}
