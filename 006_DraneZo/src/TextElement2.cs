/*
 * Element loaded from XML that, when its parent is a ReportItem, creates a TextBlock whose
 * visibility depends on the item's display mode. When drawn, it sizes, positions and places that
 * block as a clip element, then adds the state element. It has no child names, and its default
 * value name is "Off".
 */
using System.Drawing;
using System.Xml;

internal sealed class TextElement2 : ParagraphLayout4
{
	private TextBlock block;

	internal override string[] GetChildNames()
	{
		return new string[0];
	}

	internal override void Load(XmlContext context, XmlNode node)
	{
		ReportItem item = GetParentContainer() as ReportItem;
		if (item != null)
		{
			block = new TextBlock(PointF.Empty, string.Empty, SizeF.Empty, true);
			// The block is hidden when the display mode is ReadOnly or NonInteractive, and visible
			// for any other mode.
			block.SetVisible2(item.GetDisplayMode() != EnumNameParser.DocumentPermission.ReadOnly && item.GetDisplayMode() != EnumNameParser.DocumentPermission.NonInteractive);
		}
		base.Load(context, node);
	}

	internal override ConfigNode ParentNode()
	{
		return new TextElement2();
	}

	internal static string GetDefaultName()
	{
		return "Off";
	}

	internal override string GetDefaultValueName()
	{
		return GetDefaultName();
	}

	public override void DrawImageAt(StyledElement3 element, StyledElement3 parent, ContentWriter7 writer, PointF position, SizeF size)
	{
		// Without a ReportItem parent at load time the block stays null, and only the state
		// element is written.
		if (block != null)
		{
			block.SetSize(size);
			block.SetPosition(position);
			block.SetContainer(element);
			ReportItem item = GetParentContainer() as ReportItem;
			if (item != null)
			{
				ReportErrorState((SchemaDescriptor)item.FindChild(SchemaDescriptor.GetName11()), block);
			}
			writer.AddClipElement(block);
		}
		writer.AddStateElement(element);
	}
}
