/*
 * Decides whether formulas depend on one origin cell (sheet, row, column), either directly or
 * through other formulas and names, and records the ones that do. Visit receives formula cells
 * from range walks and passes them to the subclass's GatherDependent(int, FormulaCell), which can
 * parse them with GatherDependentOfFormulaBin. The token handler sends every reference and defined
 * name back to GatherDependent(RangeReference), and ranges are then walked cell by cell with this
 * same visitor, so the search recurses through the grid. m_AreaMap remembers every range already
 * walked or still being walked, so repeated or enclosed ranges are answered without walking them
 * again. m_Status and m_CheckSelf are shared flags that are saved and restored around each nested
 * walk.
 */
using System.Collections;
using System.Text;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
	internal abstract class CellVisitorGatherDependent : ICellVisitor
	{
		/// <summary>
		/// Memo entry for one sheet-qualified range. InGathering stays true while its cells are
		/// being walked; afterwards, IsDependent and the subclass's Dependents snapshot record the
		/// outcome.
		/// </summary>
		private class AreaReference
		{
			internal CellArea Area;

			internal int SheetIndex;

			internal bool IsDependent;

			internal bool InGathering = true;

			internal object Dependents;

			internal AreaReference(int sheetIndex, CellArea area)
			{
				Area = area;
				SheetIndex = sheetIndex;
			}

			/// <summary>
			/// Ranges on different sheets never intersect; for ranges on the same sheet, the
			/// CellArea comparison decides.
			/// </summary>
			internal AreaIntersectType GetIntersectType(AreaReference other)
			{
				if (other.SheetIndex != SheetIndex)
				{
					return AreaIntersectType.None;
				}
				return Area.GetIntersectType(other.Area);
			}

			/// <summary>
			/// Produces the sheet index, '!', and the range name, which is the same shape as the
			/// m_AreaMap keys.
			/// </summary>
			public override string ToString()
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append(PalFormatter.IntToStr(SheetIndex)).Append('!');
				RangeHelper.RangeToName(stringBuilder, Area.StartRow, Area.StartColumn, Area.EndRow, Area.EndColumn);
				return stringBuilder.ToString();
			}
		}

		/// <summary>
		/// Routes every reference and name token of a formula back to the parent's GatherDependent
		/// overloads. mFlag becomes true once any of them reaches the origin, and it is never
		/// reset, so one hit is enough.
		/// </summary>
		private class CellVisitorTokenHandler : AbstractSkipTokenHandler
		{
			private readonly CellVisitorGatherDependent mParent;

			internal bool mFlag;

			internal CellVisitorTokenHandler(CellVisitorGatherDependent p, FormulaTokenVisitor visitor)
				: base(visitor)
			{
				mParent = p;
			}

			/// <summary>
			/// A defined name is followed only if its formula is valid for the workbook's sheets.
			/// Its binary formula is then scanned with a token visitor from the context, recursing
			/// the same way.
			/// </summary>
			public override bool ProcessName()
			{
				FormulaCalcNodeName formulaCalcNodeName = mVisitor.ReadName(mParent.m_RelInfo.Cache.Workbook);
				if (!formulaCalcNodeName.NameProps.InvalidFormula(mParent.m_RelInfo.Cache.Worksheets))
				{
					FormulaTokenVisitor formulaTokenVisitor = mParent.m_RelInfo.GetFormulaTokenVisitor();
					formulaTokenVisitor.ResetFormula(formulaCalcNodeName.NameProps.BinaryFormula, 0, -1);
					if (mParent.GatherDependent(formulaTokenVisitor))
					{
						mFlag = true;
					}
				}
				return false;
			}

			public override bool ProcessNameX()
			{
				FormulaCalcNodeName formulaCalcNodeName = mVisitor.ReadNameX(mParent.m_RelInfo.Cache.Workbook);
				// External names are not followed; only names belonging to this workbook are
				// scanned.
				if (!formulaCalcNodeName.External && !formulaCalcNodeName.NameProps.InvalidFormula(mParent.m_RelInfo.Cache.Worksheets))
				{
					FormulaTokenVisitor formulaTokenVisitor = mParent.m_RelInfo.GetFormulaTokenVisitor();
					formulaTokenVisitor.ResetFormula(formulaCalcNodeName.NameProps.BinaryFormula, 0, -1);
					if (mParent.GatherDependent(formulaTokenVisitor))
					{
						mFlag = true;
					}
				}
				return false;
			}

			public override bool ProcessRef()
			{
				if (mParent.GatherDependent(mVisitor.ReadAddressA()))
				{
					mFlag = true;
				}
				return false;
			}

			public override bool ProcessArea()
			{
				if (mParent.GatherDependent(mVisitor.ReadRangeA()))
				{
					mFlag = true;
				}
				return false;
			}

			/// <summary>
			/// These token kinds are resolved against the current context's base row and column
			/// before being checked.
			/// </summary>
			public override bool ProcessRefN()
			{
				if (mParent.GatherDependent(mVisitor.ReadAddressB(mParent.m_RelInfo.BaseRow, mParent.m_RelInfo.BaseColumn)))
				{
					mFlag = true;
				}
				return false;
			}

			public override bool ProcessAreaN()
			{
				if (mParent.GatherDependent(mVisitor.ReadRangeB(mParent.m_RelInfo.BaseRow, mParent.m_RelInfo.BaseColumn)))
				{
					mFlag = true;
				}
				return false;
			}

			/// <summary>
			/// 3D tokens are resolved through the context, which supplies the external sheet
			/// information.
			/// </summary>
			public override bool ProcessRef3D()
			{
				if (mParent.GatherDependent(mVisitor.ReadAddressWithRef(mParent.m_RelInfo)))
				{
					mFlag = true;
				}
				return false;
			}

			public override bool ProcessArea3D()
			{
				if (mParent.GatherDependent(mVisitor.ReadRangeWithRef(mParent.m_RelInfo)))
				{
					mFlag = true;
				}
				return false;
			}
		}

		/// <summary>
		/// Reserved m_DependentMap key whose value is the running count of numbered dependents.
		/// </summary>
		protected const string COUNT_KEY = "";

		protected readonly int m_SheetIndex;

		protected readonly int m_Row;

		protected readonly int m_Column;

		/// <summary>
		/// Can be supplied by the caller, so results can accumulate across several visitors sharing
		/// one map.
		/// </summary>
		protected readonly Hashtable m_DependentMap;

		/// <summary>
		/// Keys are the sheet index, '!', and BuildAreaKey's range name.
		/// </summary>
		protected readonly Hashtable m_AreaMap;

		internal FormulaCalcRelInfo m_RelInfo;

		protected readonly CellData m_Buffer = new CellData();

		/// <summary>
		/// Set while walking a range that contains the origin cell, so the origin itself is
		/// recognised when reached instead of being parsed.
		/// </summary>
		protected bool m_CheckSelf;

		/// <summary>
		/// True when something reached during the current walk depends on the origin; saved and
		/// restored around nested range walks.
		/// </summary>
		protected bool m_Status;

		internal FormulaCalcRelInfo CurrentRelInfo
		{
			get
			{
				return m_RelInfo;
			}
			set
			{
				m_RelInfo = value;
			}
		}

		public int DependRow => m_Row;

		public int DependColumn => m_Column;

		internal abstract bool GatherDependent(int sheetIndex, FormulaCell fc);

		/// <summary>
		/// MarkRange is taken before a range walk and handed to GetDependentsInRange afterwards, so
		/// a subclass can capture what that walk added. SetDependentsInRange replays such a capture
		/// when a memoised range, or a range it surrounds, is met again.
		/// </summary>
		protected abstract object MarkRange();

		protected abstract object GetDependentsInRange(object mark);

		protected abstract void SetDependentsInRange(object dependents);

		protected abstract void SetDependentsInRange(object dependents, CellArea ca);

		/// <summary>
		/// Receives every cell key of an array formula before and after its shared expression is
		/// scanned, so all its cells share one result.
		/// </summary>
		protected abstract void SetGatheringArrayFormula(long[] fcKeys);

		protected abstract void SetGatheredArrayFormula(long[] fcKeys, bool isDependent);

		internal CellVisitorGatherDependent(int sheetIndex, int row, int col, FormulaCalcRelInfo relInfo)
		{
			m_SheetIndex = sheetIndex;
			m_Row = row;
			m_Column = col;
			m_RelInfo = relInfo;
			m_DependentMap = new Hashtable();
			m_DependentMap.Add("", 0);
			m_AreaMap = new Hashtable();
		}

		/// <summary>
		/// The count entry is added only when the supplied map lacks it, so an existing count is
		/// kept and new dependents are numbered after earlier ones.
		/// </summary>
		internal CellVisitorGatherDependent(int sheetIndex, int row, int col, FormulaCalcRelInfo relInfo, Hashtable dependentMap)
		{
			m_SheetIndex = sheetIndex;
			m_Row = row;
			m_Column = col;
			m_RelInfo = relInfo;
			m_DependentMap = dependentMap;
			if (!dependentMap.Contains(""))
			{
				dependentMap.Add("", 0);
			}
			m_AreaMap = new Hashtable();
		}

		public bool Visit(AbstractRow rowData, int position)
		{
			CellData cellData = rowData.ValueToCellData(position, m_Buffer);
			// Non-formula cells cannot depend on anything and are passed over.
			if (cellData.RawType != RawCellValueType.Formula)
			{
				return false;
			}
			// The origin cell, reached inside its own range, counts as a hit without being parsed.
			// The flag is cleared so this happens only once per walk.
			if (m_CheckSelf && rowData.RowIndex == m_Row && rowData.GetIdByPosition(position) == m_Column)
			{
				m_CheckSelf = false;
				m_Status = true;
				return false;
			}
			if (GatherDependent(m_RelInfo.SheetIndex, (FormulaCell)cellData.Value))
			{
				m_Status = true;
				return true;
			}
			return false;
		}

		internal bool GatherDependent(FormulaTokenVisitor visitor)
		{
			// A new handler is used for each scan, so its flag reflects only this token stream.
			CellVisitorTokenHandler cellVisitorTokenHandler = new CellVisitorTokenHandler(this, visitor);
			visitor.Visit(cellVisitorTokenHandler);
			return cellVisitorTokenHandler.mFlag;
		}

		/// <summary>
		/// Tree form of the same search. Function parameters and operator operands are checked
		/// recursively, names are evaluated to their value node first, and references go to the
		/// range overload.
		/// </summary>
		internal bool GatherDependent(IFormulaCalcNode node)
		{
			switch (node.NodeType)
			{
			case FormulaNodeType.Function:
			{
				FormulaCalcNodeFunction obj = (FormulaCalcNodeFunction)node;
				IFormulaCalcNode[] @params = obj.Params;
				if (@params == null)
				{
					return false;
				}
				bool result = false;
				for (int i = 0; i < @params.Length; i++)
				{
					// No early exit: every parameter is gathered even after a hit, so all
					// dependents get recorded.
					if (GatherDependent(@params[i]))
					{
						result = true;
					}
				}
				return result;
			}
			case FormulaNodeType.Operator:
			{
				if (((FormulaCalcNodeOperator)node).Unary)
				{
					return GatherDependent(((FormulaCalcNodeOperatorUnary)node).Child);
				}
				FormulaCalcNodeOperatorTwo obj = (FormulaCalcNodeOperatorTwo)node;
				// Non-short-circuit | makes sure both operands are gathered even when the left one
				// already matched.
				return GatherDependent(obj.Left) | GatherDependent(obj.Right);
			}
			case FormulaNodeType.Name:
				return GatherDependent(node.Calculate(m_RelInfo));
			case FormulaNodeType.Reference:
				return GatherDependent(((FormulaCalcNodeReference)node).RangeReference);
			default:
				return false;
			}
		}

		internal bool GatherDependent(RangeReference rr)
		{
			ExternalSheet externalSheet = rr.ExternalSheet;
			int num = -1;
			// No external sheet, or the context's own, means the current sheet. A reference into a
			// supbook other than this workbook's returns false. A span of several sheets leaves
			// num at -1, which selects the 3D branch below.
			if (externalSheet == null || externalSheet == m_RelInfo.ExternalSheet)
			{
				num = m_RelInfo.SheetIndex;
			}
			else
			{
				if (!m_RelInfo.Cache.IsInternalSupbook(externalSheet.SupbookIndex))
				{
					return false;
				}
				if (externalSheet.FirstSheet == externalSheet.LastSheet)
				{
					num = externalSheet.FirstSheet;
				}
			}
			bool flag = false;
			// Remembered so the context can be moved back to this sheet after walking other
			// sheets.
			int sheetIndex = m_RelInfo.SheetIndex;
			if (num > -1)
			{
				if (rr.IsSingle)
				{
					// A direct reference to the origin cell is an immediate hit; otherwise the
					// formula stored at the referenced cell is followed.
					if (num == m_SheetIndex && rr.StartRow == m_Row && rr.StartColumn == m_Column)
					{
						return true;
					}
					flag = GatherDependent(num, rr.StartRow, rr.StartColumn);
				}
				else
				{
					CellArea cellArea = rr.ToCellArea();
					AreaReference areaReference = null;
					// For sheet 2, the key is "2!" followed by BuildAreaKey's range name.
					object key = PalFormatter.IntToStr(num) + "!" + BuildAreaKey(cellArea);
					object obj = m_AreaMap[key];
					if (obj != null)
					{
						areaReference = (AreaReference)obj;
					}
					else
					{
						// If there is no exact key, look for an entry with an equal range or a
						// finished entry whose range surrounds this one.
						areaReference = GetGathering(num, cellArea);
					}
					// A memo hit answers without walking; a dependent range replays its
					// dependents, whole or clipped to the requested area. An entry still being
					// walked has IsDependent false, so a reference back into it returns false
					// instead of recursing forever.
					if (areaReference != null)
					{
						if (areaReference.IsDependent)
						{
							m_Status = true;
							if (areaReference.Dependents != null)
							{
								if (areaReference.Area.Equals(cellArea))
								{
									SetDependentsInRange(areaReference.Dependents);
								}
								else
								{
									SetDependentsInRange(areaReference.Dependents, cellArea);
								}
							}
							return true;
						}
						return false;
					}
					// The range is registered before its walk, so nested references to it hit the
					// memo.
					bool checkSelf = m_CheckSelf;
					areaReference = new AreaReference(num, cellArea);
					m_AreaMap.Add(key, areaReference);
					object obj2 = MarkRange();
					// Range cells are read through the context, so the context must point at the
					// range's sheet.
					if (num != m_RelInfo.SheetIndex)
					{
						m_RelInfo.ResetSheet(num);
					}
					// A range holding the origin cell is a dependency whatever the walk finds; the
					// walk still runs so the other formulas in it are gathered.
					if (num == m_SheetIndex && cellArea.Contains(m_Row, m_Column))
					{
						m_CheckSelf = true;
						m_RelInfo.Cells.VisitCellByRow(cellArea, cellArea.StartRow, cellArea.StartColumn, this, whole: false, displayOnly: false);
						flag = true;
					}
					else
					{
						m_CheckSelf = false;
						// m_Status is cleared so that it reflects only this walk, and an earlier
						// true value is restored afterwards.
						bool status = m_Status;
						m_Status = false;
						m_RelInfo.Cells.VisitCellByRow(cellArea, cellArea.StartRow, cellArea.StartColumn, this, whole: false, displayOnly: false);
						flag = m_Status;
						if (status)
						{
							m_Status = true;
						}
					}
					m_CheckSelf = checkSelf;
					// Marking the walk finished lets GetGathering reuse this entry for ranges it
					// surrounds.
					areaReference.InGathering = false;
					if (flag)
					{
						areaReference.IsDependent = true;
						areaReference.Dependents = GetDependentsInRange(obj2);
					}
				}
			}
			else
			{
				// Single cell across sheets FirstSheet..LastSheet. For example, with a span of
				// sheets 1 to 3 and the origin at the same row and column on sheet 2, sheet 2 is a
				// direct hit while sheets 1 and 3 follow their own formulas at that address.
				int num2 = externalSheet.FirstSheet;
				int lastSheet = externalSheet.LastSheet;
				if (rr.IsSingle)
				{
					if (rr.StartRow == m_Row && rr.StartColumn == m_Column && m_SheetIndex >= num2 && m_SheetIndex <= lastSheet)
					{
						for (; num2 <= lastSheet; num2++)
						{
							if (num2 == m_SheetIndex)
							{
								flag = true;
							}
							else if (GatherDependent(num2, rr.StartRow, rr.StartColumn))
							{
								flag = true;
							}
						}
					}
					else
					{
						for (; num2 <= lastSheet; num2++)
						{
							if (GatherDependent(num2, rr.StartRow, rr.StartColumn))
							{
								flag = true;
							}
						}
					}
				}
				else
				{
					// Range across several sheets: the same memo logic runs once per sheet, with
					// the caller's m_CheckSelf and m_Status saved first and restored at the end.
					bool checkSelf2 = m_CheckSelf;
					bool status3 = m_Status;
					m_Status = false;
					m_CheckSelf = false;
					CellArea area = rr.ToCellArea();
					string text = BuildAreaKey(area);
					// Only when the origin lies in the range and its sheet is in the span does
					// that sheet's walk use self-checking and count as a hit.
					bool flag2 = area.Contains(m_Row, m_Column) && m_SheetIndex >= num2 && m_SheetIndex <= lastSheet;
					while (num2 <= lastSheet)
					{
						AreaReference areaReference = null;
						object key2 = PalFormatter.IntToStr(num2) + "!" + text;
						object obj3 = m_AreaMap[key2];
						if (obj3 != null)
						{
							areaReference = (AreaReference)obj3;
						}
						else
						{
							areaReference = GetGathering(num2, area);
						}
						// An entry still being walked, or one finished without dependence, adds
						// nothing for this sheet.
						if (areaReference != null)
						{
							if (areaReference.IsDependent)
							{
								if (areaReference.Dependents != null)
								{
									if (areaReference.Area.Equals(area))
									{
										SetDependentsInRange(areaReference.Dependents);
									}
									else
									{
										SetDependentsInRange(areaReference.Dependents, area);
									}
								}
								flag = true;
							}
						}
						else
						{
							areaReference = new AreaReference(num2, area);
							m_AreaMap.Add(key2, areaReference);
							object obj4 = MarkRange();
							// Each sheet's walk starts with m_Status cleared so the test below is
							// per sheet; an earlier true value is put back if this sheet found
							// nothing.
							bool status2 = m_Status;
							m_Status = false;
							if (num2 != m_RelInfo.SheetIndex)
							{
								m_RelInfo.ResetSheet(num2);
							}
							if (flag2 && num2 == m_SheetIndex)
							{
								m_CheckSelf = true;
								m_RelInfo.Cells.VisitCellByRow(area, area.StartRow, area.StartColumn, this, whole: false, displayOnly: false);
								m_CheckSelf = false;
								m_Status = true;
							}
							else
							{
								m_RelInfo.Cells.VisitCellByRow(area, area.StartRow, area.StartColumn, this, whole: false, displayOnly: false);
							}
							areaReference.InGathering = false;
							if (m_Status)
							{
								flag = true;
								areaReference.IsDependent = true;
								areaReference.Dependents = GetDependentsInRange(obj4);
							}
							else if (status2)
							{
								m_Status = true;
							}
						}
						num2++;
					}
					m_CheckSelf = checkSelf2;
					if (status3)
					{
						m_Status = true;
					}
				}
			}
			// The context is moved back to the sheet it had on entry.
			if (m_RelInfo.SheetIndex != sheetIndex)
			{
				m_RelInfo.ResetSheet(sheetIndex);
			}
			if (flag)
			{
				m_Status = true;
			}
			return flag;
		}

		private bool GatherDependent(int sheetIndex, int row, int col)
		{
			// The column is set on the buffer before the lookup, which is given only the row.
			m_Buffer.Column = (short)col;
			CellData cellData = m_RelInfo.Cache.Worksheets[sheetIndex].Cells.Rows.CellsAccessor.ToCellData(row, m_Buffer, 4);
			// Missing and plain-value cells are not dependents.
			if (cellData == null || cellData.RawType != RawCellValueType.Formula)
			{
				return false;
			}
			return GatherDependent(sheetIndex, (FormulaCell)cellData.Value);
		}

		protected bool GatherDependentOfFormulaBin(int sheetIndex, FormulaCell fc)
		{
			FormulaTokenVisitor formulaTokenVisitor = m_RelInfo.GetFormulaTokenVisitor();
			formulaTokenVisitor.ResetFormula(fc.BinaryFormula, 0, -1);
			// An empty token stream, or one whose first token is the kind tested against 2, is not
			// scanned.
			if (!formulaTokenVisitor.HasToken || formulaTokenVisitor.Current == 2)
			{
				return false;
			}
			long[] array = null;
			// A formula consisting only of a header address leads to the header cell at that
			// address. Extra tokens after the address, or a header that is not an expression
			// header, give false. Otherwise the header's ExpFormula is scanned instead.
			if (formulaTokenVisitor.Current == 1)
			{
				RangeReference rangeReference = formulaTokenVisitor.ReadHeaderAddress();
				if (formulaTokenVisitor.HasToken)
				{
					return false;
				}
				FormulaCellRangeHeader header = fc.GetHeader(m_RelInfo.Cache.Worksheets[sheetIndex].Cells, rangeReference.StartRow, rangeReference.StartColumn);
				if (header == null || !header.IsExpFormulaHeader)
				{
					return false;
				}
				// For an array formula, every cell key of its range is collected and registered
				// first, and the header becomes the owner. The visitor fills an array sized width
				// times height, so a 3 by 2 range gives 6 slots.
				if (header.IsInArrayFormula)
				{
					CellArea formulaRange = header.FormulaRange;
					int[] array2 = new int[formulaRange.Width * formulaRange.Height];
					CellVisitorGatherInArray visitor = new CellVisitorGatherInArray(array2);
					m_RelInfo.Cache.Worksheets[sheetIndex].Cells.VisitCellByRow(formulaRange, formulaRange.StartRow, formulaRange.StartColumn, visitor, whole: false, displayOnly: false);
					array = new long[array2.Length];
					for (int i = 0; i < array2.Length; i++)
					{
						array[i] = FormulaCell.ToKey(sheetIndex, array2[i]);
					}
					SetGatheringArrayFormula(array);
					fc = header;
				}
				formulaTokenVisitor.ResetFormula(((FormulaCellExp)header).ExpFormula, 0, -1);
			}
			// The scan uses a copy of the context owned by this formula, so sheet and owner
			// changes stay inside the scan; the caller's context is restored afterwards.
			FormulaCalcRelInfo currentRelInfo = m_RelInfo;
			m_RelInfo = new FormulaCalcRelInfo(m_RelInfo);
			if (sheetIndex != m_RelInfo.SheetIndex)
			{
				m_RelInfo.ResetSheet(sheetIndex);
			}
			m_RelInfo.SetOwner(fc);
			bool flag = GatherDependent(formulaTokenVisitor);
			if (array != null)
			{
				// The array formula's cells all receive the result of scanning the header's
				// expression.
				SetGatheredArrayFormula(array, flag);
			}
			m_RelInfo = currentRelInfo;
			return flag;
		}

		/// <summary>
		/// Reports whether a cell is already covered by tracked ranges. The first matching range
		/// that is still being walked is tolerated; a second match, or a match with a finished
		/// range found first, returns true. For example, a cell only inside the range being walked
		/// gives false, while a cell inside that range and another one gives true.
		/// </summary>
		protected bool InGathering(int sheetIndex, int row, int col)
		{
			bool flag = false;
			foreach (object value in m_AreaMap.Values)
			{
				AreaReference areaReference = (AreaReference)value;
				if (areaReference.SheetIndex == sheetIndex && areaReference.Area.Contains(row, col))
				{
					if (!flag && areaReference.InGathering)
					{
						flag = true;
						continue;
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the first same-sheet entry, in Hashtable order, whose range equals ca, or a
		/// finished one that surrounds ca. Entries with an equal range are returned even while
		/// still being walked.
		/// </summary>
		private AreaReference GetGathering(int sheetIndex, CellArea ca)
		{
			foreach (object value in m_AreaMap.Values)
			{
				AreaReference areaReference = (AreaReference)value;
				if (areaReference.SheetIndex != sheetIndex)
				{
					continue;
				}
				AreaIntersectType intersectType = ca.GetIntersectType(areaReference.Area);
				if (intersectType == AreaIntersectType.Equal)
				{
					return areaReference;
				}
				if (intersectType == AreaIntersectType.BeSurrounded && !areaReference.InGathering)
				{
					return areaReference;
				}
			}
			return null;
		}

		/// <summary>
		/// Sheet-free part of the m_AreaMap keys; callers prefix the sheet index and '!'.
		/// </summary>
		internal static string BuildAreaKey(CellArea area)
		{
			return RangeHelper.RangeToName(area.StartRow, area.StartColumn, area.EndRow, area.EndColumn);
		}
	}
}
