/*
 * Turns drawing shapes into ShapeContext items and registers the package parts and relationships
 * they need with a shared ExportContext7. The shapes come from a sheet, a chart, a chart sheet, a
 * SmartArt group or a single shape, depending on the constructor. ExportShape is the per-shape
 * step. By drawing type it exports pictures, textures, charts, SmartArt or 3D models, then any
 * picture bullets. For qualifying sheet shapes it also records the context in the sheet's lookup.
 * Relationship entries are added to resources, and imageIds caches the id returned for each image
 * index or link path, so each image is added only once per exporter.
 */
using System;
using System.Collections;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;

internal sealed class DrawingExporter
{
	internal string partName;

	internal string idPrefix;

	[FieldFlag]
	internal ExportContext7 context;

	[FieldFlag]
	internal SheetSaveWriter sheetRef;

	[FieldFlag]
	internal Chart chart;

	internal ShapeContext[] items;

	internal EntryCollection5 resources = new EntryCollection5();

	internal Hashtable imageIds = new Hashtable();

	internal ArrayList charts = new ArrayList();

	internal bool exportCustomXml = true;

	/// <summary>
	/// Index num counts every grouped shape, including ones that produce no context, so the index
	/// passed to ExportShape matches the shape's position in the group. The result is then
	/// compacted: with 3 shapes where the middle one yields null, items has length 2.
	/// </summary>
	internal DrawingExporter(ExportContext7 c, SmartArtShape e, EntryCollection5 g)
	{
		if (g != null)
		{
			resources.ahya(g.ahxy);
		}
		sheetRef = new SheetSaveWriter(c, e.Worksheet);
		context = c;
		Shape[] groupedShapes = e.ceok.GetGroupedShapes();
		int i = 0;
		int num = -1;
		ShapeContext[] array = new ShapeContext[groupedShapes.Length];
		Shape[] array2 = groupedShapes;
		foreach (Shape shape in array2)
		{
			num++;
			ShapeContext shapeContext = ExportShape(shape, num);
			if (shapeContext != null)
			{
				array[i++] = shapeContext;
			}
		}
		ShapeContext[] array3 = new ShapeContext[i];
		Array.Copy(array, array3, i);
		items = array3;
	}

	/// <summary>
	/// Custom-XML textures are not exported here because exportCustomXml is cleared. Parts are
	/// registered only when g is true and the shape produced a context.
	/// </summary>
	internal DrawingExporter(ExportContext7 c, Shape e, bool g)
	{
		context = c;
		exportCustomXml = false;
		sheetRef = new SheetSaveWriter(c, e.Worksheet);
		ShapeContext shapeContext = ExportShape(e, e.cehz());
		if (shapeContext == null)
		{
			return;
		}
		if (g)
		{
			items = new ShapeContext[1] { shapeContext };
			idPrefix = StringTable.xjd(-301103811);
			dxw val = new dxw(this);
			context.capd("/xl/diagrams/" + idPrefix, val);
			EntryListWriter val2 = new EntryListWriter(resources);
			context.capd("/xl/diagrams/" + idPrefix + ".xml.rels", val2);
			// The first two returned strings are used: entry 0 becomes the media target and entry
			// 1 the source of the diagram relationship.
			string[] array = shapeContext.bhsr();
			context.cape("/xl/media/" + idPrefix, array[0]);
			context.capd(array[1], "/xl/diagrams/" + idPrefix, null);
			ShapeWriter3 val3 = new ShapeWriter3(shapeContext);
			context.capd("/drawings/drawing", val3);
			context.cape("/xl/worksheets/sheet", "");
			context.capd("/xl/worksheets/_rels/sheet.rels", "/drawings/drawing", null);
		}
	}

	/// <summary>
	/// Resources start from the chart's shape collection. Drawing parts and a numbered idPrefix are
	/// created only when at least one top-level shape produced a context.
	/// </summary>
	internal DrawingExporter(ChartExportContext c)
	{
		sheetRef = c.Context;
		context = sheetRef.Context;
		chart = c.Chart;
		AddShapeResources(chart.cbwn());
		items = CollectItems(GetShapes());
		if (items != null && items.Length != 0)
		{
			idPrefix = "drawing" + EnumStringConverter.adba(context.capl()) + ".xml";
			WriteDrawingParts(true);
		}
	}

