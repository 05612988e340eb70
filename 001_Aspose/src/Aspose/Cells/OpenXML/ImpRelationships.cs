using System;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Xml;
using Aspose.Cells.Charts;
using System.IO;
using Aspose.Cells.Zip;

namespace Aspose.Cells.OpenXML
{
		/// <summary>
		/// Reads OOXML relationship parts into lists or maps of DataRelationship and looks entries
		/// up by type or id.
		/// </summary>
		internal class ImpRelationships
		{
			internal static IComparer relInfoComparer = new DataRelationshipICompare();
    
			/// <summary>
			/// Returns associate relationship entry name for specified entry name.
			/// Associate relationship entry name is based on OOXML recommendation:
			/// _rels folder is created in the same folder as the xml file's folder, in which the xml file is located.
			/// And the relationship file is named like [xml_name].rels.
			/// </summary>
			internal static String GetRelName(String impEntryName)
			{
				String fileName = Aspose.Cells.Internal.Porting.PalPathUtil.GetFileName(impEntryName);

				// Cuts the file name off the end and keeps the directory with its trailing slash;
				// for example, xl/worksheets/sheet1.xml gives xl/worksheets/_rels/sheet1.xml.rels.
				String dirName = impEntryName.Substring(0, impEntryName.Length - fileName.Length);

				String entryReleName = dirName + "_rels/" + fileName + ".rels";

				return entryReleName;
			}

			/// <summary>
			/// Adds read relationship information to specified list
			/// </summary>
			/// <param name="impData">The Whole Import Data.</param>
			/// <param name="relPath">The Relationship File Path.</param>
			internal static ArrayList ReadToList(XmlTextReader rdr, DataImpWhole impData, String relPath)
			{
				ImpRelationships.DoPrepare(rdr);
				// The part is marked processed before its content is read, so an empty or partly
				// read part still counts as handled.
				if (impData != null)
					impData.ProcessedEntries[relPath] = "";
				if (rdr.IsEmptyElement)
				{
					return null; //not skip, end at next position directly
				}
				else
				{
					// Unlike Read, the list keeps every Relationship in document order, including
					// ones without an Id or with a repeated Id.
					ArrayList arrayList = new ArrayList();
					rdr.Read();
					while (PalXmlUtil.MoveToNextElement(rdr))
					{
						if (rdr.LocalName == "Relationship")
						{
							DataRelationship newItem = ReadOneRelationship(rdr);
							arrayList.Add(newItem);
						}
						else
						{
							rdr.Skip();
						}

					}
					return arrayList;
				}
			}

			/// <summary>
			/// Adds read relationship information to specified hashtable
			/// </summary>
			/// <param name="impData">The Whole Import Data.</param>
			/// <param name="relPath">The Relationship File Path.</param>
			internal static Hashtable Read(XmlTextReader rdr, DataImpWhole impData, String relPath)
			{
				ImpRelationships.DoPrepare(rdr);
				if (impData != null)
				    impData.ProcessedEntries[relPath] = "";
				if (rdr.IsEmptyElement)
				{
					return null; //not skip, end at next position directly
				}
				else
				{
					Hashtable hashtable = new Hashtable();
					rdr.Read();
					while (PalXmlUtil.MoveToNextElement(rdr))
					{
						if (rdr.LocalName == "Relationship")
						{
							DataRelationship newItem = ReadOneRelationship(rdr);
							// Entries without an Id are dropped, and a repeated Id replaces the
							// earlier entry.
							if (newItem.Id != null)
							{
								hashtable[newItem.Id] = newItem;
							}
						}
						else
						{
							rdr.Skip();
						}

					}
					return hashtable;
				}
			}

