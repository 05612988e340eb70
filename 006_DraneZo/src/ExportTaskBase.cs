/*
 * Base for export renderers that collect form field descriptors, hold a font-registry host and a
 * lazily created resource source, and write a rectangle to XML. SetSettings must run before
 * CreateChartContext or GetHost use the host. WriteExport shifts the bounds, packs them into a
 * ContextBag through the overridable BuildExportRequest, and passes the bag to ImportXml.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

internal abstract class ExportTaskBase : RendererBase
{
	protected FontRegistry3 Host;

	protected IResourceSource2 Builder;

	protected List<FormFieldDescriptor> Items;

	public void AddItems(List<FormFieldDescriptor> items)
	{
		// The first list is kept by reference, so later AddItems calls append into the caller's
		// own list.
		if (Items == null)
		{
			SetItems(items);
		}
		else
		{
			Items.AddRange(items);
		}
	}

	public void SetItems(List<FormFieldDescriptor> items)
	{
		Items = items;
	}

	public List<FormFieldDescriptor> GetItems()
	{
		return Items;
	}

	public override void SetSettings(FontRegistry3 settings)
	{
		Host = settings;
		ResourceLoader5 loader = document.fbty().bqfs();
		// Runs the loader over the new host with one BindingRegistrar, built from the loader's
		// enabled flag.
		IOffsetCalculator[] calculators = new IOffsetCalculator[1] { new BindingRegistrar(loader.IsEnabled()) };
		loader.Process(GetHost(), calculators);
	}

	protected GlyphMetrics CreateChartContext(LayoutBox7 box)
	{
		SymbolInfo symbol = (SymbolInfo)box.GetProperty(TypeRegistry5.Slot3);
		int index = (int)box.GetProperty(TypeRegistry5.Slot4);
		return Host.GetInstance(symbol, index, symbol.Length());
	}

	protected ContextBag CreateRequest()
	{
		return new ContextBag(this, GetTitle());
	}

	protected virtual ContextBag BuildExportRequest(int x, int y, int width, int height, Dictionary<EndpointAddress, string> extra)
	{
		ContextBag bag = CreateRequest();
		bag.SetSource(document);
		bag.AddItem(StringDecoder2.GetString(1580724628), width);
		bag.AddItem(StringDecoder2.GetString(1580725828), height);
		bag.AddItem(StringDecoder2.GetString(1579532992), x);
		bag.AddItem(StringDecoder2.GetString(1579533013), y);
		bag.AddItem(StringDecoder2.GetString(1579533038), GetContext());
		// The extra map is added only when it is non-null, so receivers get no entry instead of a
		// null one.
		if (extra != null)
		{
			bag.AddItem(StringDecoder2.GetString(1579533051), extra);
		}
		return bag;
	}

	public void WriteExport(XmlDocument xml, string name, RectangleF bounds, Dictionary<EndpointAddress, string> extra)
	{
		// Bounds are truncated toward zero before the offsets are added, e.g. an X of 10.9 becomes
		// 10 and is then shifted by gted.
		int x = gted + (int)bounds.X;
		int y = gtec.gfad() + (int)bounds.Y;
		int width = (int)bounds.Width;
		int height = (int)bounds.Height;
		ContextBag bag = BuildExportRequest(x, y, width, height, extra);
		ImportXml(bag, xml, name);
	}

	public IResourceSource2 GetBuilder()
	{
		if (Builder == null)
		{
			Builder = new ResourceStreamProvider(document);
		}
		return Builder;
	}

	public FontRegistry3 GetHost()
	{
		return Host;
	}
}
