/*
 * Builds Revision objects from the XML of one revision log. Read finds the root element, stores
 * the target RevisionLog and sends each child element by local name to a Read* method. That method
 * maps the element's attributes onto a new revision and leaves the reader past the element.
 * Insert/delete and move records hold nested cell changes, format changes and undo records, which
 * the same methods read. Cell change contents become CellData, using the workbook's shared string
 * table, the kept revision's font map and a formula parser that is built on first use. Read must
 * run before any Read* method, because they all build revisions against the stored log.
 */
using Aspose.Cells.Xml;
using Aspose.Cells.Revisions;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.OpenXML
{
		class ImpRevisionLogs
		{
			/// <summary>
			/// Workbook that supplies the worksheets, the shared string table, the formula settings
			/// and the file format used while decoding values, styles and formulas.
			/// </summary>
			[CXXRawPointerMember]
			Workbook _Workbook;
			
			/// <summary>
			/// Supplies the font map used when ReadCellData reads inline rich strings.
			/// </summary>
			[CXXRawPointerMember]
			DataKeepRevision _keptRevision;
			/// <summary>
			/// Becomes true once any formula is stored as unparsed binary. Nothing here resets it,
			/// so it covers every log this instance reads.
			/// </summary>
			internal bool _formulaUnParsed = false;

			internal ImpRevisionLogs(Workbook workbook, DataKeepRevision keptRevision){
				_keptRevision = keptRevision;
				_Workbook = workbook;
			}
			/// <summary>
			/// Built on the first formula that needs parsing and reused for the rest of this
			/// instance's reads.
			/// </summary>
			FormulaParseRelInfo _formulaParser;
			/// <summary>
			/// Marks the parser for revision content and turns off exceptions for invalid formulas.
			/// ReadCellData treats a null result from Parse as no formula.
			/// </summary>
			void InitFormulaParser()
			{
				_formulaParser = new FormulaParseRelInfo(_Workbook, CellsProcessType.None, false, _Workbook.FileFormat);
				_formulaParser.Revision = true;
				_formulaParser.ExceptionForInvalid = false;
			}
			/// <summary>
			/// Log being filled. Each revision is constructed with this log's revision list, so
			/// every Read* method depends on Read having stored it first.
			/// </summary>
			[CXXRawPointerMember]
			RevisionLog log;
			/// <summary>
			/// An empty root returns at once, before the log is stored. Otherwise the reader steps
			/// inside the root. Each handler must leave the reader after its own element, so that
			/// the next MoveToNextElement call finds the following sibling.
			/// </summary>
			internal void Read(XmlTextReader rdr, RevisionLog log)
			{
				rdr.MoveToContent();
				if (rdr.IsEmptyElement)
				{
					return ;
				}
				this.log = log;
				rdr.Read();

				while (PalXmlUtil.MoveToNextElement(rdr))
				{
					switch (rdr.LocalName)
					{
						case "raf":
							log._Revisions.Add(ReadRaf(rdr));
							break;

						case "rcc":
							log._Revisions.Add(ReadRcc(rdr));
							break;

						case "rcft":
							log._Revisions.Add(ReadRcft(rdr));
							break;

						case "rcmt":
							log._Revisions.Add(ReadRcmt(rdr));
							break;

						case "rcv":
							log._Revisions.Add(ReadRcv(rdr));
							break;

						case "rdn":
							log._Revisions.Add(ReadRdn(rdr));
							break;

						case "rfmt":
							log._Revisions.Add(ReadRfmt(rdr));
							break;

						case "ris":
							log._Revisions.Add(ReadRis(rdr));
							break;

						case "rm":
							log._Revisions.Add(ReadRm(rdr));
							break;

						case "rqt":
							log._Revisions.Add(ReadRqt(rdr));
							break;

						case "rrc":
							log._Revisions.Add(ReadRrc(rdr));
							break;

						case "rsnm":
							log._Revisions.Add(ReadRsnm(rdr));
							break;

						// Unrecognised elements are kept whole as their outer XML, so their
						// content is preserved rather than dropped.
						default:
							log._Revisions.Add(new RevisionUnknown(this.log._Revisions, rdr.ReadOuterXml()));
							break;
					}
				}
			}
			/// <summary>
			/// Pattern shared by the attribute-only readers. Walk the attributes, then use
			/// MoveToElement to put the reader back on the element itself, then Skip the whole
			/// element, children included.
			/// </summary>
			internal Revision ReadRsnm(XmlTextReader rdr)
			{
				RevisionRenameSheet rrs = new RevisionRenameSheet(log._Revisions);

				if (rdr.HasAttributes)
				{
					while (rdr.MoveToNextAttribute())
					{
						switch (rdr.LocalName)
						{
							case "newName":
								rrs._NewName = rdr.GetStringValue();
								break;

							case "oldName":
								rrs._OldName = rdr.GetStringValue();
								break;

							case "rId":
								rrs._Id = rdr.GetIntValue(1);
								break;

							case "sheetId":
								rrs.TabId = rdr.GetIntValue(1);
								break;

							case "ra":
								rrs.IsUndoRejected = rdr.GetBooleanValue(false);
								break;

							case "ua":
								rrs.IsFromRejection = rdr.GetBooleanValue(false);
								break;
						}
					}
					rdr.MoveToElement();
				}

				rdr.Skip();
				return rrs;
			}

			/// <summary>
			/// Reads the ref range, the field id and the sheet id; any content of the element is
			/// skipped.
			/// </summary>
			internal Revision ReadRqt(XmlTextReader rdr)
			{
				RevisionQueryTable rqt = new RevisionQueryTable(log.Revisions);

				if (rdr.HasAttributes)
				{
					while (rdr.MoveToNextAttribute())
					{
						switch (rdr.LocalName)
						{
							case "ref":
								// The ref text, such as "A1:C10", becomes a CellArea.
								rqt._CellArea = CellArea.GetCellAreaByName(rdr.Value0, true);
								break;

							case "fieldId":
								rqt._FieldId = rdr.GetIntValue(1);
								break;

							case "sheetId":
								rqt.TabId = rdr.GetIntValue(1);
								break;
						}
					}
					rdr.MoveToElement();
				}

				rdr.Skip();
				return rqt;
			}

			internal Revision ReadRis(XmlTextReader rdr)
			{
				RevisionInsertSheet ris = new RevisionInsertSheet(log._Revisions);

				if (rdr.HasAttributes)
				{
					while (rdr.MoveToNextAttribute())
					{
						switch (rdr.LocalName)
						{
							case "name":
								ris._Name = rdr.GetStringValue();
								break;

							case "rId":
								ris._Id = rdr.GetIntValue(1);
								break;

							case "sheetPosition":
								ris._SheetPosition = rdr.GetIntValue(1);
								break;

							case "sheetId":
								ris.TabId = rdr.GetIntValue(1);
								break;

							case "ra":
								ris.IsUndoRejected = rdr.GetBooleanValue(false);
								break;

							case "ua":
								ris.IsFromRejection = rdr.GetBooleanValue(false);
								break;
						}
					}
					rdr.MoveToElement();
				}

				rdr.Skip();
				return ris;
			}

			/// <summary>
			/// Reads the action and range attributes, then reads nested cell changes, format
			/// changes and undo records into this revision's own list. Other child elements are
			/// skipped.
			/// </summary>
			internal Revision ReadRrc(XmlTextReader rdr)
			{
				RevisionInsertDelete rid = new RevisionInsertDelete(log._Revisions);

				if (rdr.HasAttributes)
				{
					while (rdr.MoveToNextAttribute())
					{
						switch (rdr.LocalName)
						{
							case "action":
								// RevisionHelper turns the action text into a RevisionActionType.
								rid._ActionType = RevisionHelper.ToRevisionActionType(rdr.Value0);
								break;

							case "edge":
								rid.IsEdgeDeleted = rdr.GetBooleanValue(false);
								break;

							case "eol":
								rid.IsEndOfList = rdr.GetBooleanValue(false);
								break;

							case "ref":
								rid._CellArea = CellArea.GetCellAreaByName(rdr.Value0, true);
								break;

							case "ra":
								rid.IsUndoRejected = rdr.GetBooleanValue(false);
								break;

							case "rId":
								rid._Id = rdr.GetIntValue(1);
								break;

							case "sId":
								rid.TabId = rdr.GetIntValue(1);
								break;

							case "ua":
								rid.IsFromRejection = rdr.GetBooleanValue(false);
								break;
						}
					}
					rdr.MoveToElement();
				}

				// An empty element has no nested revisions, so Skip alone moves past it.
				if (rdr.IsEmptyElement)
				{
					rdr.Skip();
					return rid;
				}

				// Steps into the content so that MoveToNextElement visits the children.
				rdr.Read();
				while (PalXmlUtil.MoveToNextElement(rdr))
				{
					switch (rdr.LocalName)
					{
						case "rcc":
							rid.Revisions.Add(ReadRcc(rdr));
							break;

						case "rfmt":
							rid.Revisions.Add(ReadRfmt(rdr));
							break;

						case "undo":
							rid.Revisions.Add(ReadUndo(rdr));
							break;

						default:
							rdr.Skip();
							break;
					}
				}
				return rid;
			}
			/// <summary>
			/// Attribute order in XML is not fixed. The flags that shape the stored formula token
			/// are therefore gathered in locals and applied together by SetPtgOption once every
			/// attribute has been read.
			/// </summary>
			internal Revision ReadUndo(XmlTextReader rdr)
			{
				RevisionUndo rr = new RevisionUndo(log._Revisions);

				bool ref3d = false;
				bool array = false;
				bool v = false;
				bool cs = false;
				// exp stays Reference when the attribute is absent, and all four flags default to
				// false.
				RevisionFormulaExpressionType exp = RevisionFormulaExpressionType.Reference;

				if (rdr.HasAttributes)
				{
					while (rdr.MoveToNextAttribute())
					{
						switch (rdr.LocalName)
						{
							case "array":
								array = rdr.GetBooleanValue(false);
								break;

							case "cs":
								cs = rdr.GetBooleanValue(false);
								break;

							case "dn":
								rr.DefinedName = rdr.GetStringValue();
								break;

							case "dr":
								rr.CellArea = CellArea.GetCellAreaByName(rdr.Value0, true);
								break;

							case "exp":
								exp = RevisionHelper.ToFormulaExpressionType(rdr.Value0);
								break;

							case "index":
								rr.Index = rdr.GetIntValue(1);
								break;

							case "nf":
								rr.IsDefinedNameFormula = rdr.GetBooleanValue(false);
								break;

							case "r":
								rr.CellName = rdr.GetStringValue();
								break;

							case "ref3D":
								ref3d = rdr.GetBooleanValue(false);
								break;

							case "sId":
								rr.TabId = rdr.GetIntValue(1);
								break;

							case "v":
								v = rdr.GetBooleanValue(false);
								break;
						}
					}
					rdr.MoveToElement();
				}
				rr.SetPtgOption(ref3d, array, v, cs, exp);

				rdr.Skip();
				return rr;
			}

			/// <summary>
			/// A move records its source and destination as text, plus the source sheet id. Nested
			/// content is read the same way as in ReadRrc.
			/// </summary>
			internal Revision ReadRm(XmlTextReader rdr)
			{
				RevisionCellMove rrt = new RevisionCellMove(log._Revisions);

				if (rdr.HasAttributes)
				{
					while (rdr.MoveToNextAttribute())
					{
						switch (rdr.LocalName)
						{
							case "destination":
								rrt.Destination = rdr.GetStringValue();
								break;

							case "ra":
								rrt.IsUndoRejected = rdr.GetBooleanValue(false);
								break;

							case "rId":
								rrt._Id = rdr.GetIntValue(1);
								break;

							case "sheetId":
								rrt.TabId = rdr.GetIntValue(1);
								break;

							case "source":
								rrt.Source = rdr.GetStringValue();
								break;

							case "sourceSheetId":
								rrt.SourceTabId = rdr.GetIntValue(1);
								break;

							case "ua":
								rrt.IsFromRejection = rdr.GetBooleanValue(false);
								break;
						}
					}
					rdr.MoveToElement();
				}
				if (rdr.IsEmptyElement)
				{
					rdr.Skip();
					return rrt;
				}

				rdr.Read();
				while (PalXmlUtil.MoveToNextElement(rdr))
				{
					switch (rdr.LocalName)
					{
						case "rcc":
							rrt.Revisions.Add(ReadRcc(rdr));
							break;

						case "rfmt":
							rrt.Revisions.Add(ReadRfmt(rdr));
							break;

						case "undo":
							rrt.Revisions.Add(ReadUndo(rdr));
							break;

						default:
							rdr.Skip();
							break;
					}
				}
				return rrt;
			}

			/// <summary>
			/// Attributes set flags and ids. The children nc and oc give the new and old cell
			/// contents, and ndxf and odxf give the new and old differential styles.
			/// </summary>
			internal Revision ReadRcc(XmlTextReader rdr)
			{
				RevisionCellChange rcc = new RevisionCellChange(log._Revisions);

				if (rdr.HasAttributes)
				{
					while (rdr.MoveToNextAttribute())
					{
						switch (rdr.LocalName)
						{
							case "dxf":
								rcc._IsNewFormatted = rdr.GetBooleanValue(false);
								break;

							case "endOfListFormulaUpdate":
								rcc.IsEndOfListFormulaUpdate = rdr.GetBooleanValue(false);
								break;
							
							case "numFmtId":
								rcc.NumFmtId = rdr.GetIntValue(0);
								break;

							// This odxf is a boolean attribute, separate from the odxf child
							// element read below.
							case "odxf":
								rcc._IsOldFormatted = rdr.GetBooleanValue(false);
								break;

							case "oldPh":
								rcc.ContainsOldPhonetic = rdr.GetBooleanValue(false);
								break;

							case "oldQuotePrefix":
								rcc.ContainsOldQuotePrefix = rdr.GetBooleanValue(false);
								break;

							case "ph":
								rcc.ContainsPhonetic = rdr.GetBooleanValue(false);
								break;

							case "quotePrefix":
								rcc.ContainsQuotePrefix = rdr.GetBooleanValue(false);
								break;

							case "ra":
								rcc.IsUndoRejected = rdr.GetBooleanValue(false);
								break;

							case "rId":
								rcc._Id = rdr.GetIntValue(1);
								break;

							case "s":
								rcc.IsStyleFormat = rdr.GetBooleanValue(false);
								break;
							
							case "sId":
								rcc.TabId = rdr.GetIntValue(1);
								break;

							case "ua":
								rcc.IsFromRejection = rdr.GetBooleanValue(false);
								break;
							
							case "xfDxf":
								rcc.IsDxfFormat = rdr.GetBooleanValue(false);
								break;
						}
					}
					rdr.MoveToElement();
				}
				if (rdr.IsEmptyElement)
				{
					rdr.Skip();
					return rcc;
				}
				
				rdr.Read();
				while (PalXmlUtil.MoveToNextElement(rdr))
				{
					switch (rdr.LocalName)
					{
						case "nc":
							rcc._NewCellData = ReadCellData(rdr, rcc);
							break;
						
						case "oc":
							rcc._OldCellData = ReadCellData(rdr, rcc);
							break;
						
						case "ndxf":
							rcc._NewStyle = ReadCellStyle(rdr, false);
							break;
						
						case "odxf":
							rcc._OldStyle = ReadCellStyle(rdr, false);
							break;

						default:
							rdr.Skip();
							break;
					}
				}
				
				return rcc;
			}

			/// <summary>
			/// Decodes one nc or oc element. The position from r is written to both the cell data
			/// and the owning change, so whichever of nc and oc comes last sets the change's row
			/// and column. Child values are collected as text, or as a rich string from is, and
			/// converted by the type t afterwards.
			/// </summary>
			internal CellData ReadCellData(XmlTextReader rdr, RevisionCellChange rcc)
			{
				CellData cd = new CellData();

				// A cell without a t attribute is treated as a number. row stays 0 when r is
				// absent, and it is reused when a formula cell is built.
				string t = "n";
				int row = 0;

				if (rdr.HasAttributes)
				{
					while (rdr.MoveToNextAttribute())
					{
						switch (rdr.LocalName)
						{
							case "ph":
								cd.IsPh = rdr.GetBooleanValue(false);
								break;
							
							case "r":
								int col;
								// Parses the A1-style name into row and column indexes; the column
								// is narrowed to short for both holders.
								CellsHelper.CellNameToIndex(rdr.Value0, out row, out col);
								cd.Column = (short)col;
								rcc._Row = row;
								rcc._Column = (short)col;
								break;
							
							case "s":
								cd.XfIndex = rdr.GetIntValue(1);
								break;
							
							case "t":
								t = rdr.GetStringValue();
								break;
						}
					}
					rdr.MoveToElement();
				}
				if (rdr.IsEmptyElement)
				{
					rdr.Skip();
					return cd;
				}

				rdr.Read();

				object value = null;
				string formula = null;
			
                while (PalXmlUtil.MoveToNextElement(rdr))
				{
					if (rdr.LocalName == "f")
					{
						string t1 = rdr.GetAttribute("t", null);
						formula = rdr.ReadStringElement();
					}
					else if (rdr.LocalName == "v")
					{
						// Whitespace handling is switched to All only while the value text is
						// read, so that leading and trailing spaces in the cached value survive.
						// It is then restored.
						rdr.WhitespaceHandling = WhitespaceHandling.All;
						value = rdr.ReadStringElement();
						rdr.WhitespaceHandling = WhitespaceHandling.None;
                        if (rdr.NodeType == XmlNodeType.Text)//for versions before 2011, CDATA 
                            rdr.Skip();
					}
					else if (rdr.LocalName == "is")
					{
						// An inline string is read as a rich RefString with the kept revision's
						// font map. It then goes through the same type switch as the other values.
						RefString str = ImpSharedStrings.ReadSi(rdr, _Workbook.Worksheets, _keptRevision.m_FontMap, false);
						value = str;
					}
					else
					{
						rdr.Skip();
					}
				}

				// Conversion by t works as follows. n parses a double. s uses the text as an index
				// into the shared string table. str and inlineStr store a RefString, wrapping
				// plain text. e maps known error text to an error value and keeps unknown text as
				// a string. b becomes a boolean. Any other t leaves cd's value and raw type as
				// they were.
				if (value != null)
				{
					switch (t)
					{
						case "n":
							cd.RawType = RawCellValueType.Double;
							cd.Value = OpenXMLUtil.ParseDouble((string)value);
							break;
						
						case "s":
							cd.RawType = RawCellValueType.String;
							cd.Value = _Workbook.Worksheets.StringTable.GetBySST(OpenXMLUtil.ParseInt(((string)value)));
							break;
						
						case "str":
						case "inlineStr":
							cd.RawType = RawCellValueType.String;
							if (value is RefString)
							{
								cd.Value = value;
							}
							else
							{
								cd.Value = new RefString((string)value, 1);
							}
							break;
						
						case "e":
							FormulaNodeError error = FormulaNodeError.GetInstance((string)value);
							if (error == null)
							{
								cd.RawType = RawCellValueType.String;
								cd.Value = new RefString((string)value, 1);
							}
							else
							{
								cd.RawType = RawCellValueType.Error;
								cd.Value = error.ErrorValue;
							}
							break;
						
						case "b":
							cd.RawType = RawCellValueType.Bool;
							cd.Value = OpenXMLUtil.GetBooleanValue((string)value);
							break;
					}
				}
				// When a formula is present, the cached value read above moves into a FormulaCell
				// and cd becomes a Formula holding that cell. For example, t="str", v="ab" and
				// f="A1" end with cd.RawType Formula, fc.RawType String and fc.Value the plain
				// string "ab", taken from the RefString. If Parse returns null, cd keeps the plain
				// value.
				if (formula != null)
				{
					FormulaCell fc = null;
					// When the workbook's formula settings report unparsed formulas, the text is
					// stored as unparsed binary instead, and _formulaUnParsed records that for the
					// caller.
					if (!_Workbook.m_settings.FormulaSettings.HasUnParsdFormula)
					{
						if (_formulaParser == null)
							InitFormulaParser();
						byte[] parsed = _formulaParser.Parse(formula);
						if (parsed != null)
							fc = new FormulaCell(row, cd.Column, parsed);
					}
					else
					{
						_formulaUnParsed = true;
						fc = new FormulaCell(row, cd.Column, FormulaNodeStringUtil.ToUnparsedBinary(formula, false, false, false));
						fc.IsUnparsed = true;
					}
					if (fc != null)
					{
						fc.RawType = cd.RawType;
						if (cd.RawType == RawCellValueType.String)
							fc.Value = ((RefString)cd.Value).Value;
						else
							fc.Value = cd.Value;
						cd.RawType = RawCellValueType.Formula;
						cd.Value = fc;

					}
				}
				
				return cd;
			}

			/// <summary>
			/// An empty style element yields null. Otherwise a new Style bound to the workbook's
			/// worksheets is filled from the differential format that ReadOneDxf reads.
			/// </summary>
			internal RevisionStyle ReadCellStyle(XmlTextReader rdr, bool isDxf)
			{
				if (rdr.IsEmptyElement)
				{
					rdr.Skip();
					return null;
				}

				RevisionStyle rs = new RevisionStyle();
				rs.Style = new Style(_Workbook.Worksheets);
				ImpWorksheet.SetFormatConditionStyle(rs.Style, ImpStyles.ReadOneDxf(_Workbook.Worksheets, rdr));
				return rs;
			}

			/// <summary>
			/// Only the id, the sheet id and the two flags are read; the content is skipped.
			/// </summary>
			internal Revision ReadRcft(XmlTextReader rdr)
			{
				RevisionMergeConflict rcft = new RevisionMergeConflict(log._Revisions);

				if (rdr.HasAttributes)
				{
					while (rdr.MoveToNextAttribute())
					{
						switch (rdr.LocalName)
						{
							case "ra":
								rcft.IsUndoRejected = rdr.GetBooleanValue(false);
								break;

							case "rId":
								rcft._Id = rdr.GetIntValue(1);
								break;

							case "sheetId":
								rcft.TabId = rdr.GetIntValue(1);
								break;

							case "ua":
								rcft.IsFromRejection = rdr.GetBooleanValue(false);
								break;
						}
					}
					rdr.MoveToElement();
				}

				rdr.Skip();
				return rcft;
			}

			/// <summary>
			/// Reads the author, the cell name, the visibility flags and the old and new text
			/// lengths. The guid is stored as its 16-byte array.
			/// </summary>
			internal Revision ReadRcmt(XmlTextReader rdr)
			{
				RevisionCellComment rcmt = new RevisionCellComment(log._Revisions);

				if (rdr.HasAttributes)
				{
					while (rdr.MoveToNextAttribute())
					{
						switch (rdr.LocalName)
						{
							case "action":
								rcmt._ActionType = RevisionHelper.ToRevisionActionType(rdr.Value0);
								break;

							case "alwaysShow":
								rcmt.AlwaysShow = rdr.GetBooleanValue(false);
								break;

							case "author":
								rcmt.Author = rdr.GetStringValue();
								break;

							case "cell":
								rcmt.CellName = rdr.GetStringValue();
								break;

							case "guid":
								rcmt.Guid = rdr.GetGuidValue().ToByteArray();
								break;

							case "hiddenColumn":
								rcmt.IsHiddenColumn = rdr.GetBooleanValue(false);
								break;

							case "hiddenRow":
								rcmt.IsHiddenRow = rdr.GetBooleanValue(false);
								break;

							case "newLength":
								rcmt._NewLength = rdr.GetIntValue(0);
								break;

							case "old":
								rcmt._IsOldComment = rdr.GetBooleanValue(false);
								break;

							case "oldLength":
								rcmt._OldLength = rdr.GetIntValue(0);
								break;

							case "sheetId":
								rcmt.TabId = rdr.GetIntValue(1);
								break;
						}
					}
					rdr.MoveToElement();
				}
				rdr.Skip();
				return rcmt;
			}

			/// <summary>
			/// Reads which format groups the auto format applies, its format id and the target
			/// range.
			/// </summary>
			internal Revision ReadRaf(XmlTextReader rdr)
			{
				RevisionAutoFormat raf = new RevisionAutoFormat(log._Revisions);

				if (rdr.HasAttributes)
				{
					while (rdr.MoveToNextAttribute())
					{
						switch (rdr.LocalName)
						{
							case "applyAlignmentFormats":
								raf.ApplyAlignmentFormats = rdr.GetBooleanValue(false);
								break;

							case "applyBorderFormats":
								raf.ApplyBorderFormats = rdr.GetBooleanValue(false);
								break;

							case "applyFontFormats":
								raf.ApplyFontFormats = rdr.GetBooleanValue(false);
								break;

							case "applyNumberFormats":
								raf.ApplyNumberFormats = rdr.GetBooleanValue(false);
								break;

							case "applyPatternFormats":
								raf.ApplyPatternFormats = rdr.GetBooleanValue(false);
								break;
							case "applyWidthHeightFormats":
								raf.ApplyWidthHeightFormats = rdr.GetBooleanValue(false);
								break;

							case "autoFormatId":
								raf.AutoFormatId = rdr.GetIntValue(1);
								break;

							case "ref":
								raf._CellArea = CellArea.GetCellAreaByName(rdr.Value0, true);
								break;

							case "sheetId":
								raf.TabId = rdr.GetIntValue(1);
								break;
						}
					}
					rdr.MoveToElement();
				}
				rdr.Skip();
				return raf;
			}

			/// <summary>
			/// Reads current and old values of the name's properties from attributes. The children
			/// formula and oldFormula are stored with a leading "=", so the text Sheet1!$A$1
			/// becomes "=Sheet1!$A$1". extLst is kept as raw XML.
			/// </summary>
			internal Revision ReadRdn(XmlTextReader rdr)
			{
				RevisionDefinedName rdn = new RevisionDefinedName(log._Revisions);

				if (rdr.HasAttributes)
				{
					while (rdr.MoveToNextAttribute())
					{
						switch (rdr.LocalName)
						{
							case "comment":
								rdn.Comment = rdr.GetStringValue();
								break;

							case "customMenu":
								rdn.CustomMenu = rdr.GetStringValue();
								break;

							case "customView":
								rdn.IsCustomView = rdr.GetBooleanValue(false);
								break;

							case "description":
								rdn.Description = rdr.GetStringValue();
								break;

							case "function":
								rdn.IsFunction = rdr.GetBooleanValue(false);
								break;

							case "functionGroupId":
								// The cast to byte keeps only the low eight bits in the default
								// unchecked context, so 300 becomes 44. The same applies to the
								// other byte fields below.
								rdn.FunctionGroupId = (byte)rdr.GetIntValue(0);
								break;

							case "help":
								rdn.Help = rdr.GetStringValue();
								break;

							case "hidden":
								rdn.IsHidden = rdr.GetBooleanValue(false);
								break;

							case "localSheetId":
								rdn.LocalTabId = rdr.GetIntValue(0);
								break;

							case "name":
								rdn._Name = rdr.GetStringValue();
								break;

							case "oldComment":
								rdn.OldComment = rdr.GetStringValue();
								break;

							case "oldCustomMenu":
								rdn.OldCustomMenu = rdr.GetStringValue();
								break;

							case "oldDescription":
								rdn.OldDescription = rdr.GetStringValue();
								break;

							case "oldFunction":
								rdn.IsOldFunction = rdr.GetBooleanValue(false);
								break;

							case "oldFunctionGroupId":
								rdn.OldFunctionGroupId = (byte)rdr.GetIntValue(0);
								break;

							case "oldHelp":
								rdn.OldHelp = rdr.GetStringValue();
								break;

							case "oldHidden":
								rdn.IsOldHidden = rdr.GetBooleanValue(false);
								break;

							case "oldShortcutKey":
								rdn.OldShortcutKey = (byte)rdr.GetIntValue(0);
								break;

							case "oldStatusBar":
								rdn.OldStatusBar = rdr.GetStringValue();
								break;

							case "ra":
								rdn.IsUndoRejected = rdr.GetBooleanValue(false);
								break;

							case "rId":
								rdn._Id = rdr.GetIntValue(1);
								break;

							case "shortcutKey":
								rdn.ShortcutKey = (byte)rdr.GetIntValue(0);
								break;

							case "statusBar":
								rdn.StatusBar = rdr.GetStringValue();
								break;

							case "ua":
								rdn.IsFromRejection = rdr.GetBooleanValue(false);
								break;
						}
					}
					rdr.MoveToElement();
				}

				if (rdr.IsEmptyElement)
				{
					rdr.Skip();
					return rdn;
				}

				rdr.Read();

				while (PalXmlUtil.MoveToNextElement(rdr))
				{
					switch (rdr.LocalName)
					{
						case "formula":
							rdn._Formula = "=" + rdr.ReadStringElement();
							break;

						case "oldFormula":
							rdn._OldFormula = "=" + rdr.ReadStringElement();
							break;

						case "extLst":
							rdn.ExtLst = rdr.ReadOuterXml();
							break;

						default:
							rdr.Skip();
							break;
					}
				}
				return rdn;
			}

			/// <summary>
			/// Attributes give the target areas, the start index, the length and flags. A dxf child
			/// gives the style, and extLst is kept as raw XML.
			/// </summary>
			internal Revision ReadRfmt(XmlTextReader rdr)
			{
				RevisionFormat rf = new RevisionFormat(log._Revisions);

				if (rdr.HasAttributes)
				{
					while (rdr.MoveToNextAttribute())
					{
						switch (rdr.LocalName)
						{
							case "length":
								rf.Length = rdr.GetIntValue(1);
								break;

							case "s":
								rf.IsStyleFormat = rdr.GetBooleanValue(false);
								break;

							case "sqref":
								// The parsed areas of sqref are added to the revision's area list.
								OpenXMLUtil.ParseSqref(rdr.Value0, rf._AreaList);
								break;

							case "sheetId":
								// Unlike the other readers, this one stores sheetId minus one, so
								// sheetId="3" gives TabId 2.
								rf.TabId = rdr.GetIntValue(1) - 1;
								break;

							case "start":
								rf.StartIndex = rdr.GetIntValue(0);
								break;

							case "xfDxf":
								rf.IsDxfFormat = rdr.GetBooleanValue(false);
								break;
						}
					}
					rdr.MoveToElement();
				}

				if (rdr.IsEmptyElement)
				{
					rdr.Skip();
					return rf;
				}

				rdr.Read();

				while (PalXmlUtil.MoveToNextElement(rdr))
				{
					switch (rdr.LocalName)
					{
						case "dxf":
							rf._Style = new RevisionStyle();
							rf._Style.Style = new Style(_Workbook.Worksheets);
							ImpWorksheet.SetFormatConditionStyle(rf._Style.Style, ImpStyles.ReadOneDxf(_Workbook.Worksheets, rdr));
							break;

						case "extLst":
							rf.ExtLst = rdr.ReadOuterXml();
							break;

						default:
							rdr.Skip();
							break;
					}
				}
				return rf;
			}

			/// <summary>
			/// Only the view guid, stored as bytes, and the action are read; the content is
			/// skipped.
			/// </summary>
			internal Revision ReadRcv(XmlTextReader rdr)
			{
				RevisionCustomView rcv = new RevisionCustomView(log._Revisions);

				if (rdr.HasAttributes)
				{
					while (rdr.MoveToNextAttribute())
					{
						switch (rdr.LocalName)
						{
							case "guid":
								rcv._Guid = rdr.GetGuidValue().ToByteArray();
								break;

							case "action":
								rcv._ActionType = RevisionHelper.ToRevisionActionType(rdr.Value0);
								break;
						}
					}
					rdr.MoveToElement();
				}
				rdr.Skip();
				return rcv;
			}

		}
}