			/// <summary>
			/// Adds read relationship information to specified hashtable
			/// </summary>
			internal static Hashtable Read(XmlTextReader rdr, DataImpWhole impData, Workbook workbook, ZipFile zipFile, String baseDirectory, String relPath)
			{
				Hashtable relMap = Read(rdr, impData, relPath);
				if (relMap == null)
					return relMap;

				// Only image-like relationships are resolved here; other types are returned as
				// read. Null is returned when the part is empty.
				foreach(String key in relMap.Keys)
				{
					DataRelationship relInfo = (DataRelationship)relMap[key];
					switch (relInfo.Type)
					{
						case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image":
						case "http://purl.oclc.org/ooxml/officeDocument/relationships/image":
						case "http://schemas.microsoft.com/office/2017/06/relationships/model3d":
						case "http://schemas.microsoft.com/office/2007/relationships/hdphoto":
							// A failure while loading one image is ignored so that the remaining
							// relationships are still resolved. That relationship then gets no
							// RefImageIndex or Bse from this loop.
							try
							{
								int imagePoolIndex = -1;
								byte[] imageData = null;

								string imageFileName = relInfo.Target;

								// A Target of "NULL" loads nothing: the index stays -1 and no Bse
								// is set.
								if (relInfo.Target != "NULL")
								{
									// Compute Source File Real Name
									imageFileName = OpenXMLUtil.GetXlEntryName(baseDirectory, relInfo.Target, false)[0];

									// Key is entry name within full package.
									object currentDataStoreFile = null;
									// ImagePoolMap is keyed by the resolved package entry name, so
									// parts pointing at the same image share one pool slot and the
									// entry is read once. Without impData, every call reads the
									// image again and adds a new slot.
									if (impData != null)
									{
										currentDataStoreFile = impData.ImagePoolMap[imageFileName];
									}

									if (currentDataStoreFile == null)
									{
										// Import the File And Add Mapping
										imageData = ZipHelper.ReadEntryToArray(zipFile, imageFileName, false);

										// Add to Image Pool.
										imagePoolIndex = workbook.Worksheets.DggContainer.ImagePool.Add(imageData, imageFileName);

										if (impData != null)
										{
											impData.ImagePoolMap.Add(imageFileName, imagePoolIndex);
											impData.ProcessedEntries[imageFileName] = "";
										}
									}
									else
									{
										// Use Existing one.
										imagePoolIndex = (int)currentDataStoreFile;
									}
								}


								relInfo.RefImageIndex=imagePoolIndex;
								if (imagePoolIndex != -1)
								{
									relInfo.Bse = workbook.Worksheets.DggContainer.ImagePool[imagePoolIndex];
								}
							}
							catch
							{
							}
							break;
					}
				}

				return relMap;
			}


			/// <summary>
			/// Begin to Read One Relationship Start Tag at Current Position.
			/// </summary>
			/// <param name="rdr">The Relationship Xml Reader.</param>
			/// <returns>Parsed Relationship Tag Object.</returns>
			private static DataRelationship ReadOneRelationship(XmlTextReader rdr)
			{
				// A Relationship with no attributes makes the whole part invalid.
				if (!rdr.HasAttributes)
					throw new CellsException(ExceptionType.InvalidData, "Invalid Relationship element");

				DataRelationship relInfo = new DataRelationship();
				while (rdr.MoveToNextAttribute())
				{
					if (rdr.LocalName == "Id")
						relInfo.Id = rdr.GetStringValue();
					else if (rdr.LocalName == "Type")
						relInfo.Type = rdr.GetStringValue();
					else if (rdr.LocalName == "Target")
						relInfo.Target = rdr.GetStringValue();
					else if (rdr.LocalName == "TargetMode")
						relInfo.TargetMode = rdr.GetStringValue();
				}
				rdr.MoveToElement();

				// Skip, after returning to the element, moves past the whole Relationship
				// including any children.
				rdr.Skip();
				return relInfo;
			}

			/// <summary>
			/// Prepares for reading a relationship xml part
			/// </summary>
			/// <param name="tr">The XmlTextReader to use</param>
			/// <returns>bool true--success, false--fail</returns>
			private static bool DoPrepare(XmlTextReader tr)
			{
				tr.MoveToContent();
				if (tr.NodeType != XmlNodeType.Element || tr.LocalName != "Relationships")
				{
					return false;
				}
				return true;
			}

			internal static String GetTargetFromRelationMap(Hashtable relMap, String type)
			{
				if (relMap == null || relMap.Count == 0)
					return null;
				// Hashtable order is unspecified, so when several entries share the type, any one
				// of their targets may be returned.
				IEnumerator e = relMap.Values.GetEnumerator();
				while (e.MoveNext())
				{
					DataRelationship item = (DataRelationship)e.Current;
					if (item.Type.Equals(type))
					{
						return item.Target;
					}
				}
				return null;
			}

			/// <summary>
			/// Returns specified relationship information, removing it from the map if requested.
			/// </summary>
			/// <param name="relMap"></param>
			/// <param name="type">Relationship type</param>
			/// <returns>DataRelationshipInformation for one specified type</returns>
			internal static DataRelationship GetRelationInfo(Hashtable relMap, String type,Boolean remove)
			{
				if (relMap == null || relMap.Count == 0)
				{
					return null;
				}

				IEnumerator e = relMap.Values.GetEnumerator();

				DataRelationship relInfo = null;
				while (e.MoveNext())
				{
					DataRelationship item = (DataRelationship)e.Current;
					if (item.Type.Equals(type))
					{
						relInfo = item;
						break;
					}
				}

				// Removal happens after the loop has ended, so the map is never changed while it
				// is being enumerated.
				if (remove
					&& relInfo != null)
				{
					relMap.Remove(relInfo.Id);
				}
				return relInfo;
			}