	/// <summary>
	/// Nothing happens unless e is true. A chart sheet exports its first chart and always gets an
	/// idPrefix. Other sheets get one only when they have top-level items. WriteDrawingParts does
	/// nothing while idPrefix stays null.
	/// </summary>
	internal DrawingExporter(SheetSaveWriter c, bool e)
	{
		sheetRef = c;
		context = c.Context;
		if (e)
		{
			Worksheet sheet = c.Sheet;
			if (sheet.Type == SheetType.Chart)
			{
				Chart c2 = sheet.ciyl[0];
				ExportChart(c2);
				idPrefix = "drawing" + EnumStringConverter.adba(context.capl()) + ".xml";
			}
			else
			{
				AddShapeResources(sheet.ciys);
				items = CollectItems(GetShapes());
				if (items != null && items.Length != 0)
				{
					idPrefix = "drawing" + EnumStringConverter.adba(context.capl()) + ".xml";
				}
			}
			WriteDrawingParts(false);
		}
	}

	/// <summary>
	/// The flag c selects the target path: true, as passed from the chart constructor, gives
	/// "/xl/drawings/drawing"; false gives "/drawings/drawing".
	/// </summary>
	private void WriteDrawingParts(bool c)
	{
		if (!string.IsNullOrEmpty(idPrefix))
		{
			string text = "/xl/worksheets/_rels/sheet" + idPrefix;
			RelationshipItem val = new dxw(this);
			context.capd(text, val);
			string text2 = "/xl/worksheets/drawings/_rels/" + idPrefix + ".xml.rels";
			val = new EntryListWriter(resources);
			context.capd(text2, val);
			context.cape("/xl/worksheets/sheet" + text, c ? "/xl/drawings/drawing" : "/drawings/drawing");
		}
	}

	private void AddShapeResources(ShapeCollection c)
	{
		if (c == null)
		{
			return;
		}
		// Only a non-empty cekt list is copied into resources.
		ArrayList cekt = c.cekt;
		if (cekt != null && cekt.Count > 0)
		{
			resources.ahya(cekt, 0);
		}
	}

	/// <summary>
	/// The zero-based image index cevj is shifted by one, so -1 becomes 0 and bypasses the cache.
	/// For example, cevj 4 uses key 5, and a second call for it returns the cached id. Null or
	/// empty image data returns null and registers nothing.
	/// </summary>
	internal string ExportTexture(TextureFill c)
	{
		int num = c.cevj + 1;
		if (num > 0)
		{
			string text = (string)imageIds[num];
			if (text != null)
			{
				return text;
			}
		}
		byte[] imageData = c.ImageData;
		if (imageData == null || imageData.Length == 0)
		{
			return null;
		}
		RelationshipItem val = context.capd(imageData, c.cevp());
		string text2 = CreateResource(context.caoq.aevs(), context.caol + val.tvi(), null);
		if (num > 0)
		{
			imageIds[num] = text2;
		}
		return text2;
	}

	private ShapeCollection GetShapes()
	{
		if (chart == null)
		{
			return sheetRef.Sheet.ciys;
		}
		return chart.cbwn();
	}

	/// <summary>
	/// Every shape is passed to ExportShape, so grouped children still get their resources and
	/// lookup entries, but only shapes not in a group are kept. Returns null for a null or empty
	/// collection; otherwise it returns an array that may be empty.
	/// </summary>
	private ShapeContext[] CollectItems(ShapeCollection c)
	{
		if (c == null || c.Count == 0)
		{
			return null;
		}
		ShapeContext[] array = new ShapeContext[c.Count];
		int num = 0;
		int num2 = -1;
		foreach (Shape item in c)
		{
			num2++;
			ShapeContext shapeContext = ExportShape(item, num2);
			if (shapeContext != null && !item.IsInGroup)
			{
				array[num++] = shapeContext;
			}
		}
		ShapeContext[] array2 = new ShapeContext[num];
		Array.Copy(array, array2, num);
		return array2;
	}

