/*
 * Applies a criteria test to a cached block of cells whose values are split by kind: sorted
 * strings, ints and doubles with parallel index arrays, per-constant index lists in
 * mConstsIndices, and a bit mask mFlags recording which kinds occur. GetCriteriaDataWrapper picks
 * an IndicesCollector shaped like the requested sub-range and feeds it the positions of matching
 * cells, kind by kind. It then wraps the positions as a boolean range, or collapses to one
 * constant boolean when a single kind settles every cell. Numeric criteria go through AddNumeric,
 * which turns comparison tokens into index runs over the sorted int and double arrays using binary
 * search and the tolerant FindDouble. SeekString does the same over strings but reports each hit
 * to a MatchedSeeker and stops when the seeker asks. The IFormulaCalcNode helpers return null when
 * the collector holds the answer, and a boolean node when the whole block resolves to one value.
 */
using Aspose.Cells.Collections;
using Aspose.Cells.CellsSs;
using System;
namespace Aspose.Cells.FormulaModel
{
	internal partial class CriteriaRangeCacheBuilder
	{
		private partial class CriteriaRangeCacheSingle : CriteriaRangeCache
		{
			/// <summary>
			/// Reports to the seeker each cached string that satisfies the criteria. It returns
			/// true as soon as seeker.Stop is set after a hit, and false once the candidates run
			/// out. Lookups binary-search mStringData, with mStringIndices parallel to it, and the
			/// search key is uppercased when ApplicableForCaseInSensitive is set.
			/// </summary>
			private bool SeekString(Criteria criteria, MatchedSeeker seeker, FormulaCalcRelInfo relInfo)
			{
				string[] finiteMatchedString;
				bool flag;
				if (criteria.KeyType == FormulaNodeType.String)
				{
					CriteriaString criteriaString = (CriteriaString)(object)criteria;
					int num;
					if (criteriaString.Matcher.IsRegex)
					{
						// A regex cannot use the sort order, so every entry is tested, scanning
						// from the last entry back.
						for (int num2 = mStringData.Length - 1; num2 > -1; num2--)
						{
							if (((Aspose.Cells.CellsSs.IStringMatcher)criteriaString.Matcher).Match(mStringData[num2]) && seeker.GetMatchByDataIndex(mStringIndices[num2]))
							{
								seeker.LastMatchedValue = new FormulaCalcNodeString(mStringData[num2]);
								if (seeker.Stop)
								{
									return true;
								}
							}
						}
						return false;
					}
					// A plain key is binary-searched. A negative result is the complement of the
					// insertion point, which the cases below turn into range bounds.
					num = System.Array.BinarySearch((System.Array)mStringData, ApplicableForCaseInSensitive ? criteriaString.Matcher.Key.ToUpper() : criteriaString.Matcher.Key);
					switch (criteria.TokenId)
					{
						// Token 11 reports only an exact hit, and the return value is whatever
						// seeker.Stop says after it.
						case 11:
							if (num > -1 && seeker.GetMatchByDataIndex(mStringIndices[num]))
							{
								seeker.LastMatchedValue = new FormulaCalcNodeString(mStringData[num]);
								return seeker.Stop;
							}
							return false;
						// Token 14 hands the raw search result, hit or complemented miss, to
						// SeekStringDeny.
						case 14:
							return SeekStringDeny(seeker, num);
						// Token 13 seeks entries sorted strictly after the key. A hit at 3 starts
						// at 4; a miss with insertion point 3 (num = -4) starts at 3.
						case 13:
							num = ((num >= 0) ? (num + 1) : (-num - 1));
							if (num < mStringData.Length)
							{
								return SeekString(seeker, num, mStringIndices.Length);
							}
							return false;
						// Token 12 includes the key itself, so a hit keeps its own position as the
						// start.
						case 12:
							if (num < 0)
							{
								num = -num - 1;
							}
							if (num < mStringData.Length)
							{
								return SeekString(seeker, num, mStringIndices.Length);
							}
							return false;
						// Token 9 seeks the entries before the key, from 0 up to but excluding its
						// position. With the key at position 0 there is nothing to seek.
						case 9:
							if (num < 0)
							{
								num = -num - 1;
							}
							if (num > 0)
							{
								return SeekString(seeker, 0, num);
							}
							return false;
						// Token 10 also includes the key, so a hit at 3 gives the range 0 to 4.
						case 10:
							num = ((num >= 0) ? (num + 1) : (-num - 1));
							if (num > 0)
							{
								return SeekString(seeker, 0, num);
							}
							return false;
					}
				}
				// Other key types and other token ids fall through to the criteria's finite sets,
				// and after those to a full scan.
				finiteMatchedString = criteria.FiniteMatchedString;
				flag = ApplicableForCaseInSensitive;
				if (finiteMatchedString != null)
				{
					// Each listed string is looked up on its own, and a string absent from the
					// cache is skipped.
					foreach (string item in finiteMatchedString)
					{
						int num3 = System.Array.BinarySearch((System.Array)mStringData, flag ? item.ToUpper() : item);
						if (num3 > -1 && seeker.GetMatchByDataIndex(mStringIndices[num3]))
						{
							seeker.LastMatchedValue = new FormulaCalcNodeString(mStringData[num3]);
							if (seeker.Stop)
							{
								return true;
							}
						}
					}
					return false;
				}
				finiteMatchedString = criteria.FiniteDeniedString;
				if (finiteMatchedString != null)
				{
					if (finiteMatchedString.Length == 1)
					{
						// A single denied string goes to SeekStringDeny with its raw search
						// result.
						return SeekStringDeny(seeker, System.Array.BinarySearch(mStringData, flag ? finiteMatchedString[0].ToUpper() : finiteMatchedString[0]));
					}
					// The cached positions of the denied strings are sorted, and the gaps between
					// them are sought from the top down. With 10 entries and denied positions 3
					// and 7, the ranges 8–10, 4–7 and 0–3 are sought, skipping 7 and 3.
					IntArrayList intArrayList = new IntArrayList(System.Math.Min(4, finiteMatchedString.Length));
					foreach (string text in finiteMatchedString)
					{
						int num4 = System.Array.BinarySearch((System.Array)mStringData, flag ? text.ToUpper() : text);
						if (num4 > -1)
						{
							intArrayList.Add(num4);
						}
					}
					if (intArrayList.Count > 0)
					{
						int[] dataBuffer = intArrayList.DataBuffer;
						System.Array.Sort((System.Array)dataBuffer, 0, intArrayList.Count);
						int num5 = mStringData.Length;
						int num6 = intArrayList.Count - 1;
						while (num6 > -1)
						{
							int num7 = dataBuffer[num6] + 1;
							// A denied entry at the current upper bound leaves no gap above it, so
							// the bound just drops past it. This also covers adjacent denied
							// entries.
							if (num7 == num5)
							{
								num5--;
							}
							else
							{
								if (SeekString(seeker, num7, num5))
								{
									return true;
								}
								num5 = num7 - 1;
							}
							num6--;
						}
						// This is the gap below the lowest denied entry.
						if (num5 > 0)
						{
							return SeekString(seeker, 0, num5);
						}
						return false;
					}
					// None of the denied strings is cached, so every cached string qualifies.
					if (SeekAllString(seeker))
					{
						return true;
					}
					return false;
				}
				// With no finite set, each string is wrapped as a node and tested with
				// criteria.Match directly.
				for (int num8 = mStringData.Length - 1; num8 > -1; num8--)
				{
					FormulaCalcNodeString formulaCalcNodeString = new FormulaCalcNodeString(mStringData[num8]);
					if (criteria.Match((IFormulaCalcNode)(object)formulaCalcNodeString) && seeker.GetMatchByDataIndex(mStringIndices[num8]))
					{
						seeker.LastMatchedValue = formulaCalcNodeString;
						if (seeker.Stop)
						{
							return true;
						}
					}
				}
				return false;
			}

