/*
 * Configuration node for a drawn decoration that lists five allowed child tags and renders through
 * ShapeDecorator. Draw does nothing when the element is hidden, inactive or invisible; otherwise
 * it makes sure a settings child exists and passes the stored page side with the caller's geometry
 * to the decorator.
 */
using System.Drawing;
using System;

internal sealed class DrawingElement2 : ContainerNode2
{
	internal override ConfigNode ParentNode()
	{
		return new DrawingElement2();
	}

	internal static string GetTypeName()
	{
		return StringDecoder2.GetString(1580693832);
	}

	internal override string GetName()
	{
		return DrawingElement2.GetTypeName();
	}

	internal override string[] GetChildNames()
	{
		return (new System.String[] { NumericValueReader2.GetTag(), SettingsReader2.GetCategoryName(), CharacterTable.GetTagName(), LayerElement.GetTypeName(), MeasurementProvider.GetTitle() });
	}

	internal void Draw(StyledElement3 attr, PointF position, SizeF size, float angle, ColorMode2 state, bool transformMatrix)
	{
		EnumNameParser.ElementVisibility visible = GetVisibility();
		if (visible == EnumNameParser.ElementVisibility.Hidden || visible == EnumNameParser.ElementVisibility.Inactive || visible == EnumNameParser.ElementVisibility.Invisible)
		{
			return;
		}

		// The query counts existing settings children; a new one is added only when there is none,
		// so repeated draws do not add duplicates.
		if (this.Query(string.Format(StringDecoder2.GetString(1580918346), SettingsReader2.GetCategoryName())).GetCount() == 0)
		{
			this.AddChild(SettingsReader2.GetCategoryName(), new SettingsReader2());
		}

		// The page side is the value of a named item, cast to the enum before drawing.
		ShapeDecorator.DrawDecoration(this, (EnumNameParser.PageSide)this.FindItem(StringDecoder2.GetString(1580918180)).GetValue(), attr, position, size, angle, state, transformMatrix);
	}

	public EnumNameParser.ElementVisibility GetVisibility()
	{
		return ((EnumNameParser.ElementVisibility)FindItem(StringDecoder2.GetString(1581033310)).GetValue());
	}
}