	internal ShapeContext ExportShape(Shape c, int e)
	{
		// When cekd() is true and the shape has no cehp, only OLE objects and pictures with ceho
		// continue; anything else returns null with nothing exported.
		bool flag = c.cekd();
		if (flag && c.cehp == null && c.MsoDrawingType != MsoDrawingType.OleObject && (c.MsoDrawingType != MsoDrawingType.Picture || ((Picture)c).ceho == null))
		{
			return null;
		}
		// The picture path runs only when cehp is null; a picture with cehp falls through to the
		// type checks below.
		if (c.MsoDrawingType == MsoDrawingType.Picture && c.cehp == null)
		{
			ExportPicture((Picture)c);
		}
		else if (c.MsoDrawingType == MsoDrawingType.CustomXml && exportCustomXml)
		{
			ExportTexture(((CustomXmlShape)c).cdka());
		}
		else if (c.MsoDrawingType == MsoDrawingType.WebExtension)
		{
			ExportTexture(((WebExtensionShape)c).cexq());
		}
		else if (c.MsoDrawingType == MsoDrawingType.Chart)
		{
			Chart c2 = ((ChartShape)c).Chart;
			ExportChart(c2);
		}
		else if (c.MsoDrawingType == MsoDrawingType.SmartArt)
		{
			SmartArtShape smartArtShape = (SmartArtShape)c;
			ZipArchive archive = null;
			// Bytes from cejb().rue() are opened as a zip archive first; otherwise the workbook's
			// own archive is used. With neither, nothing is exported for the SmartArt, but a
			// ShapeContext is still built.
			byte[] array = c.cejb().rue();
			if (array != null)
			{
				archive = ZipArchive.Open(new MemoryStream(array));
			}
			else if (context.camw.ciru != null && context.camw.ciru.bcjn != null)
			{
				archive = context.camw.ciru.bcjn.bgjz;
			}
			if (archive != null)
			{
				smartArtShape.ceol(archive, context, exportCustomXml, resources, context.caoi.chpp);
			}
		}
		else if (c.MsoDrawingType == MsoDrawingType.Model3D)
		{
			ExportModel((Model3DShape)c);
		}
		// This runs for every shape that gets past the early return, whatever its drawing type.
		ExportBulletPictures(c.cehm);
		ShapeContext shapeContext = new ShapeContext(this, c, flag);
		// A lookup entry is added only when both bhsd and flag are true and shapes are being
		// exported for a sheet rather than a chart. It is keyed by the index e.
		if ((shapeContext.bhsd & flag) && sheetRef != null && chart == null)
		{
			sheetRef.Lookup.Add(e, shapeContext);
		}
		return shapeContext;
	}

	/// <summary>
	/// Only text paragraphs with a picture bullet are handled. The key is cerp()+1, so the
	/// zero-based cerp() also selects the payload from the workbook image list. The payload is
	/// registered with the context, and the relationship target is caol plus amca of the returned
	/// path.
	/// </summary>
	private void ExportBulletPictures(FontSettingCollection c)
	{
		if (c == null)
		{
			return;
		}
		foreach (FontSetting item in c)
		{
			if (item.Type != TextNodeType.TextParagraph)
			{
				continue;
			}
			TextParagraph textParagraph = (TextParagraph)item;
			if (textParagraph.ceuf == null || textParagraph.ceuf.Type != BulletType.Picture)
			{
				continue;
			}
			PictureBulletValue pictureBulletValue = (PictureBulletValue)textParagraph.ceuf.cepv;
			int num = pictureBulletValue.cerp() + 1;
			if (num > 0 && (string)imageIds[num] == null)
			{
				ExportContext7 exportContext = context;
				ImageSource2 obj = exportContext.camw.Worksheets.cjfz().aivm()[pictureBulletValue.cerp()];
				string path = exportContext.capd(obj.GetPayload(), obj.Format).tvg;
				FilePathInfo filePathInfo = resources.ahyb(exportContext.caoq.aevs(), exportContext.caol + ExtensionParser.amca(path), null);
				imageIds[num] = filePathInfo.rootPath;
			}
		}
	}

	private void ExportImage(int c)
	{
		ResolveImageUrl(c, context.caoq.aevs(), context, imageIds, resources);
	}

	/// <summary>
	/// The one-based index c goes through two caches: g.canc (shared, index to part name) and i
	/// (per exporter, index to returned id). For example, c=2 with 3 images and no canc entry
	/// registers the payload and stores its name. Because i has no key 2, an entry is then created
	/// and its id returned; a later call returns i[2]. A null payload stores an OLE.bin entry
	/// straight into i. Values of c of 0 or less return null.
	/// </summary>
	internal static string ResolveImageUrl(int c, string e, ExportContext7 g, Hashtable i, EntryCollection5 o)
	{
		if (c <= 0)
		{
			return null;
		}
		string text = null;
		if (!g.canc.ContainsKey(c) && c <= g.camw.Worksheets.cjfz().aivm().Count)
		{
			ImageSource2 obj = g.camw.Worksheets.cjfz().aivm()[c - 1];
			byte[] array = obj.GetPayload();
			if (array == null)
			{
				text = o.ahyb(e, "OLE.bin", null).rootPath;
				i[c] = text;
			}
			else
			{
				RelationshipItem val = g.capd(array, obj.Format);
				g.canc.Add(c, ExtensionParser.amca(val.tvg));
			}
		}
		if (!i.ContainsKey(c))
		{
			string text2 = g.caol + (string)g.canc[c];
			text = o.ahyb(e, text2, null).rootPath;
			i.Add(c, text);
		}
		else
		{
			text = (string)i[c];
		}
		return text;
	}

	private void ExportPicture(Picture c)
	{
		// A linked picture adds one resource keyed by the path string from cedu(), with the
		// relationship's third argument taken from the string table.
		if (c.cedx() && !imageIds.ContainsKey(c.cedu()))
		{
			string value = CreateResource(context.caoq.aevs(), FormulaParser5.lto(c.cedu()), StringTable.xjd(-301383537));
			imageIds.Add(c.cedu(), value);
		}
		int num = c.cedq();
		ExportImage(num);
		ExportPictureLinks(c);
	}