			/// <summary>
			/// Builds the boolean result of applying the criteria to the rowCount by colCount
			/// sub-range at (rowOffset, colOffset) within the cached mRowCount by mColCount block.
			/// Positions are flat row-major indices, so cell (r, c) is r * mColCount + c.
			/// </summary>
			internal override IRangeDataWrapperFormulaNode GetCriteriaDataWrapper(Criteria criteria, FormulaCalcRelInfo relInfo, int rowOffset, int colOffset, int rowCount, int colCount)
			{
				CriteriaRangeCacheBuilder.IndicesCollector result;
				// The collector follows the shape of the sub-range. Whole rows give a full, head
				// or flat-span collector; for example, colCount 3, rowOffset 2 and rowCount 4 give
				// positions 6 to 18. A slice of a single-row block becomes a column span, and any
				// other rectangle a general sub-block.
				if (colOffset == 0 && colCount == mColCount)
				{
					if (rowOffset == 0)
					{
						if (rowCount == mRowCount)
						{
							result = new CriteriaRangeCacheBuilder.IndicesCollectorAll(mShareValueIndices, rowCount * colCount);
						}
						else
						{
							result = new CriteriaRangeCacheBuilder.IndicesCollectorHeadPart(mShareValueIndices, rowCount * colCount);
						}
					}
					else
					{
						result = new CriteriaRangeCacheBuilder.IndicesCollector1D(mShareValueIndices, rowOffset * colCount, (rowOffset + rowCount) * colCount);
					}
				}
				else if (mRowCount == 1)
				{
					result = new CriteriaRangeCacheBuilder.IndicesCollector1D(mShareValueIndices, colOffset, colOffset + colCount);
				}
				else
				{
					result = new CriteriaRangeCacheBuilder.IndicesCollectorSub(mShareValueIndices, rowOffset, colOffset, rowCount, colCount, mColCount);
				}
				// Bits 0 to 14 mark which error values occur, each with its index list in
				// mConstsIndices under the same number. If one error bit is the only bit set, the
				// whole block is that error and one constant boolean answers every cell.
				if ((mFlags & 0x7FFF) != 0)
				{
					for (int num = 14; num > -1; num--)
					{
						if (mFlags == 1 << num)
						{
							return new RangeDataWrapperEmpty(FormulaNodeBoolean.GetInstance(criteria.Match(FormulaNodeError.GetBySequence(num))), RefMode.Value, FormulaNodeType.Function, rowCount, colCount);
						}
						if ((mFlags & (1 << num)) != 0 && criteria.Match(FormulaNodeError.GetBySequence(num)))
						{
							result.AddSortedIndices(mConstsIndices[num]);
						}
					}
				}
				// Bit 15 marks empty cells, bit 16 TRUE and bit 17 FALSE, and each follows the
				// error pattern. When it is the only kind, a constant is returned; otherwise its
				// positions are added when the criteria accept it.
				if (mFlags == 32768)
				{
					return new RangeDataWrapperEmpty(FormulaNodeBoolean.GetInstance(criteria.Match(FormulaCalcNodeNull.Instance)), RefMode.Value, FormulaNodeType.Function, rowCount, colCount);
				}
				if ((mFlags & 0x8000) != 0 && criteria.Match(FormulaCalcNodeNull.Instance))
				{
					result.AddSortedIndices(mConstsIndices[INDEX_NULL]);
				}
				if (mFlags == 65536)
				{
					return new RangeDataWrapperEmpty(FormulaNodeBoolean.GetInstance(criteria.Match(FormulaNodeBoolean.TrueInstance)), RefMode.Value, FormulaNodeType.Function, rowCount, colCount);
				}
				if ((mFlags & 0x10000) != 0 && criteria.Match(FormulaNodeBoolean.TrueInstance))
				{
					result.AddSortedIndices(mConstsIndices[16]);
				}
				if (mFlags == 131072)
				{
					return new RangeDataWrapperEmpty(FormulaNodeBoolean.GetInstance(criteria.Match(FormulaNodeBoolean.FalseInstance)), RefMode.Value, FormulaNodeType.Function, rowCount, colCount);
				}
				if ((mFlags & 0x20000) != 0 && criteria.Match(FormulaNodeBoolean.FalseInstance))
				{
					result.AddSortedIndices(mConstsIndices[INDEX_FALSE]);
				}
				if (criteria.MatchAllNumber)
				{
					// -12582913 is every bit except the int (0x400000) and double (0x800000) bits.
					// A zero result therefore means the block holds only numbers, and all of them
					// match.
					if ((mFlags & -12582913) == 0)
					{
						return new RangeDataWrapperEmpty(FormulaNodeBoolean.TrueInstance, RefMode.Value, FormulaNodeType.Function, rowCount, colCount);
					}
					if ((mFlags & 0x400000) != 0)
					{
						result.AddSortedData(mIntIndices);
					}
					if ((mFlags & 0x800000) != 0)
					{
						result.AddSortedData(mDoubleIndices);
					}
				}
				else if (!criteria.DenyAllNumber && (mFlags & 0xC00000) != 0)
				{
					// AddNumeric runs only when numbers occur and the criteria do not reject all
					// of them. A non-null node from it means the whole block resolved to that
					// value.
					IFormulaCalcNode result2 = AddNumeric(result, criteria, relInfo);
					if (result2 != null)
					{
						return new RangeDataWrapperEmpty(result2, RefMode.Value, FormulaNodeType.Function, rowCount, colCount);
					}
				}
				// 0x1000000 marks strings, so a block holding only strings that all match becomes
				// constant TRUE.
				if (criteria.MatchAllString)
				{
					if (mFlags == 16777216)
					{
						return new RangeDataWrapperEmpty(FormulaNodeBoolean.TrueInstance, RefMode.Value, FormulaNodeType.Function, rowCount, colCount);
					}
					if ((mFlags & 0x1000000) != 0)
					{
						result.AddSortedData(mStringIndices);
					}
				}
				else if (!criteria.DenyAllString && (mFlags & 0x1000000) != 0)
				{
					// Otherwise AddString adds the matching string positions.
					AddString(result, criteria, relInfo);
				}
				// 0x40000 marks default-valued cells, which are not collected but passed as the
				// bounds at INDEX_DEFAULT_START and INDEX_DEFAULT_END. When mDefault matches, the
				// collected hits are combined with those cells rather than returned alone.
				if ((mFlags & 0x40000) != 0 && criteria.Match(mDefault))
				{
					if (mFlags == 262144)
					{
						return new RangeDataWrapperEmpty(FormulaNodeBoolean.TrueInstance, RefMode.Value, FormulaNodeType.Function, rowCount, colCount);
					}
					if (result.Count < 1)
					{
						return GetWrapperOfFragment(rowOffset, colOffset, rowCount, colCount, mConstsIndices[INDEX_DEFAULT_START], mConstsIndices[INDEX_DEFAULT_END], FormulaNodeBoolean.TrueInstance, FormulaNodeBoolean.FalseInstance);
					}
					return CombineWithDefault(result.ResultBuffer, result.Count, rowOffset, colOffset, rowCount, colCount, FormulaNodeBoolean.TrueInstance, FormulaNodeBoolean.FalseInstance);
				}
				// With no hits, every cell is FALSE.
				if (result.Count < 1)
				{
					return new RangeDataWrapperEmpty(FormulaNodeBoolean.FalseInstance, RefMode.Value, FormulaNodeType.Function, rowCount, colCount);
				}
				int[] array = result.ResultBuffer;
				// A single hit becomes an isolated TRUE cell, its flat position split into row and
				// column relative to the sub-range. For example, position 9 with mColCount 4 and
				// no offset is row 2, column 1.
				if (result.Count == 1)
				{
					int num2 = array[0];
					return new RangeDataWrapperIsolated(RefMode.Value, FormulaNodeType.Function, FormulaNodeBoolean.TrueInstance, FormulaNodeBoolean.FalseInstance, rowCount, colCount, num2 / mColCount - rowOffset, num2 % mColCount - colOffset, 0, 0, booleanArray: false, transposed: false, crossDirect: false);
				}
				// The collector's buffer can be longer than its count, so it is trimmed to exactly
				// Count entries before being handed to a wrapper.
				if (result.Count < array.Length)
				{
					int[] array2 = new int[result.Count];
					System.Array.Copy(array, 0, array2, 0, array2.Length);
					array = array2;
				}
				// A single-row or single-column block uses the 1D wrapper along the dimension that
				// varies. Any other block uses the 2D wrapper with the full block size and the
				// offsets.
				if (mRowCount == 1)
				{
					return new RangeDataWrapperDataIndices1D(RefMode.Value, FormulaNodeType.Function, FormulaNodeBoolean.FalseInstance, FormulaNodeBoolean.TrueInstance, array, false, colOffset, colCount, -1, false);
				}
				if (mColCount == 1)
				{
					return new RangeDataWrapperDataIndices1D(RefMode.Value, FormulaNodeType.Function, FormulaNodeBoolean.FalseInstance, FormulaNodeBoolean.TrueInstance, array, true, rowOffset, rowCount, -1, false);
				}
				return new RangeDataWrapperDataIndices2D(RefMode.Value, FormulaNodeType.Function, FormulaNodeBoolean.FalseInstance, FormulaNodeBoolean.TrueInstance, array, mRowCount, mColCount, rowOffset, colOffset, rowCount, colCount, -1, -1, false);
			}

