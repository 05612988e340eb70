/*
 * Parses a labelList XML part into the worksheet collection's SensitivityLabels, creating one
 * SensitivityLabel per label element and skipping every other child element.
 */
using Aspose.Cells.Metas;
using Aspose.Cells.Xml;

namespace Aspose.Cells.OpenXML
{
	class SensitivityLabelReader
	{
		private WorksheetCollection sheets;
		private void DoPrepare(XmlTextReader tr)
		{
			tr.MoveToContent();
			if (tr.NodeType != XmlNodeType.Element
				|| tr.LocalName != "labelList")
			{
				// The first content node must be an element named labelList; otherwise reading
				// stops with an InvalidData exception.
				throw new CellsException(ExceptionType.InvalidData, "labelList root element eror");
			}
		}
		internal SensitivityLabelReader(WorksheetCollection sheets)
		{
			this.sheets = sheets;
		}
		internal void Read(XmlTextReader rdr)
		{
			DoPrepare(rdr);
			if (rdr.IsEmptyElement)
			{
				rdr.Skip();
			}
			else
			{
				rdr.Read();
				while (PalXmlUtil.MoveToNextElement(rdr))
				{
					if (rdr.LocalName == "label")
					{
						ReadLabel(rdr);
					}
					else
					{
						rdr.Skip();
					}
				}
			}
		}

		private void ReadLabel(XmlTextReader reader)
		{
			SensitivityLabel cl = new SensitivityLabel();
			// The label is added before its attributes are parsed, so a label without attributes
			// is still kept with default values.
			sheets.SensitivityLabels.Add(cl);
			if (reader.HasAttributes)
			{
				while (reader.MoveToNextAttribute())
				{
					switch (reader.Name)
					{
						case "id":
							cl.Id = reader.GetStringValue();
							break;
						case "enabled":
							cl.IsEnabled = reader.GetBooleanValue(false);
							break;
						case "method":
							// Any method value other than "Standard", including an unexpected one,
							// becomes Privileged.
							cl._MethodType = reader.GetStringValue() == "Standard" ? SensitivityLabelAssignmentType.Standard : SensitivityLabelAssignmentType.Privileged;
							break;
						case "siteId":
							cl.SiteId = reader.GetStringValue();
							break;
						case "contentBits":
							// The integer is cast directly to the mark type, with 0 given to
							// GetIntValue as the fallback.
							cl.ContentMarkType = (SensitivityLabelMarkType)reader.GetIntValue(0);
							break;
						case "removed":
							cl._Removed = reader.GetBooleanValue(false);
							break;
					}
				}
			}
			// Skip moves past the whole label element, so any child content is ignored.
			reader.Skip();
		}
	}
}