	/// <summary>
	/// imageIds mixes key kinds: link paths are string keys and image indices are one-based int
	/// keys.
	/// </summary>
	private void ExportPictureLinks(Picture c)
	{
		if (c.cehd == null)
		{
			return;
		}
		string moveTo = c.cehd.cdzc;
		string text;
		// A non-empty cdzc path takes precedence; the cdzb index is consulted only when that path
		// is empty.
		if (!string.IsNullOrEmpty(moveTo))
		{
			if (!imageIds.ContainsKey(moveTo))
			{
				string value = CreateResource(context.caoq.aevs(), FormulaParser5.lto(moveTo), StringTable.xjd(-301383537));
				imageIds.Add(moveTo, value);
			}
		}
		else
		{
			int num = ((c.cehd != null) ? c.cehd.cdzb : (-1));
			if (num != -1)
			{
				// cdzb is zero-based, with -1 meaning none, so it is shifted by one to match the
				// keys used by ResolveImageUrl.
				int num2 = num + 1;
				if (!imageIds.ContainsKey(num2))
				{
					string path = context.caol + (string)context.canc[num2];
					string value2 = CreateResource(context.caoq.aevs(), path, null);
					imageIds.Add(num2, value2);
				}
			}
		}
		if (c.cehd.cdzd != null)
		{
			int aeqx = c.cehd.cdzd.aeqx;
			if (aeqx == -1)
			{
				return;
			}
			// When the context has no part name for this index, the target falls back to
			// "OLE.bin".
			int num3 = aeqx + 1;
			if (!imageIds.ContainsKey(num3))
			{
				text = (string)context.canc[num3];
				string path2 = ((text == null) ? "OLE.bin" : (context.caol + text));
				string value3 = CreateResource(context.caoq.aevs(), path2, null);
				imageIds.Add(num3, value3);
			}
		}
	}

	private void ExportModel(Model3DShape c)
	{
		// Follows the same pattern as ExportPicture: a linked path, then the model image through
		// ResolveImageUrl with a string-table type, then the zero-based algv index shifted by one,
		// then the texture.
		if (c.alhh() && !imageIds.ContainsKey(c.alhi()))
		{
			string value = CreateResource(context.caoq.aevs(), FormulaParser5.lto(c.alhi()), StringTable.xjd(-301383537));
			imageIds.Add(c.alhi(), value);
		}
		int num = c.alhe();
		ResolveImageUrl(num, StringTable.xjd(-301098056), context, imageIds, resources);
		num = c.algv;
		if (num != -1)
		{
			int num2 = num + 1;
			if (!imageIds.ContainsKey(num2))
			{
				string path = context.caol + (string)context.canc[num2];
				string value2 = CreateResource(context.caoq.aevs(), path, null);
				imageIds.Add(num2, value2);
			}
		}
		ExportTexture(c.algz());
	}

	private void ExportChart(Chart c)
	{
		// The counter is incremented before use, so numbering starts one above its previous value:
		// with cank at 0, the parts are chart1.xml and chart1.xml.rels.
		context.cank++;
		string num = EnumStringConverter.adba(context.cank);
		ChartExportContext chartContext = new ChartExportContext(sheetRef, c, true);
		string text = "/xl/charts/chart" + num + ".xml";
		string text2 = "/xl/charts/_rels/chart" + num + ".xml";
		// The same support test picks the writer (ChartWriter3 or ChartXmlWriter), the cape target
		// and the resource type (aewl or aevv), so all three stay consistent.
		bool flag = ChartWriter3.IsChartSupported(c, c.Type);
		context.cape(text2, (!flag) ? "/drawings/drawing" : "/charts/chartEx");
		RelationshipItem val = null;
		val = ((!flag) ? ((RelationshipItem)new ChartXmlWriter(chartContext)) : ((RelationshipItem)new ChartWriter3(chartContext)));
		context.capd("/charts/chart" + num + ".xml", val);
		val = new EntryListWriter(chartContext.resolver);
		string text3 = "/xl/charts/chart" + num + ".xml.rels";
		context.capd(text3, val);
		// The returned id is stored as the chart context's Name before WriteChartParts runs.
		chartContext.Name = CreateResource(flag ? context.caoq.aewl() : context.caoq.aevv(), text, null);
		charts.Add(chartContext);
		chartContext.WriteChartParts(num);
	}

	/// <summary>
	/// Adds an entry to resources and returns its rootPath; callers cache this in imageIds or use
	/// it as a chart's Name.
	/// </summary>
	internal string CreateResource(string c, string e, string g)
	{
		return resources.ahyb(c, e, g).rootPath;
	}
}