			/// <summary>
			/// Binary-searches the sorted mDoubleData. On a miss it also accepts the entries on
			/// either side of the insertion point when CalcMath.IsEqual treats them as equal to dv,
			/// so a key that differs only by rounding still hits. Otherwise it returns the
			/// complemented insertion point as Array.BinarySearch does, so callers decode both
			/// results the same way.
			/// </summary>
			private int FindDouble(double dv)
			{
				int num = System.Array.BinarySearch(mDoubleData, dv);
				if (num > -1)
				{
					return num;
				}
				num = -num - 1;
				if (num < mDoubleData.Length)
				{
					if (CalcMath.IsEqual(mDoubleData[num], dv))
					{
						return num;
					}
					if (num > 0 && CalcMath.IsEqual(mDoubleData[num - 1], dv))
					{
						return num - 1;
					}
				}
				else if (CalcMath.IsEqual(mDoubleData[num - 1], dv))
				{
					return num - 1;
				}
				return -num - 1;
			}

			/// <summary>
			/// Handles an equality criterion with a numeric key. A block of only ints, or only
			/// doubles, with a single entry yields one boolean for all cells. Otherwise the
			/// matching entry's positions, if any, are added and null is returned; an int key is
			/// looked up only among ints and a non-int key only among doubles.
			/// </summary>
			private IFormulaCalcNode AddNumericMatch(IndicesCollector collector, CriteriaNumber cn)
			{
				if (mFlags == 4194304 && mIntData.Length == 1)
				{
					return FormulaNodeBoolean.GetInstance(cn.IsIntKey && mIntData[0] == cn.IntKeyValue);
				}
				if (mFlags == 8388608 && mDoubleData.Length == 1)
				{
					return FormulaNodeBoolean.GetInstance(!cn.IsIntKey && CalcMath.IsEqual(mDoubleData[0], cn.KeyValue));
				}
				if (cn.IsIntKey)
				{
					if ((mFlags & 0x400000) != 0)
					{
						int num = System.Array.BinarySearch(mIntData, cn.IntKeyValue);
						if (num > -1)
						{
							collector.Add(mIntIndices[num]);
						}
					}
				}
				else if ((mFlags & 0x800000) != 0)
				{
					int num2 = FindDouble(cn.KeyValue);
					if (num2 > -1)
					{
						collector.Add(mDoubleIndices[num2]);
					}
				}
				return null;
			}

