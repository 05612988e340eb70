/*
 * Writes an Open Packaging Conventions relationships document. The two WriteRelations overloads
 * build the same Relationships root in the package relationships namespace. One takes an ArrayList
 * and writes in list order; the other writes a Hashtable's values in the order the Hashtable
 * enumerates them. Both pass each entry to WriteOneRelationship and flush the writer at the end.
 */
using System;

using System.Collections;
using Aspose.Cells.Xml;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.BZip2;
using Aspose.Cells.Threading;

using System.Xml;
using System.Xml.Schema;

using Aspose.Cells.GS;
using Aspose.Cells.NorneToystem;
using Aspose.Cells.HtmlConverter.Core;

using Aspose.Cells.Handlers;
using Aspose.Cells.Rendering;
using Aspose.Cells.AsposeIO;
using Aspose.Cells.AsposeIO.Excel;
using Aspose.Cells.Utility;
using Aspose.Cells.Solving;

namespace Aspose.Cells.OpenXML
{
	using System;
	using System.Collections;
	using Aspose.Cells.Xml;
	using Aspose.Cells.Internal.Porting;

	internal class ExpRelationships
	{
		/// <summary>
		/// Every item in the list must be a DataRelationship, since each one is cast.
		/// </summary>
		internal static void  WriteRelations(XmlTextWriter writer, System.Collections.ArrayList relList)
		{
			writer.WriteStartDocument(true);
			writer.WriteStartElement("Relationships");
			writer.WriteAttributeString(null, "xmlns", null, "http://schemas.openxmlformats.org/package/2006/relationships");
			
			for (int i = 0; i < relList.Count; i++)
			{
				DataRelationship rel = (DataRelationship) relList[i];
				WriteOneRelationship(writer, rel);
			}
			
			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Flush();
		}

		internal static void  WriteRelations(XmlTextWriter writer, Hashtable relList)
		{
			writer.WriteStartDocument(true);
			writer.WriteStartElement("Relationships");
			writer.WriteAttributeString(null, "xmlns", null, "http://schemas.openxmlformats.org/package/2006/relationships");
			
			// Hashtable enumeration does not follow insertion order, so relationship order in the
			// output depends on the table's internal layout.
			foreach (DataRelationship rel in relList.Values)
			{
				WriteOneRelationship(writer, rel);
			}
			
			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Flush();
		}
		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal static void  WriteOneRelationship(XmlTextWriter writer, DataRelationship rel)
		{
			writer.WriteStartElement("Relationship");
			writer.WriteAttributeString("Id", rel.Id);
			writer.WriteAttributeString("Type", rel.Type);
			writer.WriteAttributeString("Target", rel.Target);
			if (!String.IsNullOrEmpty(rel.TargetMode))
                writer.WriteAttributeString("TargetMode", rel.TargetMode);
			writer.WriteEndElement();
		}
	}
}
