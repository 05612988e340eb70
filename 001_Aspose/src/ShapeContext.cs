/*
 * Collects, for one exported shape, its placement code, image and link resource ids and hyperlink
 * target. The constructor does all of this work. It records the DrawingExporter and its relations
 * context and picks a placement from the host and anchor settings. It then fills the image fields
 * by drawing type, registering extra parts and resources for web extensions and custom XML, and
 * resolves the hyperlink. GetShapeNames later picks a name pair from the stored shape.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

internal sealed class ShapeContext
{
	[FieldFlag]
	internal Shape Shape;

	internal string caption;

	internal bool isLinked;

	internal DrawingEntry2 drawingEntry;

	internal ShapeKind2 placement;

	internal string imagePath;

	internal string externalLink;

	internal string imageSource;

	internal string resourceId;

	internal string hyperlinkTarget;

	[FieldFlag]
	internal Chart Chart;

	[FieldFlag]
	internal SheetSaveWriter worksheetRef;

	[FieldFlag]
	internal ExportContext7 relations;

	[FieldFlag]
	internal DrawingExporter context;

	internal bool isGrouped;

	internal ShapeContext[] children;

	internal ShapeContext(DrawingExporter c, Shape e, bool g)
	{
		context = c;
		relations = c.context;
		Shape = e;
		int num;
		// Shapes in a chart get placement 4 when cejl() is Move and 2 otherwise. Worksheet shapes
		// start at 0 and may change below, and chart sheets use 1. Any other sheet type keeps the
		// field's default.
		if (c.chart != null)
		{
			Chart = c.chart;
			if (e.cejl() == PlacementType.Move)
			{
				placement = (ShapeKind2)4;
			}
			else
			{
				placement = (ShapeKind2)2;
			}
		}
		else
		{
			worksheetRef = c.sheetRef;
			switch (c.sheetRef.Sheet.Type)
			{
			case SheetType.Worksheet:
				placement = (ShapeKind2)0;
				// The two byay tests come before the anchor test, so a matching byay decides the
				// placement even for a one-cell Move anchor.
				if (e.cegq != null && e.cegq.byay == StringTable.xjd(-301098859))
				{
					placement = (ShapeKind2)3;
				}
				else if (e.cegq != null && e.cegq.byay == StringTable.xjd(-301098759))
				{
					placement = (ShapeKind2)1;
				}
				else if (e.cehf && e.cejl() == PlacementType.Move && e.AnchorType == ShapeAnchorType.OneCellAnchor)
				{
					placement = (ShapeKind2)3;
				}
				break;
			case SheetType.Chart:
				placement = (ShapeKind2)1;
				break;
			}
		}
		switch (e.MsoDrawingType)
		{
		case MsoDrawingType.Picture:
		{
			Picture picture = (Picture)(object)e;
			if (picture.cedx())
			{
				imageSource = (string)c.imageIds[picture.cedu()];
			}
			int num2 = picture.cedq();
			if (num2 >= 1 && e.cehp == null && c.imageIds != null)
			{
				imagePath = (string)c.imageIds[num2];
			}
			break;
		}
		case MsoDrawingType.Chart:
		{
			// Every chart context is scanned with no early exit, so when several match the shape,
			// the last one's name wins.
			for (num = 0; num < c.charts.Count; num++)
			{
				ChartExportContext chartContext = (ChartExportContext)c.charts[num];
				if ((object)chartContext.Chart.ChartObject == (object)e)
				{
					imagePath = chartContext.Name;
				}
			}
			break;
		}
		case MsoDrawingType.WebExtension:
		{
			WebExtensionShape webExtensionShape = (WebExtensionShape)e;
			// When caoy maps cexp to a file, the new resource id is stored back on the shape in
			// cexo.
			if (relations.caoy != null)
			{
				string text = (string)relations.caoy[webExtensionShape.cexp];
				if (text != null)
				{
					string text2 = StringTable.xjd(-301098772) + System.IO.Path.GetFileName(text);
					webExtensionShape.cexo = context.CreateResource(StringTable.xjd(-301098796), text2, null);
				}
			}
			int num3 = webExtensionShape.cexq();
			if (num3 >= 1 && c.imageIds != null)
			{
				imagePath = (string)c.imageIds[num3];
			}
			break;
		}
		case MsoDrawingType.CustomXml:
		{
			CustomXmlShape customXmlShape = (CustomXmlShape)e;
			if (context.exportCustomXml)
			{
				int num3 = customXmlShape.cdka();
				if (num3 >= 1 && c.imageIds != null)
				{
					imagePath = (string)c.imageIds[num3];
				}
			}
			if (customXmlShape.cdjt != null)
			{
				RelationshipItem source = new PackageWriter3(customXmlShape.cdjt);
				// caop is a counter kept on the shared relations context. Bumping it first gives
				// each custom XML part a distinct number in its name.
				relations.caop++;
				string text3 = StringTable.xjd(-301099006) + NumberFormatter.FormatInt(relations.caop) + StringTable.xjd(-301373174);
				string pathName2;
				string pathName;
				if (context.exportCustomXml)
				{
					pathName2 = StringTable.xjd(-301352266) + text3;
					pathName = StringTable.xjd(-301383600) + text3;
				}
				else
				{
					pathName2 = text3;
					pathName = StringTable.xjd(-301103838) + text3;
				}
				relations.capd(pathName, source);
				externalLink = context.CreateResource(customXmlShape.cdju, pathName2, null);
				relations.capd(false, StringTable.xjd(-301357307) + pathName, StringTable.xjd(-301377693));
			}
			break;
		}
		case MsoDrawingType.Model3D:
		{
			Model3DShape model3DShape = (Model3DShape)e;
			if (model3DShape.alhh())
			{
				imageSource = (string)c.imageIds[model3DShape.alhi()];
			}
			int num2 = model3DShape.alhe();
			if (num2 >= 1 && e.cehp == null && c.imageIds != null)
			{
				imagePath = (string)c.imageIds[num2];
			}
			break;
		}
		}
		hyperlinkTarget = ResolveHyperlink(e.Hyperlink);
		// A true g forces a DrawingEntry2 and marks the shape linked. Otherwise isLinked copies
		// cegq.bybc, and it stays false when there is no cegq.
		if (g)
		{
			drawingEntry = new DrawingEntry2(e, true);
			isLinked = true;
		}
		else if (e.cegq != null)
		{
			isLinked = e.cegq.bybc;
		}
	}

	internal string[] GetShapeNames()
	{
		string[] array = new string[2];
		// The tests run in order, so a SmartArt shape takes the first pair whatever its drawing
		// type.
		if (Shape.IsSmartArt)
		{
			array[0] = StringTable.xjd(-301098884);
			array[1] = StringTable.xjd(-301098930);
		}
		else if (Shape.MsoDrawingType == MsoDrawingType.Picture || Shape.MsoDrawingType == MsoDrawingType.OleObject || Shape.MsoDrawingType == MsoDrawingType.CustomXml)
		{
			array[0] = StringTable.xjd(-301098503);
			array[1] = StringTable.xjd(-301098550);
		}
		else if (ArcMath.apfe(Shape))
		{
			array[0] = StringTable.xjd(-301098750);
			array[1] = StringTable.xjd(-301098671);
		}
		else
		{
			array[0] = StringTable.xjd(-301097329);
			array[1] = StringTable.xjd(-301097254);
		}
		return array;
	}

	private string ResolveHyperlink(Aspose.Cells.Hyperlink c)
	{
		if (c == null)
		{
			return null;
		}
		string text = null;
		// Kinds 0 and 1 are encoded as file URIs. Any other kind is stored as a prefix plus the
		// raw address.
		int num4 = c.cfpw(relations.camw.Worksheets);
		switch (num4)
		{
		case 0:
		case 1:
		{
			string text2 = c.Address;
			string text3 = null;
			int num = text2.IndexOf('#');
			// A fragment that starts with a quote is split off only when a '!' appears anywhere in
			// the address, and it is put back unencoded. For doc.xlsx#'Sheet 1'!A1, only doc.xlsx
			// is encoded.
			if (num != -1 && num + 1 < text2.Length && text2[num + 1] == '\'' && text2.LastIndexOf('!') != -1)
			{
				text3 = text2.Substring(num);
				text2 = text2.Substring(0, num);
			}
			text2 = FormulaParser5.EncodeToFileUri(text2);
			if (text3 != null)
			{
				text2 += text3;
			}
			int num2 = text2.IndexOf(':');
			// For kind 1, a colon at position 0 or 1, or no colon plus the string-table prefix,
			// gets another prefix put in front.
			if (num4 == 1 && num2 <= 1 && (num2 != -1 || text2.StartsWith(StringTable.xjd(-301254002))))
			{
				text2 = StringTable.xjd(-301439085) + text2;
			}
			// Addresses of 2104 characters or more lose everything from the first '?' on, while
			// shorter ones keep their query.
			if (text2.Length >= 2104)
			{
				int num3 = text2.IndexOf('?');
				if (num3 != -1)
				{
					text2 = text2.Substring(0, num3);
				}
			}
			text = context.CreateResource(relations.caoq.aevu(), text2, StringTable.xjd(-301383537));
			break;
		}
		default:
			text = context.CreateResource(relations.caoq.aevu(), StringTable.xjd(-301351107) + c.Address, null);
			break;
		}
		return text;
	}
}