			/// <summary>
			/// Handles a not-equal criterion. Besides the single-entry shortcuts, every entry of
			/// the other numeric kind is added whole, because an int key is compared only with int
			/// entries and a double key only with doubles. The entries of the same kind are then
			/// added in two runs around the found one, or whole when the key is absent.
			/// </summary>
			private IFormulaCalcNode AddNumericDeny(IndicesCollector collector, CriteriaNumber cn)
			{
				if (mFlags == 4194304 && mIntData.Length == 1)
				{
					if (cn.IsIntKey)
					{
						return FormulaNodeBoolean.GetInstance(mIntData[0] != cn.IntKeyValue);
					}
					return FormulaNodeBoolean.TrueInstance;
				}
				if (mFlags == 8388608 && mDoubleData.Length == 1)
				{
					if (!cn.IsIntKey)
					{
						return FormulaNodeBoolean.GetInstance(!CalcMath.IsEqual(mDoubleData[0], cn.KeyValue));
					}
					return FormulaNodeBoolean.TrueInstance;
				}
				if (cn.IsIntKey)
				{
					if ((mFlags & 0x800000) != 0)
					{
						collector.AddSortedData(mDoubleIndices);
						if ((mFlags & 0x400000) == 0)
						{
							return null;
						}
					}
					// With ints [2,5,9] and key 5 the hit is at 1, so runs 0–1 and 2–3 are added,
					// leaving out 5.
					int num = System.Array.BinarySearch(mIntData, cn.IntKeyValue);
					if (num < 0)
					{
						collector.AddSortedData(mIntIndices);
					}
					else
					{
						if (num > 0)
						{
							collector.AddSortedData(mIntIndices, 0, num);
						}
						num++;
						if (num < mIntIndices.Length)
						{
							collector.AddSortedData(mIntIndices, num, mIntIndices.Length);
						}
					}
				}
				else
				{
					if ((mFlags & 0x400000) != 0)
					{
						collector.AddSortedData(mIntIndices);
						if ((mFlags & 0x800000) == 0)
						{
							return null;
						}
					}
					int num2 = FindDouble(cn.KeyValue);
					if (num2 < 0)
					{
						collector.AddSortedData(mDoubleIndices);
					}
					else
					{
						if (num2 > 0)
						{
							collector.AddSortedData(mDoubleIndices, 0, num2);
						}
						num2++;
						if (num2 < mDoubleIndices.Length)
						{
							collector.AddSortedData(mDoubleIndices, num2, mDoubleIndices.Length);
						}
					}
				}
				return null;
			}

