using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Picks a drawable renderer for a form element by its runtime type: text areas, inputs, form
/// controls and buttons, with null for anything else. Every renderer is bound to the page writer's
/// active page at the moment it is created. Inputs are dispatched further by their type attribute.
/// Choice lists are built from their option children and sized from the option texts when no size
/// is given.
/// </summary>
internal sealed class ElementRendererFactory
{
	private readonly PageWriter2 pageWriter;

	private readonly IBuilderFactory builderFactory;

	public ElementRendererFactory(PageWriter2 factory, IBuilderFactory fontUtility)
	{
		pageWriter = factory;
		builderFactory = fontUtility;
	}

	public DrawableElement3 CreateRenderer(Element6 destNode, RectangleF destRect, ElementState psState)
	{
		if (destNode is TextAreaElement)
		{
			return new TextRunShape(pageWriter.GetActivePage(), destNode, destRect, psState);
		}
		HtmlInputElement input = destNode as HtmlInputElement;
		if (input != null)
		{
			return CreateInputRenderer(input, destRect, psState);
		}
		FormControl control = destNode as FormControl;
		if (control != null)
		{
			return CreateChoiceListRenderer(control, destRect, psState);
		}
		if (destNode is ButtonElement)
		{
			return new MetafileExporter(pageWriter.GetActivePage(), destNode, destRect);
		}
		return null;
	}

	private ChoiceListRenderer CreateChoiceListRenderer(FormControl textBoxNode, RectangleF dims, ElementState psState)
	{
		// The cast requires Alignment to hold a ValueHolder12 of IFontMetrics, and it throws
		// otherwise.
		ITextMetrics metrics = builderFactory.CreateElement(psState.Rotation(), psState.Transform(), ((ValueHolder12<IFontMetrics>)psState.Alignment()).GetValue());
		HtmlCollection options = textBoxNode.GetElementsByTagName(Config2.ActionKeys.ActionNames.ActionName097);
		List<string> list = new List<string>();
		int selectedIndex = -1;
		foreach (Element6 element in options)
		{
			OptionElement option = element as OptionElement;
			if (option != null)
			{
				// When several options are selected, the last one wins, because each overwrites
				// selectedIndex with its position in the list.
				if (option.Selected)
				{
					selectedIndex = list.Count;
				}
				// NodeType 3 is a DOM text node. An option without a leading text child still adds
				// an empty entry, which keeps list positions matched to options.
				if (option.FirstChild != null && option.FirstChild.NodeType == 3)
				{
					string s = option.FirstChild.NodeValue ?? string.Empty;
					list.Add(s.Trim());
				}
				else
				{
					list.Add(string.Empty);
				}
			}
		}
		// Width is the widest text plus 3.5 and height is the tallest text; both start from the
		// descent. For example, texts 40 and 55 wide give a width of 58.5.
		if (dims.Size.IsEmpty)
		{
			float width = metrics.GetDescent();
			float height = metrics.GetDescent();
			for (int i = 0; i < list.Count; i++)
			{
				string text = list[i];
				SizeF size = metrics.MeasureSize(text);
				if (size.Width > width)
				{
					width = size.Width;
				}
				if (size.Height > height)
				{
					height = size.Height;
				}
			}
			dims = new RectangleF(dims.Location, new SizeF(width + 3.5f, height));
		}
		// When no option is selected, the first one is chosen; an empty list keeps -1.
		if (selectedIndex == -1 && list.Count > 0)
		{
			selectedIndex = 0;
		}
		return new ChoiceListRenderer(pageWriter.GetActivePage(), textBoxNode, dims, selectedIndex, list, metrics);
	}

	private DrawableElement3 CreateInputRenderer(HtmlInputElement fieldNode, RectangleF dims, ElementState psState)
	{
		NodeKind3 kind;
		// An unparsable type throws with the type appended, while a parsed kind that has no case
		// below returns null.
		if (!EnumNameCodec.TryParseIgnoreCase(fieldNode.Type, out kind))
		{
			throw new ArgumentException(StringDecoder2.GetString(1580411033) + fieldNode.Type);
		}
		switch (kind)
		{
		case NodeKind3.CheckBox:
			return new CheckBoxPainter(pageWriter.GetActivePage(), fieldNode, dims);
		case NodeKind3.Button:
		case NodeKind3.Submit:
		case NodeKind3.Reset:
			return new MetafileExporter(pageWriter.GetActivePage(), fieldNode, dims);
		case NodeKind3.Text:
		case NodeKind3.Password:
		case NodeKind3.Email:
		case NodeKind3.Search:
		case NodeKind3.Tel:
		case NodeKind3.Url:
		case NodeKind3.Number:
		case NodeKind3.Date:
		case NodeKind3.Time:
		case NodeKind3.DateTime:
			return new TextRunShape(pageWriter.GetActivePage(), fieldNode, dims, psState);
		case NodeKind3.Radio:
			return new CheckBoxAppearance(pageWriter.GetActivePage(), fieldNode, dims);
		default:
			return null;
		}
	}
}
