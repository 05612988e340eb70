/*
 * Dependency gatherer that numbers each dependent formula cell in the dependent map in the order
 * it is proven, and keeps no per-range snapshots. GatherDependent marks a cell with EMPTY before
 * scanning it, so a revisit during that scan returns false and cycles stop. A cell proven
 * dependent takes the next number from the count entry, which is then incremented. GetDependents
 * turns the map into an array of cell keys ordered by those numbers, or null when none were found.
 */
using System.Collections;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
	internal class CellVisitorGatherDependentFlat : CellVisitorGatherDependent
	{
		/// <summary>
		/// Sentinel for cells that have been visited but not found dependent. Comparisons with !=
		/// on object are by reference, so only this boxed instance matches.
		/// </summary>
		internal static readonly object EMPTY = -1;

		internal CellVisitorGatherDependentFlat(int sheetIndex, int row, int col, FormulaCalcRelInfo relInfo)
			: base(sheetIndex, row, col, relInfo)
		{
		}

		internal CellVisitorGatherDependentFlat(int sheetIndex, int row, int col, FormulaCalcRelInfo relInfo, Hashtable dependentMap)
			: base(sheetIndex, row, col, relInfo, dependentMap)
		{
		}

		internal long[] GetDependents()
		{
			return GetDependents(m_DependentMap);
		}

		internal static long[] GetDependents(Hashtable dependentMap)
		{
			// For example, a count of 3 gives a 3-slot array that keys numbered 0 to 2 fill; EMPTY
			// entries are skipped by the check for values above -1.
			int num = (int)dependentMap[""];
			if (num < 1)
			{
				return null;
			}
			long[] array = new long[num];
			foreach (object key in dependentMap.Keys)
			{
				if (key != "")
				{
					int num2 = (int)dependentMap[key];
					if (num2 > -1)
					{
						array[num2] = (long)key;
					}
				}
			}
			return array;
		}

		internal override bool GatherDependent(int sheetIndex, FormulaCell fc)
		{
			long key = FormulaCell.ToKey(m_RelInfo.SheetIndex, fc.Index);
			object obj = m_DependentMap[key];
			// An earlier visit answers directly: a number means dependent, and EMPTY means not
			// dependent or still being scanned.
			if (obj != null)
			{
				return obj != EMPTY;
			}
			if (InGathering(sheetIndex, fc.CellRow, fc.CellColumn))
			{
				return false;
			}
			m_DependentMap.Add(key, EMPTY);
			if (GatherDependentOfFormulaBin(sheetIndex, fc))
			{
				// The number may already have been assigned during the scan if the cell belongs to
				// an array formula handled by SetGatheredArrayFormula.
				if (m_DependentMap[key] == EMPTY)
				{
					int num = (int)m_DependentMap[""];
					m_DependentMap[key] = num;
					m_DependentMap[""] = num + 1;
				}
				return true;
			}
			return false;
		}

		protected override void SetGatheringArrayFormula(long[] fcKeys)
		{
			// Pre-marks the array's cells, so reaching them during the header's scan returns false
			// instead of scanning them again.
			foreach (long key in fcKeys)
			{
				if (!m_DependentMap.ContainsKey(key))
				{
					m_DependentMap.Add(key, EMPTY);
				}
			}
		}

		protected override void SetGatheredArrayFormula(long[] fcKeys, bool isDependent)
		{
			if (!isDependent)
			{
				return;
			}
			// Each array cell takes consecutive numbers, continuing from the current count.
			int num = (int)m_DependentMap[""];
			foreach (long key in fcKeys)
			{
				m_DependentMap[key] = num++;
			}
			m_DependentMap[""] = num;
		}

		/// <summary>
		/// This variant keeps no range snapshots, so memoised ranges replay nothing.
		/// </summary>
		protected override object MarkRange()
		{
			return null;
		}

		protected override object GetDependentsInRange(object mark)
		{
			return null;
		}

		protected override void SetDependentsInRange(object dependents)
		{
		}

		protected override void SetDependentsInRange(object dependents, CellArea ca)
		{
		}
	}
}
