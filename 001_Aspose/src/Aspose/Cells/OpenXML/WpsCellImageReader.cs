/*
 * Reads a cellImages part. For each cellImage, it collects the name, description, embed
 * relationship id, offset and extent. It then looks up the id in the relationship map, registers
 * an image rich value through MetaSettings and stores it in WpsCellImageMap under the name. A
 * cellImage whose embed id has no relationship is dropped.
 */
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Metas;
using Aspose.Cells.RichDatas;
using Aspose.Cells.Xml;
using System.Collections;

namespace Aspose.Cells.OpenXML
{
	class WpsCellImageReader
	{
		private DataImpWhole _impData;

		internal WpsCellImageReader(DataImpWhole impWhole)
		{
			_impData = impWhole;
		}

		internal void Read(XmlTextReader rdr, Hashtable map)
		{
			rdr.MoveToContent();
			rdr.Read();
			while (PalXmlUtil.MoveToNextElement(rdr))
			{
				if (rdr.LocalName == "cellImage")
				{
					// Slots are 0 name, 1 descr, 2 embed id, 3 and 4 offset x and y, 5 and 6
					// extent cx and cy; any slot stays null when its attribute is absent.
					string[] strs = new string[7];
					ReadCellImage(rdr, strs);
					MetaSettings ms = _impData.Workbook.Worksheets.MetaSettings;
					string rid = strs[2];
					DataRelationship rel = (DataRelationship)map[rid];
					if (rel != null)
					{
						CellRichValue cv = ms.AddImage(rel.RefImageIndex, strs[0], strs[1], _impData.Workbook.Worksheets);
						// The map is keyed by name, so a later image with the same name replaces
						// an earlier one.
						_impData.WpsCellImageMap[strs[0]] = cv;
						var local = cv as LocalImageCellValue;
						if (local != null)
						{
							// Each value is parsed as a double, then truncated toward zero, for
							// example "12.7" becomes 12; only LocalImageCellValue results get a
							// position and size.
							if (strs[3] != null) local._x = (int)PalFormatter.ParseDouble(strs[3]);
							if (strs[4] != null) local._y = (int)PalFormatter.ParseDouble(strs[4]);
							if (strs[5] != null) local._w = (int)PalFormatter.ParseDouble(strs[5]);
							if (strs[6] != null) local._h = (int)PalFormatter.ParseDouble(strs[6]);
						}
					}
					// Continue bypasses the Skip below, which only handles elements other than
					// cellImage.
					continue;
				}
				rdr.Skip();
			}
		}

		private void ReadCellImage(XmlTextReader rdr, string[] strs)
		{
			// An empty element is skipped and leaves every slot unchanged.
			if (rdr.IsEmptyElement)
			{
				rdr.Skip();
			}
			else
			{
				rdr.Read();

				while (PalXmlUtil.MoveToNextElement(rdr))
				{
					switch (rdr.LocalName)
					{
						// Container elements are searched recursively, so cNvPr, blip, off and ext
						// are found nested at any depth, and a later match overwrites an earlier
						// slot.
						case "pic":
						case "nvPicPr":
						case "blipFill":
						case "spPr":
						case "xfrm":
							ReadCellImage(rdr, strs);
							break;
						case "cNvPr":
							strs[0] = rdr.GetAttribute("name");
							strs[1] = rdr.GetAttribute("descr");
							rdr.Skip();
							break;
						case "blip":
							strs[2] = rdr.GetAttribute("embed");
							rdr.Skip();
							break;
						case "off":
							strs[3] = rdr.GetAttribute("x");
							strs[4] = rdr.GetAttribute("y");
							rdr.Skip();
							break;
						case "ext":
							strs[5] = rdr.GetAttribute("cx");
							strs[6] = rdr.GetAttribute("cy");
							rdr.Skip();
							break;
						default:
							rdr.Skip();
							break;
					}
				}
			}
		}
	}
}