			/// <summary>
			/// Finds one relationship of a known kind. Metadata and VolatileDependencies match a
			/// fixed type URI, while the others defer to AbstractRel. An unlisted kind returns
			/// null.
			/// </summary>
			internal static DataRelationship GetRelationInfo(Hashtable relMap, EntryRelType type, Boolean remove)
			{
				if (relMap == null || relMap.Count == 0)
				{
					return null;
				}

				IEnumerator iter = relMap.Values.GetEnumerator();
				switch (type)
				{
					case EntryRelType.SharedStrings:
						{
							while (iter.MoveNext())
							{
								DataRelationship item = (DataRelationship)iter.Current;
								if (AbstractRel.IsSharedStrings(item.Type))
								{
									// Removing here is followed by an immediate return, so the
									// enumerator is never advanced over the changed map.
									if (remove)
									{
										relMap.Remove(item.Id);
									}
									return item;
								}
							}
							return null;
						}
					case EntryRelType.Styles:
						{
							while (iter.MoveNext())
							{
								DataRelationship item = (DataRelationship)iter.Current;
								if (AbstractRel.IsStyles(item.Type))
								{
									if (remove)
									{
										relMap.Remove(item.Id);
									}
									return item;
								}
							}
							return null;
						}
					case EntryRelType.Connections:
						{
							while (iter.MoveNext())
							{
								DataRelationship item = (DataRelationship)iter.Current;
								if (AbstractRel.IsConnections(item.Type))
								{
									if (remove)
									{
										relMap.Remove(item.Id);
									}
									return item;
								}
							}
							return null;
						}
					case EntryRelType.Metadata:
						{
							const String SheetMetaDataType=@"http://schemas.openxmlformats.org/officeDocument/2006/relationships/sheetMetadata";
							while (iter.MoveNext())
							{
								DataRelationship item = (DataRelationship)iter.Current;
								if (item.Type == SheetMetaDataType)
								{
									if (remove)
									{
										relMap.Remove(item.Id);
									}
									return item;
								}
							}
							return null;
						}
					case EntryRelType.VolatileDependencies:
						{
							const String VolDepType=@"http://schemas.openxmlformats.org/officeDocument/2006/relationships/volatileDependencies";
							while (iter.MoveNext())
							{
								DataRelationship item = (DataRelationship)iter.Current;
								if (item.Type == VolDepType)
								{
									if (remove)
									{
										relMap.Remove(item.Id);
									}
									return item;
								}
							}
							return null;
						}
				}
				return null;
			}

			/// <summary>
			/// Returns specified relationship information by rId
			/// </summary>
			/// <param name="relMap"></param>
			/// <param name="rid">Relationship identify</param>
			/// <returns>DataRelationshipInformation for one specified rid</returns>
			internal static DataRelationship GetRelationInfoByRid(Hashtable relMap, String rid)
			{
				if (relMap == null || relMap.Count == 0)
					return null;
				IEnumerator e = relMap.Values.GetEnumerator();
				while (e.MoveNext())
				{
					DataRelationship item = (DataRelationship)e.Current;
					// For strings, == compares by ordinal value.
					if (item.Id == rid)
					{
						return item;
					}
				}
				return null;
			}

			internal static DataRelationship GetRelationInfoByRid(ArrayList list, String rid)
			{
				if (list == null || list.Count == 0)
					return null;
				IEnumerator e = list.GetEnumerator();
				while (e.MoveNext())
				{
					DataRelationship item = (DataRelationship)e.Current;
					if (item.Id == rid)
					{
						return item;
					}
				}
				return null;
			}

			internal static ArrayList GetRelationInfoList(Hashtable relMap, String type)
			{
				ArrayList valueList = new ArrayList();

				if (relMap == null || relMap.Count == 0)
				{
					return valueList;
				}
				
				IEnumerator e = relMap.Values.GetEnumerator();
				while (e.MoveNext())
				{
					DataRelationship item = (DataRelationship)e.Current;
					if (item.Type != null && item.Type.Equals(type))
					{
						valueList.Add(item);
					}
				}

				// The list is sorted with relInfoComparer so the result does not follow Hashtable
				// enumeration order. A null or empty map gives an empty list, never null.
				valueList.Sort(relInfoComparer);

				return valueList;
			}
		}
}