			/// <summary>
			/// Does the same as the CriteriaNumber overload, for a bare value from a finite set.
			/// CriteriaNumber.GetIntFlag decides the lookup: zero sends dv to the doubles, and a
			/// flag of 24 compares the int one above the truncated value.
			/// </summary>
			private IFormulaCalcNode AddNumericMatch(IndicesCollector collector, double dv)
			{
				int intFlag = CriteriaNumber.GetIntFlag(dv);
				if (mFlags == 4194304 && mIntData.Length == 1)
				{
					if (intFlag != 0)
					{
						return FormulaNodeBoolean.GetInstance(mIntData[0] == ((intFlag == 24) ? ((int)dv + 1) : ((int)dv)));
					}
					return FormulaNodeBoolean.FalseInstance;
				}
				if (mFlags == 8388608 && mDoubleData.Length == 1)
				{
					if (intFlag == 0)
					{
						return FormulaNodeBoolean.GetInstance(CalcMath.IsEqual(mDoubleData[0], dv));
					}
					return FormulaNodeBoolean.FalseInstance;
				}
				if (intFlag != 0)
				{
					if ((mFlags & 0x400000) != 0)
					{
						int num = System.Array.BinarySearch(mIntData, (intFlag == 24) ? ((int)dv + 1) : ((int)dv));
						if (num > -1)
						{
							collector.Add(mIntIndices[num]);
						}
					}
				}
				else if ((mFlags & 0x800000) != 0)
				{
					int num2 = FindDouble(dv);
					if (num2 > -1)
					{
						collector.Add(mDoubleIndices[num2]);
					}
				}
				return null;
			}

			/// <summary>
			/// Not-equal counterpart of the overload above, with the same int and double split and
			/// the same two-run exclusion of the found entry.
			/// </summary>
			private IFormulaCalcNode AddNumericDeny(IndicesCollector collector, double dv)
			{
				int intFlag = CriteriaNumber.GetIntFlag(dv);
				if (mFlags == 4194304 && mIntData.Length == 1)
				{
					if (intFlag == 0)
					{
						return FormulaNodeBoolean.TrueInstance;
					}
					return FormulaNodeBoolean.GetInstance(mIntData[0] != ((intFlag == 24) ? ((int)dv + 1) : ((int)dv)));
				}
				if (mFlags == 8388608 && mDoubleData.Length == 1)
				{
					if (intFlag != 0)
					{
						return FormulaNodeBoolean.TrueInstance;
					}
					return FormulaNodeBoolean.GetInstance(!CalcMath.IsEqual(mDoubleData[0], dv));
				}
				if (intFlag != 0)
				{
					if ((mFlags & 0x800000) != 0)
					{
						collector.AddSortedData(mDoubleIndices);
						if ((mFlags & 0x400000) == 0)
						{
							return null;
						}
					}
					int num = System.Array.BinarySearch(mIntData, (intFlag == 24) ? ((int)dv + 1) : ((int)dv));
					if (num < 0)
					{
						collector.AddSortedData(mIntIndices);
					}
					else
					{
						if (num > 0)
						{
							collector.AddSortedData(mIntIndices, 0, num);
						}
						num++;
						if (num < mIntIndices.Length)
						{
							collector.AddSortedData(mIntIndices, num, mIntIndices.Length);
						}
					}
				}
				else
				{
					if ((mFlags & 0x400000) != 0)
					{
						collector.AddSortedData(mIntIndices);
						if ((mFlags & 0x800000) == 0)
						{
							return null;
						}
					}
					int num2 = FindDouble(dv);
					if (num2 < 0)
					{
						collector.AddSortedData(mDoubleIndices);
					}
					else
					{
						if (num2 > 0)
						{
							collector.AddSortedData(mDoubleIndices, 0, num2);
						}
						num2++;
						if (num2 < mDoubleIndices.Length)
						{
							collector.AddSortedData(mDoubleIndices, num2, mDoubleIndices.Length);
						}
					}
				}
				return null;
			}

