/*
 * A container node that stores glyph and layout metrics as keyed items and draws its decoration
 * and drawing children. Each metric getter looks up an item by key through FindItem and casts the
 * item's value to the getter's type. Size handling has no effect here. DrawImage collects the
 * children's output into one new state and then puts that state on the writer's stack.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Text;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Drawing;

internal sealed class DrawingElement : ContainerNode2, IColorProfileHolder, IDrawableSurface, IGlyphMetrics, IHasStyle
{
	[SpecialName]
	public MeasurementProvider GetGlyphPath()
	{
		// When no child provider exists, a new provider is returned, and it is not added as a
		// child.
		MeasurementProvider provider = base.FindChild(MeasurementProvider.GetTitle()) as MeasurementProvider;
		bool flag = provider == null;
		if (flag)
		{
			provider = new MeasurementProvider();
		}
		return provider;
	}

	[SpecialName]
	public float GetAscent()
	{
		// Each metric getter reads its own keyed item, so a key missing from this node's items
		// affects only that getter.
		return (float)this.FindItem(StringDecoder2.GetString(1580719855)).GetValue();
	}

	[SpecialName]
	public float GetDescent()
	{
		return (float)this.FindItem(StringDecoder2.GetString(1580719866)).GetValue();
	}

	[SpecialName]
	public float GetLineGap()
	{
		return (float)this.FindItem(StringDecoder2.GetString(1580719636)).GetValue();
	}

	[SpecialName]
	public float GetAdvanceWidth()
	{
		return (float)this.FindItem(StringDecoder2.GetString(1580719115)).GetValue();
	}

	[SpecialName]
	public float GetLeftBearing()
	{
		return (float)this.FindItem(StringDecoder2.GetString(1580917610)).GetValue();
	}

	[SpecialName]
	public float GetRightBearing()
	{
		return (float)this.FindItem(StringDecoder2.GetString(1580917596)).GetValue();
	}

	[SpecialName]
	public float GetXMin()
	{
		return (float)this.FindItem(StringDecoder2.GetString(1580917631)).GetValue();
	}

	[SpecialName]
	public float GetYMin()
	{
		return (float)this.FindItem(StringDecoder2.GetString(1580917585)).GetValue();
	}

	internal float[] GetWidths()
	{
		return (float[])this.FindItem(StringDecoder2.GetString(1580922726)).GetValue();
	}

	[SpecialName]
	public int GetGlyphIndex()
	{
		return (int)this.FindItem(StringDecoder2.GetString(1580460464)).GetValue();
	}

	[SpecialName]
	public EnumNameParser.LayoutFlow GetColorProfile()
	{
		return (EnumNameParser.LayoutFlow)this.FindItem(StringDecoder2.GetString(1580919257)).GetValue();
	}

	[SpecialName]
	public EnumNameParser.AnchorPosition GetTransform()
	{
		return (EnumNameParser.AnchorPosition)this.FindItem(StringDecoder2.GetString(1580917150)).GetValue();
	}

	public EnumNameParser.ElementVisibility GetFillStyle()
	{
		return (EnumNameParser.ElementVisibility)this.FindItem(StringDecoder2.GetString(1581033310)).GetValue();
	}

	public string GetTitle()
	{
		return (string)this.FindItem(StringDecoder2.GetString(1580922692)).GetValue();
	}

	[SpecialName]
	public LayoutContainer2 GetRenderingIntent()
	{
		return this.renderingIntent;
	}

	[SpecialName]
	public void SetRenderingIntent(LayoutContainer2 value)
	{
		this.renderingIntent = value;
	}

	internal override ConfigNode ParentNode()
	{
		return new DrawingElement();
	}

	/// <summary>
	/// With no settings child the result is 1. A zero timeout counts as 1 when enabled, so timeout
	/// 0 enabled gives 1 and timeout 0 disabled gives 0. Any other timeout is returned unchanged.
	/// </summary>
	internal int ComputeSpan()
	{
		SettingsStore4 settings = base.FindByTag(SettingsStore4.GetName13()) as SettingsStore4;
		return (settings != null) ? ((settings.GetTimeout() == 0 && settings.IsEnabled()) ? 1 : settings.GetTimeout()) : 1;
	}

	/// <summary>
	/// The size is always empty, and SetSize ignores its value.
	/// </summary>
	public SizeF GetSize()
	{
		return SizeF.Empty;
	}

	public void SetSize(SizeF value)
	{
	}

	public void DrawImage(ContentWriter7 writer, PointF position, SizeF size)
	{
		// A decorator is looked for first as a direct child and then among the children of a
		// ValueElement child.
		ShapeDecorator decorator = base.FindChild(ShapeDecorator.DisplayName()) as ShapeDecorator;
		StyledElement3 state = new StyledElement3();
		bool flag = decorator == null;
		if (flag)
		{
			ValueElement valueElement = base.FindChild(ValueElement.GetTypeKey()) as ValueElement;
			if (valueElement != null)
			{
				decorator = valueElement.GetChildren().FindByName(ShapeDecorator.DisplayName()) as ShapeDecorator;
			}
		}
		if (decorator != null)
		{
			// The decorator and the drawing child both draw into the same state, decorator first.
			// That state then replaces the writer's top state even if nothing was drawn.
			decorator.Draw(state, position, size, 0f, writer.GetColorMode(), false);
		}
		DrawingElement2 drawing = base.FindChild(DrawingElement2.GetTypeName()) as DrawingElement2;
		if (drawing != null)
		{
			drawing.Draw(state, position, size, 0f, writer.GetColorMode(), false);
		}
		writer.ReplaceTopState(state);
	}

	internal override bool CanHaveChildren()
	{
		return true;
	}

	internal override string GetNodeName()
	{
		return StringDecoder2.GetString(1581164967);
	}

	internal override string[] GetChildNames()
	{
		// Lists the child node names this element accepts. The list includes the same string
		// GetNodeName returns, so these elements can nest.
		return new string[]
		{
			DefaultHandler2.GetDisplayName(),
			DataRefNode.ReadTypeName(),
			KeyedTask.GetKey(),
			DrawingElement2.GetTypeName(),
			SettingsEntry.GetTypeLabel(),
			TypeNameProvider2.GetTypeName(),
			OptionNames.GetDefaultName(),
			CharacterTable.GetTableName(),
			ImageElementSettings.DefaultTypeName(),
			MeasurementProvider.GetTitle(),
			SettingsStore4.GetName13(),
			CloneableNode.GetTypeLabel(),
			StringDecoder2.GetString(1580922360),
			SettingsReader.GetDisplayName(),
			CombinedDefaults.GetDefaultDisplayName(),
			SchemaDescriptor.GetName11(),
			NameListProvider.GetDefaultName(),
			StringDecoder2.GetString(1580485409),
			DefaultTemplate.GetDefaultText(),
			NoDefaults.GetEmptyDisplayName(),
			PlainTextFormat.GetFormatName(),
			StringDecoder2.GetString(1580917884),
			XmlNodeSerializer.GetElementName(),
			TurbulenceDescriptor.GetStaticName(),
			StringDecoder2.GetString(1581142827),
			StringDecoder2.GetString(1581164947),
			PathLayoutFactory.DefaultName(),
			KeyedTemplate.GetTitle(),
			StringDecoder2.GetString(1581164967),
			StringDecoder2.GetString(1580917873)
		};
	}

	private LayoutContainer2 renderingIntent;
}
