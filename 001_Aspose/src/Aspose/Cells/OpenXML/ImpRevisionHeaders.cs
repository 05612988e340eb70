/*
 * Loads revision headers XML into a RevisionLogCollection. Read takes the root element's
 * attributes as collection-wide settings, then passes each header child to ReadHeader, which adds
 * one RevisionLog per header in document order and fills its RevisionHeader. Inside a header,
 * sheetIdMap and reviewedList become integer arrays through ReadSheetMap and ReadReviewedList.
 * Unknown elements are skipped at every level.
 */
using System.Collections.Generic;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Xml;
using Aspose.Cells.Revisions;

namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// Imports revision headers.
    /// </summary>
	internal class ImpRevisionHeaders
	{
		/// <summary>
		/// Collection supplied by the caller; logs are appended to it and its flags are overwritten
		/// as matching attributes are met.
		/// </summary>
		private RevisionLogCollection _Logs = null;

		/// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="logs">RevisionLogCollection.</param>
		internal ImpRevisionHeaders(RevisionLogCollection logs)
		{
			_Logs = logs;
		}

		/// <summary>
        /// Reads revision headers.
        /// </summary>
        /// <param name="rdr">XmlTextReader.</param>
		internal void Read(XmlTextReader rdr)
		{
            #region headers.attribute
            // Positions the reader on the root element so its attributes can be read.
            rdr.MoveToContent();

			if (rdr.HasAttributes)
			{
				while (rdr.MoveToNextAttribute())
				{
					switch (rdr.LocalName)
					{
						case "diskRevisions":
							{
								_Logs.m_DiskRevisions = rdr.GetBooleanValue(false);
								break;
							}
						case "exclusive":
							{
								_Logs.m_Exclusive = rdr.GetBooleanValue(false);
								break;
							}
						case "history":
							{
								_Logs.m_History = rdr.GetBooleanValue(false);
								break;
							}
						case "guid":
							{
								// Guid values are kept as 16-byte arrays rather than Guid objects.
								_Logs.m_Guid = rdr.GetGuidValue().ToByteArray();
								break;
							}
						case "lastGuid":
							{
								_Logs.m_LastGuid = rdr.GetGuidValue().ToByteArray();
								break;
							}
						case "keepChangeHistory":
							{
								_Logs.m_KeepChangeHistory = rdr.GetBooleanValue(false);
								break;
							}
						case "preserveHistory":
							{
								_Logs.m_PreserveHistory = rdr.GetIntValue(0);
								break;
							}
						case "protected":
							{
								_Logs.m_protected = rdr.GetBooleanValue(false);
								break;
							}
						case "revisionId":
							{
								_Logs.m_RevisionId = rdr.GetIntValue(0);
								break;
							}
						case "shared":
							{
								_Logs.m_Shared = rdr.GetBooleanValue(false);
								break;
							}
						case "trackRevisions":
							{
								_Logs.m_TrackRevisions = rdr.GetBooleanValue(false);
								break;
							}
						case "version":
							{
								_Logs.m_Version = rdr.GetIntValue(0);
								break;
							}
					}
				}
				// Returns to the element so the following Read steps into its children rather than
				// moving on from an attribute.
				rdr.MoveToElement();
			}
			#endregion

			rdr.Read();
			while (PalXmlUtil.MoveToNextElement(rdr))
			{
				if (rdr.LocalName == "header")
				{
					ReadHeader(rdr);
				}
				else
					rdr.Skip();
			}
		}

		/// <summary>
        /// Reads revision header node.
        /// </summary>
        /// <param name="rdr">XmlTextReader.</param>
		internal void ReadHeader(XmlTextReader rdr)
		{
			// The log is added before its attributes are read, so logs keep the order of the
			// header elements.
			RevisionLog log = new RevisionLog(_Logs);
			_Logs.Add(log);
			RevisionHeader header = log._Header;
            #region header attribute
            if (rdr.HasAttributes)
			{

				while (rdr.MoveToNextAttribute())
				{
					switch (rdr.LocalName)
					{
						case "dateTime":
							{
								// The timestamp text is parsed as UTC.
								header.m_DateTime = PalDateTimeUtil.ParseUTC(rdr.Value0);
								break;
							}
						case "guid":
							{
								header.m_Guid = rdr.GetGuidValue().ToByteArray();
								break;
							}
						case "id":
							{
								header.RId = rdr.GetStringValue();
								break;
							}
						case "maxRId":
							{
								header.m_MaxRevisionId = rdr.GetIntValue(1);
								break;
							}
						case "maxSheetId":
							{
								header.m_MaxTabId = rdr.GetIntValue(1);
								break;
							}
						// The clamp only sees a maxRId read earlier in attribute order: maxRId="3"
						// followed by minRId="5" makes the maximum 5, while a maxRId that comes
						// later replaces whatever this set.
						case "minRId":
							{
								header.m_MinRevisionId = rdr.GetIntValue(1);
								if (header.m_MaxRevisionId < header.m_MinRevisionId)
								{
									header.m_MaxRevisionId = header.m_MinRevisionId;
								}
								break;
							}
						case "userName":
							{
								header.m_UserName = rdr.GetStringValue();
								break;
							}
					}
				}
				rdr.MoveToElement();
			}
			#endregion

			rdr.Read();
			while (PalXmlUtil.MoveToNextElement(rdr))
			{
				if (rdr.LocalName == "sheetIdMap")
				{
					ReadSheetMap(rdr, header);
				}
				else if (rdr.LocalName == "reviewedList")
				{
					ReadReviewedList(rdr, header);
				}
				else
					rdr.Skip();
			}
		}

		/// <summary>
        /// Reads sheet map.
        /// </summary>
        /// <param name="rdr">XmlTextReader.</param>
        /// <param name="header">RevisionHeader.</param>
		internal void ReadSheetMap(XmlTextReader rdr, RevisionHeader header)
		{
            #region sheetIdMap.nodes
            // Each sheetId contributes its val in document order, with 0 passed as the default;
            // the result replaces m_TabIdMap, and a map with no sheetId children gives an empty
            // array.
            List<int> tabIds = new List<int>();
			rdr.Read();
			while (PalXmlUtil.MoveToNextElement(rdr))
			{

				if (rdr.LocalName == "sheetId")
				{
					tabIds.Add(rdr.GetAttributeIntValue("val",null,0));
				}
                // Skip runs for every child, matched or not, so the reader always moves past the
                // current element.
                rdr.Skip();
			}
			header.m_TabIdMap = tabIds.ToArray();
			#endregion
		}


		/// <summary>
        /// Reads reviewed list.
        /// </summary>
        /// <param name="rdr">XmlTextReader.</param>
        /// <param name="header">RevisionHeader.</param>
		internal void ReadReviewedList(XmlTextReader rdr, RevisionHeader header)
		{
            #region reviewedList.nodes
            // Same pattern as ReadSheetMap: each reviewed element contributes its rId as an
            // integer, in document order, to m_ReviewedList.
            List<int> reviewed = new List<int>();
			rdr.Read();
			while (PalXmlUtil.MoveToNextElement(rdr))
			{
				if (rdr.LocalName == "reviewed")
				{
					reviewed.Add(rdr.GetAttributeIntValue("rId",null,0));
				}
				rdr.Skip();
			}
			header.m_ReviewedList = reviewed.ToArray();
			#endregion
		}
	}
}