			/// <summary>
			/// Adds every int entry from idxInt and every double entry from idxDouble to the end of
			/// its array, where -1 means that kind is absent. It first tries to settle the whole
			/// block. If both starts are at the front every number matches; if both are past the
			/// end none does. In either case, when numbers are the only kind, or the only other
			/// kind is default cells that agree, one boolean is returned.
			/// </summary>
			private IFormulaCalcNode AddNumericFrom(Criteria criteria, int idxInt, int idxDouble, IndicesCollector collector)
			{
				if (idxInt <= 0 && idxDouble <= 0)
				{
					int num = mFlags & -12582913;
					if (num == 0 || (num == 262144 && criteria.Match(mDefault)))
					{
						return FormulaNodeBoolean.TrueInstance;
					}
				}
				else if ((idxInt < 0 || idxInt >= mIntData.Length) && (idxDouble < 0 || idxDouble >= mDoubleData.Length))
				{
					int num2 = mFlags & -12582913;
					if (num2 == 0 || (num2 == 262144 && !criteria.Match(mDefault)))
					{
						return FormulaNodeBoolean.FalseInstance;
					}
				}
				if (idxInt > -1 && idxInt < mIntData.Length)
				{
					collector.AddSortedData(mIntIndices, idxInt, mIntIndices.Length);
				}
				if (idxDouble > -1 && idxDouble < mDoubleData.Length)
				{
					collector.AddSortedData(mDoubleIndices, idxDouble, mDoubleIndices.Length);
				}
				return null;
			}

			/// <summary>
			/// Mirror of AddNumericFrom for upper bounds: the entries before idxInt and idxDouble
			/// are added. Starts at the front therefore mean nothing matches, and starts past the
			/// end mean every number matches.
			/// </summary>
			private IFormulaCalcNode AddNumericTo(Criteria criteria, int idxInt, int idxDouble, IndicesCollector collector)
			{
				if (idxInt <= 0 && idxDouble <= 0)
				{
					int num = mFlags & -12582913;
					if (num == 0 || (num == 262144 && !criteria.Match(mDefault)))
					{
						return FormulaNodeBoolean.FalseInstance;
					}
				}
				else if ((idxInt < 0 || idxInt >= mIntData.Length) && (idxDouble < 0 || idxDouble >= mDoubleData.Length))
				{
					int num2 = mFlags & -12582913;
					if (num2 == 0 || (num2 == 262144 && criteria.Match(mDefault)))
					{
						return FormulaNodeBoolean.TrueInstance;
					}
				}
				if (idxInt > -1)
				{
					collector.AddSortedData(mIntIndices, 0, idxInt);
				}
				if (idxDouble > -1)
				{
					collector.AddSortedData(mDoubleIndices, 0, idxDouble);
				}
				return null;
			}

