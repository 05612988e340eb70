/*
 * Serializes the slicers of one part into a slicers XML document through an XmlTextWriter. Write
 * opens the root element and declares its namespaces. It then emits one slicer element for each
 * slicer whose Uri matches the uri given to the constructor, and finally closes and flushes the
 * document. Most optional attributes are written only when a slicer's value differs from a fixed
 * value, such as a column count of 1.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Slicers;
using System.Text;
using System.Data;

using Aspose.Cells.Xml;
namespace Aspose.Cells.OpenXML
{
	internal class ExpSlicer : EntryWriter
	{
		private SlicerCollection slicers;
		/// <summary>
		/// Part identifier. Only slicers whose Uri equals it are written, so slicers of other parts
		/// that share the collection are skipped.
		/// </summary>
		private string uri;
		
	internal ExpSlicer(SlicerCollection pivotSlicers, 
			string uri)
		{
			this.slicers = pivotSlicers;
			this.uri = uri;
		}
		
		internal override void Write(XmlTextWriter writer)
		{
			writer.WriteStartDocument( true );

			writer.WriteStartElement( "slicers" );

			// The namespace attributes must be written before any child element, while the root
			// start tag is still open.
			WriteSlicerAttributes(writer);

			WriteSlicers(writer);

			writer.WriteEndElement();

			writer.WriteEndDocument();

			writer.Flush();
		}
		
		
		private void WriteSlicers(XmlTextWriter writer)
		{
			if (slicers != null && slicers.Count > 0)
			{
				Slicer slicer = null;
				for (int i = 0; i < slicers.Count; i++)
				{
					slicer = slicers[i];
					if (slicer.Uri != this.uri)
					{
						continue;
					}
					writer.WriteStartElement("slicer");
					// Name, cache and caption are always written, because GetString turns a null
					// or empty value into an empty attribute.
					writer.WriteAttributeString("name", this.GetString(slicer.name));
					writer.WriteAttributeString("cache", this.GetString(slicer.slicerCache.name));
					writer.WriteAttributeString("caption", this.GetString(slicer.Caption));
					// startItem only appears for positive values; zero or a negative value is left
					// out.
					if (slicer.StartItem > 0)
					{
						writer.WriteAttributeString("startItem", OpenXMLUtil.CvtToString(slicer.StartItem));
					}

					if (1 != slicer.NumberOfColumns)
					{
						writer.WriteAttributeString("columnCount", OpenXMLUtil.CvtToString(slicer.NumberOfColumns));
					}

					if (0 != slicer.RowHeightEMUs)
					{
						writer.WriteAttributeString("rowHeight", OpenXMLUtil.CvtToString(slicer.RowHeightEMUs));
					}
					if ("SlicerStyleLight1" != slicer.StyleName)
					{
						writer.WriteAttributeString("style", slicer.StyleName);
					}
					if (!slicer.CaptionVisible)
					{
						writer.WriteAttributeString("showCaption", "0");
					}
					if (slicer.LockedPosition)
					{
						writer.WriteAttributeString("lockedPosition", "1");
					}
					if (slicer.level != 0)
					{
						writer.WriteAttributeString("level", OpenXMLUtil.CvtToString(slicer.level));
					}

					if (slicer.keepExtLst != null)
					{
						writer.WriteString(slicer.keepExtLst);
					}

					writer.WriteEndElement();
				}
			}
		}

		private bool NullString(string s)
		{
			return string.IsNullOrEmpty(s);
		}


		private string GetString(string s)
		{
			if (NullString(s))
			{
				return "";
			}
			return s;
		}


		private void WriteSlicerAttributes(XmlTextWriter writer)
		{
			writer.WriteAttributeString("xmlns", Ecma376SchemasConst.Main200909);
			writer.WriteAttributeString("xmlns:mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
			writer.WriteAttributeString("mc:Ignorable", "x");
			writer.WriteAttributeString("xmlns:x", Ecma376SchemasConst.Main2006);
		}
	}
}
