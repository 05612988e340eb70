/*
 * Registers the workbook's rich data parts for OpenXML export. For each kind of rich data found in
 * the workbook's rich data setting, it adds a workbook relationship, a content-type override and
 * an entry writer for that part, all through the owning DataExpWhole. Init is the only method that
 * does work, and it reads the setting that the constructor captured. Local and web image pools are
 * turned into relationship ids with DataExpDrawing.InitBlipId. Each of those parts keeps its own
 * relationship list, which is written to its own .rels entry.
 */
using System.Collections.Generic;
using System.Collections;
using Aspose.Cells.Rels;
using Aspose.Cells.Drawing;
using Aspose.Cells.RichDatas;
using Aspose.Cells.Props;
using Aspose.Cells.Charts;
using Aspose.Cells.Ss;
using Aspose.Cells.SpecialFiles;

namespace Aspose.Cells.OpenXML
{
	internal class DataExpRichData
	{
		private DataExpWhole dataExp;
		private RichDataSetting m;
		internal DataExpRichData(DataExpWhole dataExp)
		{
			this.dataExp = dataExp;
			// Init reads the rich data setting only through this reference.
			m = dataExp.Workbook.Worksheets._RichData;
		}

		
		internal void Init(ExpStyles expStyles)
		{
			

			// The array part is skipped when the list is empty. Value types and structures below
			// are registered whenever they are non-null, even if they are empty.
			if (m._arrayDatas != null && m._arrayDatas.Count > 0)
			{
				dataExp.AddWorkbookRelList("http://schemas.microsoft.com/office/2017/06/relationships/rdArray", "richData/rdarray.xml");
				dataExp.AddOverride("/xl/richData/rdarray.xml", "application/vnd.ms-excel.rdarray+xml");
				dataExp.AddEntry("xl/richData/rdarray.xml", new ExpRdArrays(dataExp));
			}
			

			if (m._valueTypeDefinitions != null)
			{
				dataExp.AddWorkbookRelList("http://schemas.microsoft.com/office/2017/06/relationships/rdRichValueTypes", "richData/rdRichValueTypes.xml");
				dataExp.AddOverride("/xl/richData/rdRichValueTypes.xml", "application/vnd.ms-excel.rdrichvaluetypes+xml");
				dataExp.AddEntry("xl/richData/rdRichValueTypes.xml", new ExpRdRichValueTypes(dataExp));
			}
			

			if (m._Structures != null)
			{
				dataExp.AddWorkbookRelList("http://schemas.microsoft.com/office/2017/06/relationships/rdRichValueStructure", "richData/rdrichvaluestructure.xml");
				dataExp.AddOverride("/xl/richData/rdrichvaluestructure.xml", "application/vnd.ms-excel.rdrichvaluestructure+xml");
				// Passing false selects the rich value structure part. The same writer with true
				// produces the supporting property bag structure further down.
				dataExp.AddEntry("xl/richData/rdrichvaluestructure.xml", new ExpRdRichvaluestructure(dataExp, false));
			}
			
			
			//rich value image
			if (m._LocalImagePool != null && m._LocalImagePool.Count > 0)
			{
				dataExp.AddWorkbookRelList("http://schemas.microsoft.com/office/2022/10/relationships/richValueRel", "richData/richValueRel.xml");
				dataExp.AddOverride("/xl/richData/richValueRel.xml", "application/vnd.ms-excel.richvaluerel+xml");

				// list gets one relationship id per pool entry, in pool order, so entry i of
				// richValueRel.xml lines up with pool position i.
				List<string> list = new List<string>();
				RelHashMap relList = new RelHashMap();
				Hashtable blipIdRelMap = new Hashtable();

				for (int i = 0; i < m._LocalImagePool.Count; i++)
				{
					// The value used as the map key and passed to InitBlipId is the pool value
					// plus one; for example, pool value 0 becomes 1.
					int imageIndex =m._LocalImagePool[i] + 1;

					// A repeated image reuses the id already in blipIdRelMap. It still adds its
					// own entry to list, so positions keep matching the pool.
					object obj = blipIdRelMap[imageIndex];
					if (obj != null)
					{
						list.Add((string)obj);
						continue;
					}
					string rId = DataExpDrawing.InitBlipId(imageIndex, dataExp.RelHelper.Image, dataExp, blipIdRelMap, relList);
					list.Add(rId);
				}
				dataExp.AddEntry("xl/richData/richValueRel.xml", new ExpRichValueRels(list));

				// The relationships gathered while resolving images become this part's own .rels
				// file, not workbook relationships.
				RelEntryWriter rel = new RelEntryWriter(relList);
				dataExp.AddEntry("/xl/richData/_rels/richValueRel.xml.rels", rel);
				
			}

		
			//rich value web image
			if (m._WebImagePool != null && m._WebImagePool.Count > 0)
			{
				dataExp.AddWorkbookRelList("http://schemas.microsoft.com/office/2020/07/relationships/rdRichValueWebImage", "richData/rdRichValueWebImage.xml");
				dataExp.AddOverride("/xl/richData/rdRichValueWebImage.xml", "application/vnd.ms-excel.rdrichvaluewebimage+xml");
				
				RelHashMap relList = new RelHashMap();
				Hashtable blipIdRelMap = new Hashtable();
				List<string[]> array = new List<string[]>();
				foreach (RichWebImage image in m._WebImagePool)
				{
					// Each web image gets three slots: 0 is the address hyperlink id, 1 is the
					// image relationship id and 2 is the more-images hyperlink id. A slot stays
					// null when its source is absent.
					string[] list = new string[3];
					array.Add(list);
					if (image.address != null)
					{
						list[0] = relList.Add("http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink", image.address, "External").Id;
					}
					// A value of -1 means the web image references no stored image. Otherwise the
					// image is resolved with the same plus-one key and reuse rule as the local
					// pool.
					if (image._RefImageIndex != -1)
					{
						int imageIndex = image._RefImageIndex + 1;
						object obj = blipIdRelMap[imageIndex];
						if (obj != null)
						{
							list[1] = (string)obj;
						}
						else
						{
							list[1] = DataExpDrawing.InitBlipId(imageIndex, dataExp.RelHelper.Image, dataExp, blipIdRelMap, relList);
						}
					}
					if (image.moreImagesAddress!=null)
					{
						list[2] = relList.Add("http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink", image.moreImagesAddress, "External").Id;
					}
				}
				dataExp.AddEntry("xl/richData/rdRichValueWebImage.xml", new ExpRdRichValueWebImage(array));

				RelEntryWriter rel = new RelEntryWriter(relList);
				dataExp.AddEntry("/xl/richData/_rels/rdRichValueWebImage.xml.rels", rel);
			}
			// The rich value part is registered on every call, whatever the other checks found.
			dataExp.AddWorkbookRelList("http://schemas.microsoft.com/office/2017/06/relationships/rdRichValue", "richData/rdrichvalue.xml");
			dataExp.AddOverride("/xl/richData/rdrichvalue.xml", "application/vnd.ms-excel.rdrichvalue+xml");
			dataExp.AddEntry("xl/richData/rdrichvalue.xml", new ExpRdRichvalues(dataExp));

			if (m._SpbStructures!=null)
			{
				dataExp.AddWorkbookRelList("http://schemas.microsoft.com/office/2017/06/relationships/rdSupportingPropertyBagStructure", "richData/rdsupportingpropertybagstructure.xml");
				dataExp.AddOverride("/xl/richData/rdsupportingpropertybagstructure.xml", "application/vnd.ms-excel.rdsupportingpropertybagstructure+xml");
				dataExp.AddEntry("xl/richData/rdsupportingpropertybagstructure.xml", new ExpRdRichvaluestructure(dataExp, true));
			}

			if (m._SpbValues!=null)
			{
				dataExp.AddWorkbookRelList("http://schemas.microsoft.com/office/2017/06/relationships/rdSupportingPropertyBag", "richData/rdsupportingpropertybag.xml");
				dataExp.AddOverride("/xl/richData/rdsupportingpropertybag.xml", "application/vnd.ms-excel.rdsupportingpropertybag+xml");
				dataExp.AddEntry("xl/richData/rdsupportingpropertybag.xml", new ExpRdSpb(dataExp));
			}

			// The rich styles part is written only when at least one style exists. It is the only
			// part that is given expStyles.
			if (m._RichStyleSheet!=null && m._RichStyleSheet._richStyles.Count>0)
			{
				dataExp.AddWorkbookRelList("http://schemas.microsoft.com/office/2017/06/relationships/richStyles", "richData/richStyles.xml");
				dataExp.AddOverride("/xl/richData/richStyles.xml", "application/vnd.ms-excel.richstyles+xml");
				dataExp.AddEntry("xl/richData/richStyles.xml", new ExpRichStyleSheet(dataExp, expStyles));
			}
		}
	}
}