			/// <summary>
			/// Turns a numeric criterion into collected positions. A Double key with a comparison
			/// token gets a start or end index per kind, and AddNumericFrom or AddNumericTo adds
			/// the run; equality and not-equal go to the helpers above. Other criteria use the
			/// finite matched or denied sets, and without those each entry is tested with
			/// criteria.Match.
			/// </summary>
			private IFormulaCalcNode AddNumeric(IndicesCollector collector, Criteria criteria, FormulaCalcRelInfo relInfo)
			{
				if (criteria.KeyType == FormulaNodeType.Double)
				{
					switch (criteria.TokenId)
					{
						case 11:
							return AddNumericMatch(collector, (CriteriaNumber)(object)criteria);
						case 14:
							return AddNumericDeny(collector, (CriteriaNumber)(object)criteria);
						// Token 13 takes entries strictly greater than the key, so doubles start
						// after a tolerant hit or at the insertion point.
						case 13:
							{
								CriteriaNumber criteriaNumber2 = (CriteriaNumber)(object)criteria;
								double keyValue2 = criteriaNumber2.KeyValue;
								int num4 = -1;
								if ((mFlags & 0x800000) != 0)
								{
									num4 = FindDouble(keyValue2);
									num4 = ((num4 >= 0) ? (num4 + 1) : (-num4 - 1));
								}
								int num5 = -1;
								if ((mFlags & 0x400000) != 0)
								{
									// A key below or above the int range puts the int start at the
									// front or past the end without searching.
									if (keyValue2 < -2147483648.000005)
									{
										num5 = 0;
									}
									else if (keyValue2 >= 2147483647.000005)
									{
										num5 = mIntData.Length;
									}
									else if (criteriaNumber2.IsIntKey)
									{
										num5 = System.Array.BinarySearch(mIntData, criteriaNumber2.IntKeyValue);
										num5 = ((num5 >= 0) ? (num5 + 1) : (-num5 - 1));
									}
									else
									{
										// A fractional key is truncated before searching, and a
										// cached truncated value is skipped only when the key is
										// not below it. Key 5.5 with ints [3,5,7] finds 5 at 1 and
										// starts at 2, while key -2.5 finds -2 and keeps it.
										num5 = System.Array.BinarySearch(mIntData, (int)keyValue2);
										if (num5 < 0)
										{
											num5 = -num5 - 1;
										}
										else if (keyValue2 >= (double)(int)keyValue2)
										{
											num5++;
										}
									}
								}
								return AddNumericFrom(criteria, num5, num4, collector);
							}
						// Token 12 includes entries equal to the key, so hits keep their own
						// position, and a truncated int is skipped only when the key is strictly
						// above it.
						case 12:
							{
								CriteriaNumber criteriaNumber3 = (CriteriaNumber)(object)criteria;
								double keyValue3 = criteriaNumber3.KeyValue;
								int num6 = -1;
								if ((mFlags & 0x800000) != 0)
								{
									num6 = FindDouble(keyValue3);
									if (num6 < 0)
									{
										num6 = -num6 - 1;
									}
								}
								int num7 = -1;
								if ((mFlags & 0x400000) != 0)
								{
									if (keyValue3 < -2147483648.000005)
									{
										num7 = 0;
									}
									else if (keyValue3 >= 2147483647.000005)
									{
										num7 = mIntData.Length;
									}
									else if (criteriaNumber3.IsIntKey)
									{
										num7 = System.Array.BinarySearch(mIntData, criteriaNumber3.IntKeyValue);
										if (num7 < 0)
										{
											num7 = -num7 - 1;
										}
									}
									else
									{
										num7 = System.Array.BinarySearch(mIntData, (int)keyValue3);
										if (num7 < 0)
										{
											num7 = -num7 - 1;
										}
										else if (keyValue3 > (double)(int)keyValue3)
										{
											num7++;
										}
									}
								}
								return AddNumericFrom(criteria, num7, num6, collector);
							}
						// Token 9 takes the entries before the computed index. Key 5.5 with ints
						// [3,5,7] gives end 2, covering 3 and 5, while an int key of 5 gives end
						// 1, leaving 5 out.
						case 9:
							{
								CriteriaNumber criteriaNumber = (CriteriaNumber)(object)criteria;
								double keyValue = criteriaNumber.KeyValue;
								int num10 = -1;
								if ((mFlags & 0x800000) != 0)
								{
									num10 = FindDouble(keyValue);
									if (num10 < 0)
									{
										num10 = -num10 - 1;
									}
								}
								int num11 = -1;
								if ((mFlags & 0x400000) != 0)
								{
									if (keyValue < -2147483648.000005)
									{
										num11 = 0;
									}
									else if (keyValue >= 2147483647.000005)
									{
										num11 = mIntData.Length;
									}
									else if (criteriaNumber.IsIntKey)
									{
										num11 = System.Array.BinarySearch(mIntData, criteriaNumber.IntKeyValue);
										if (num11 < 0)
										{
											num11 = -num11 - 1;
										}
									}
									else
									{
										num11 = System.Array.BinarySearch(mIntData, (int)keyValue);
										if (num11 < 0)
										{
											num11 = -num11 - 1;
										}
										else if (keyValue > (double)(int)keyValue)
										{
											num11++;
										}
									}
								}
								return AddNumericTo(criteria, num11, num10, collector);
							}
						// Token 10 also keeps entries equal to the key, so a hit moves the end
						// past itself.
						case 10:
							{
								CriteriaNumber criteriaNumber4 = (CriteriaNumber)(object)criteria;
								double keyValue4 = criteriaNumber4.KeyValue;
								int num12 = -1;
								if ((mFlags & 0x800000) != 0)
								{
									num12 = FindDouble(keyValue4);
									num12 = ((num12 >= 0) ? (num12 + 1) : (-num12 - 1));
								}
								int num13 = -1;
								if ((mFlags & 0x400000) != 0)
								{
									if (keyValue4 < -2147483648.000005)
									{
										num13 = 0;
									}
									else if (keyValue4 >= 2147483647.000005)
									{
										num13 = mIntData.Length;
									}
									else if (criteriaNumber4.IsIntKey)
									{
										num13 = System.Array.BinarySearch(mIntData, criteriaNumber4.IntKeyValue);
										num13 = ((num13 >= 0) ? (num13 + 1) : (-num13 - 1));
									}
									else
									{
										num13 = System.Array.BinarySearch(mIntData, (int)keyValue4);
										if (num13 < 0)
										{
											num13 = -num13 - 1;
										}
										else if (keyValue4 >= (double)(int)keyValue4)
										{
											num13++;
										}
									}
								}
								return AddNumericTo(criteria, num13, num12, collector);
							}
					}
				}
				// Each finite matched value is added separately, and a single-entry shortcut that
				// returns a boolean ends the loop with that value.
				double[] finiteMatchedNumeric = criteria.FiniteMatchedNumeric;
				if (finiteMatchedNumeric != null)
				{
					foreach (double dv in finiteMatchedNumeric)
					{
						IFormulaCalcNode formulaCalcNode = AddNumericMatch(collector, dv);
						if (formulaCalcNode != null)
						{
							return formulaCalcNode;
						}
					}
					return null;
				}
				finiteMatchedNumeric = criteria.FiniteDeniedNumeric;
				if (finiteMatchedNumeric != null)
				{
					if (finiteMatchedNumeric.Length == 1)
					{
						return AddNumericDeny(collector, finiteMatchedNumeric[0]);
					}
					// With several denied values, the int entries and the double entries are each
					// split into runs around the denied positions found among them, the same gap
					// walk SeekString uses for strings.
					IntArrayList intArrayList = new IntArrayList(System.Math.Min(4, finiteMatchedNumeric.Length));
					if ((mFlags & 0x400000) != 0)
					{
						bool flag = false;
						foreach (double dv2 in finiteMatchedNumeric)
						{
							bool flag2;
							int num3 = 0;
							// A denied value within tolerance of its rounded-down value, or of the next
							// integer up, is looked up among the integers. Any other value sets
							// flag so that the double pass runs.
							if (NumberHelper.InIntRange(dv2))
							{
								num3 = (int)dv2;
								if (dv2 < num3 && num3 > int.MinValue)
								{
									num3--;
								}
								if (CalcMath.IsEqual(dv2, num3))
								{
									flag2 = true;
								}
								else
								{
									num3++;
									flag2 = CalcMath.IsEqual(dv2, num3);
								}
							}
							else
							{
								flag2 = false;
							}
							if (flag2)
							{
								int num = System.Array.BinarySearch(mIntData, num3);
								if (num > -1)
								{
									intArrayList.Add(num);
								}
							}
							else
							{
								flag = true;
							}
						}
						// Runs between denied int positions are added from the top down, and a
						// denied position at the current upper bound only lowers the bound.
						if (intArrayList.Count > 1)
						{
							int[] dataBuffer = intArrayList.DataBuffer;
							System.Array.Sort((System.Array)dataBuffer, 0, intArrayList.Count);
							int num4 = mIntData.Length;
							int num5 = intArrayList.Count - 1;
							while (num5 > -1)
							{
								int num6 = dataBuffer[num5] + 1;
								if (num6 == num4)
								{
									num4--;
								}
								else
								{
									collector.AddSortedData(mIntIndices, num6, num4);
									num4 = num6 - 1;
								}
								num5--;
							}
							if (num4 > 0)
							{
								collector.AddSortedData(mIntIndices, 0, num4);
							}
						}
						else if (intArrayList.Count == 1)
						{
							// If the one denied int is the only entry of the only kind present,
							// nothing matches.
							if (mFlags == 4194304 && mIntIndices.Length == 1)
							{
								return FormulaNodeBoolean.FalseInstance;
							}
							int num7 = intArrayList[0];
							if (num7 > 0)
							{
								collector.AddSortedData(mIntIndices, 0, num7);
							}
							if (num7 < mIntIndices.Length)
							{
								collector.AddSortedData(mIntIndices, num7 + 1, mIntIndices.Length);
							}
						}
						else
						{
							// When no denied int is cached, a block of only ints matches entirely;
							// otherwise all ints are added.
							if (mFlags == 4194304)
							{
								return FormulaNodeBoolean.TrueInstance;
							}
							collector.AddSortedData(mIntIndices);
						}
						// When every denied value was taken by the int pass, no double is
						// excluded, so all doubles are added and the work ends here.
						if (!flag)
						{
							if ((mFlags & 0x800000) != 0)
							{
								collector.AddSortedData(mDoubleIndices);
							}
							return null;
						}
						// The list is reused for positions in mDoubleData.
						intArrayList.Clear();
					}
					if ((mFlags & 0x800000) == 0)
					{
						return null;
					}
					// Values within tolerance of an integer were handled by the int pass and are
					// skipped. The rest are looked up among the doubles with FindDouble.
					foreach (double num8 in finiteMatchedNumeric)
					{
						if (NumberHelper.InIntRange(num8))
						{
							int num9 = (int)num8;
							if (num8 < num9 && num9 > int.MinValue)
							{
								num9--;
							}
							if (CalcMath.IsEqual(num8, num9) || CalcMath.IsEqual(num8, num9 + 1))
							{
								continue;
							}
						}
						int num = FindDouble(num8);
						if (num > -1)
						{
							intArrayList.Add(num);
						}
					}
					if (intArrayList.Count > 1)
					{
						int[] dataBuffer2 = intArrayList.DataBuffer;
						System.Array.Sort((System.Array)dataBuffer2, 0, intArrayList.Count);
						int num10 = mDoubleData.Length;
						int num11 = intArrayList.Count - 1;
						while (num11 > -1)
						{
							int num6 = dataBuffer2[num11] + 1;
							if (num6 == num10)
							{
								num10--;
							}
							else
							{
								collector.AddSortedData(mDoubleIndices, num6, num10);
								num10 = num6 - 1;
							}
							num11--;
						}
						if (num10 > 0)
						{
							collector.AddSortedData(mDoubleIndices, 0, num10);
						}
					}
					else if (intArrayList.Count == 1)
					{
						// If the one denied double is the only entry of the only kind present,
						// nothing matches.
						if (mFlags == 8388608 && mDoubleIndices.Length == 1)
						{
							return FormulaNodeBoolean.FalseInstance;
						}
						int num12 = intArrayList[0];
						if (num12 > 0)
						{
							collector.AddSortedData(mDoubleIndices, 0, num12);
						}
						if (num12 < mDoubleIndices.Length)
						{
							collector.AddSortedData(mDoubleIndices, num12 + 1, mDoubleIndices.Length);
						}
					}
					else
					{
						if (mFlags == 8388608)
						{
							return FormulaNodeBoolean.TrueInstance;
						}
						collector.AddSortedData(mDoubleIndices);
					}
					return null;
				}
				// A block of only ints or only doubles goes to another AddNumeric overload, with
				// the data wrapped as a formula array.
				if (mFlags == 4194304)
				{
					return AddNumeric(collector, criteria, new FormulaArray1DInt(mIntData), mIntIndices);
				}
				if (mFlags == 8388608)
				{
					return AddNumeric(collector, criteria, new FormulaArray1DDouble(mDoubleData), mDoubleIndices);
				}
				// A mixed block tests each int and double entry, converted to a double node, with
				// criteria.Match.
				if ((mFlags & 0x400000) != 0)
				{
					for (int num13 = mIntData.Length - 1; num13 > -1; num13--)
					{
						if (criteria.Match(new FormulaCalcNodeDouble(mIntData[num13])))
						{
							collector.Add(mIntIndices[num13]);
						}
					}
				}
				if ((mFlags & 0x800000) != 0)
				{
					for (int num14 = mDoubleData.Length - 1; num14 > -1; num14--)
					{
						if (criteria.Match(new FormulaCalcNodeDouble(mDoubleData[num14])))
						{
							collector.Add(mDoubleIndices[num14]);
						}
					}
				}
				return null;
			}
		}
	}
}
