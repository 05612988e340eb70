using System.Collections.Generic;

/// <summary>
/// Mutable holder for layout numbers and lists; getters hand out the live lists, not copies.
/// </summary>
internal sealed class RenderState
{
	private ParagraphAlignment context;

	private int width;

	private int height;

	private int margin;

	private int padding;

	private int gap;

	private List<NamedPayload> blocks = new List<NamedPayload>();

	private List<Payload> notes = new List<Payload>();

	public ParagraphAlignment GetContext()
	{
		return context;
	}

	public void SetContext(ParagraphAlignment value)
	{
		context = value;
	}

	public int GetWidth()
	{
		return width;
	}

	public void SetWidth(int value)
	{
		width = value;
	}

	public int GetHeight()
	{
		return height;
	}

	public void SetHeight(int value)
	{
		height = value;
	}

	public int GetMargin()
	{
		return margin;
	}

	public void SetMargin(int value)
	{
		margin = value;
	}

	public int GetPadding()
	{
		return padding;
	}

	public void SetPadding(int value)
	{
		padding = value;
	}

	public int GetGap()
	{
		return gap;
	}

	public void SetGap(int value)
	{
		gap = value;
	}

	public List<NamedPayload> GetBlocks()
	{
		return blocks;
	}

	/// <summary>
	/// Stores the given list itself, so null is accepted and later callers see it.
	/// </summary>
	public void SetBlocks(List<NamedPayload> value)
	{
		blocks = value;
	}

	public List<Payload> GetNotes()
	{
		return notes;
	}

	public void SetNotes(List<Payload> value)
	{
		notes = value;
	}
}
