/*
 * Reads a slicers part and attaches one slicer object to the owning worksheet for each slicer
 * element. The root must be a slicers element, or the import fails with an invalid-data exception.
 * Each slicer gets this part's Uri and its attribute values, and its cache is looked up by name in
 * the worksheet collection's SlicerCaches, so those caches need to be loaded before this part.
 * Only extension lists are kept from child content, as raw XML; other children are skipped.
 */
using System;
using Aspose.Cells.Xml; using Aspose.Cells.Assistance;

namespace Aspose.Cells.OpenXML
{
	/// <summary>
	/// Reads a single slicer from the slicerX.xml portion.
	/// </summary>
	internal class ImpSlicer
	{
		private DataImpWorksheet _impWorksheetData;
		private string _target;
        /// <summary>
        /// Part URI copied onto every slicer read from this part.
        /// </summary>
        private string Uri;

        /// <summary>
		/// The execution context for importing the workbook.
		/// </summary>
			internal DataImpWhole _impData = null;
		/// <summary>
		/// New instance of ImpSlicer.
		/// </summary>
		/// <param name="impData">The execution context of importing workbook</param>
		internal ImpSlicer(DataImpWhole impData, DataImpWorksheet impWorksheetData, string target, string uri)
		{
			_impData=impData;
			_impWorksheetData = impWorksheetData;
			_target = target;
            Uri = uri;
		}

		internal void Read(XmlTextReader rdr)
		{
			// Throws unless the reader is on a slicers element, so the checks below run on the
			// correct root.
			DoPrepare(rdr);

            // A slicers element with no children adds no slicers.
            if (rdr.IsEmptyElement) return;

            if (rdr.LocalName == "slicers" && rdr.NodeType == XmlNodeType.Element)
            {
                //Reads optional attributes in this element
                ReadSlicerDefinitionAttributes(rdr);
            }
           
            rdr.Read();
            
            while (rdr.MoveToNextElement())
			{
                rdr.MoveToContent();

                if (rdr.LocalName == "slicer")
				{
					ReadSlicer(rdr);
					continue;
				}
			}
		}

        private void ReadSlicer(XmlTextReader rdr)
        {
            // The slicer is added to the worksheet's list before its attributes are read, so it is
            // already in the list while they are set.
            Aspose.Cells.Slicers.Slicer slicer = new Aspose.Cells.Slicers.Slicer(_impWorksheetData.Worksheet.InitSlicers(), null);
            slicer.Uri = this.Uri;
            _impWorksheetData.Worksheet.m_Slicers.Add(slicer);

            //Reads slicer attributes from this element
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "name":
                            slicer.name = rdr.GetStringValue();
                            break;
                        case "cache":
                            // Resolves the cache by name from caches already loaded into the
                            // worksheet collection.
                            slicer.slicerCache = _impWorksheetData.Worksheet.Sheets.SlicerCaches[rdr.GetStringValue()];
                            break;
                        case "caption":
                            slicer.Caption = rdr.GetStringValue();
                            break;
                        case "startItem":
                            slicer.StartItem = rdr.GetIntValue(1);
                            break;
                        case "columnCount":
                            slicer.columnCount = rdr.GetIntValue(1);
                            break;
                        case "showCaption":
                            slicer.CaptionVisible = rdr.GetBooleanValue(true);
                            break;
                        case "lockedPosition":
                            slicer.lockedPosition = rdr.GetBooleanValue(true);
                            break;
                        case "style":
                            slicer.StyleName = rdr.GetStringValue();
                            break;
                        case "rowHeight":
                            slicer.rowHeight = rdr.GetIntValue(1);
                            break;
                        case "level":
                            slicer.level = rdr.GetIntValue(1);
                            break;
                        default:
                            break;
                    }
                }

                //Moves the XML reader back to the element node.
                rdr.MoveToElement();
            }

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                rdr.MoveToContent();

                if (rdr.LocalName == "extLst")
                {
                    if (!rdr.IsEmptyElement)
                    {
                        // The whole extension list is kept as a string of outer XML instead of
                        // being parsed.
                        slicer.keepExtLst = rdr.ReadOuterXml();
                    }
                    else
                        rdr.Skip();
                }
                else
                    rdr.Skip();
            }
        }

        /// <summary>
        /// Only moves the reader back to the slicers element; none of that element's attributes are
        /// stored.
        /// </summary>
        private void ReadSlicerDefinitionAttributes(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            //Moves the XML reader back to the element node.
            rdr.MoveToElement();
        }

		private void DoPrepare(XmlTextReader tr)
		{
			tr.MoveToContent();
			if(tr.NodeType != XmlNodeType.Element ||
				tr.LocalName != "slicers")
			{
                throw new CellsException(ExceptionType.InvalidData,"slicers root element eror");
			}
		}
	}
}
