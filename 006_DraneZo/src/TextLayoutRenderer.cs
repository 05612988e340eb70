/*
 * Tree node with element id 34. After the base identity is read, it reads a frame string pair and
 * the PR_LINE_HEIGHT property from the parse context.
 */
using System.IO;

internal sealed class TextLayoutRenderer : TreeNodeBase, IFrameSource
{
	private StringPair3 frame;

	private DualSurfaceState lineHeight;

	public override void ReadIdentity(ParseContext context)
	{
		// Base identity is read first, so the context is positioned before the frame and line
		// height are read.
		base.ReadIdentity(context);
		frame = StringPair3.Create(context);
		lineHeight = context.alau(PropertyId.PR_LINE_HEIGHT).__n4b9047cade24c22d216ed993();
	}

	internal override void ApplyProperty(IViewportInfo viewport, string name, string value)
	{
		// Only the single recognized property name is forwarded to ajwv; any other name is
		// silently ignored.
		if (StringDecoder2.GetString(1580666737).Equals(name))
		{
			ajwv(viewport, name, value);
		}
	}

	public DualSurfaceState GetLineHeight()
	{
		return lineHeight;
	}

	public override string GetElementName()
	{
		return StringDecoder2.GetString(1580655807);
	}

	public override int GetElementId()
	{
		return 34;
	}

	public StringPair3 GetFrame()
	{
		return frame;
	}
}
