/*
 * Config element "MinSlotHeight". On load it runs a processor chain over five named sections, then
 * the base load. Draw binds a fill to a path, adds the path to a group, and hands the result to a
 * pkb painter when one is present. Draw stops early when its own visibility or a BorderStyle item
 * marks it hidden.
 */
using System.Drawing;
using System.Xml;

internal sealed class ShapeRenderer2 : BaseElement2
{
	private ValueParser.VisibilityState visibility;

	internal override void LoadFrom(LoadContext context, XmlNode node)
	{
		ProcessorChain chain = new ProcessorChain(new string[] {
			SupportedNamesProvider.GetDefaultName(),
			pkb.eabm(),
			aaxi.gxeb(),
			tbh.fack(),
			DefaultPlugin.SectionName()
		}, this);

		// The chain runs before base.LoadFrom, so the named sections are processed ahead of the
		// base element's own loading.
		chain.fdyw(context, node, this);
		base.LoadFrom(context, node);
	}

	internal override ConfigNode2 Clone()
	{
		return new ShapeRenderer2();
	}

	internal static string SectionName()
	{
		return "MinSlotHeight";
	}

	internal override string __n16eab3381e3b27ffdec9deab()
	{
		return SectionName();
	}

	internal void Draw(
		GroupElement2 group,
		PointF location,
		SizeF size,
		PathElement path,
		ColorValue6 color
		)
	{
		// Only the default state or Inactive get past this check; any other state ends the draw.
		if (visibility != default(ValueParser.VisibilityState) && visibility != ValueParser.VisibilityState.Inactive)
		{
			return;
		}

		ConverterBase4 border = FindItem("BorderStyle");

		if (border != null)
		{
			// Here both Hidden and Inactive stop the draw, unlike the check above, which lets
			// Inactive through.
			if ((ValueParser.VisibilityState)border.fpeg() == ValueParser.VisibilityState.Hidden || (ValueParser.VisibilityState)border.fpeg() == ValueParser.VisibilityState.Inactive)
			{
				return;
			}
		}

		NameProvider6 names = geyb(NameProvider6.gbfd()) as NameProvider6;

		// A NameProvider6 whose gbfh is true overrides the color argument. A null color falls back
		// to ColorValue6.gpdy.
		if (names != null && names.gbfh())
		{
			path.__nd8bd08f7696c346549c81b1e(new ContextBinding(names.gbfg()));
		}
		else
		{
			path.__nd8bd08f7696c346549c81b1e(color != (ColorValue6)null ? new ContextBinding(color) : new ContextBinding(ColorValue6.gpdy));
		}

		// The path joins the group before the painter runs, so the painter sees it already in
		// place.
		group.__n0e5adb02bc38ca699b6bf8d1(path);

		pkb painter = geyb(pkb.eabm()) as pkb;

		if (painter != null)
		{
			painter.eabn(group, location, size, path);
		}
	}

	internal override string[] Dependencies()
	{
		return new string[] {
			NameProvider6.gbfd(),
			KeyProvider2.goky()
		};
	}
}
