/*
 * Layers the pivot table's style elements (row subheadings, grand total rows and columns and their
 * header cells) onto `_mainStyleCache`, a grid of style indices into `pivotStyles`, and also adds
 * explicit pivot formats for the whole table or for one row. Each styling pass picks a rectangle
 * of cache cells. For each cell it sets `BorderCopyOptions` through
 * `SetHBorderCopyOptions`/`SetVBorderCopyOptions`, so outer and inner edges differ. It then copies
 * the cell's current style, merges the element into it with `CmfHelper.ApplyTableStyleElement`,
 * keeps the returned border state in `mainStyleBorders` and stores the new index from
 * `pivotStyles.Add`. Each pass builds on what earlier passes left in a cell, so the order of calls
 * decides which element wins. Rows are told apart by the strings in `rowStyleProp`, such as
 * "rowsubtotalN", "blank" and "rowsubtitleA+B".
 */
using System;
using Aspose.Cells.Tables;
using Aspose.Cells.FormulaModel;

namespace Aspose.Cells.Pivot
{
	internal partial class PivotStyleCalculator
	{
		// styles for rowsubtotals header, start from level 1
		private void HandleComplexRowSubHeadingStyle(Style firstHeadStyle, Style firstAllStyle, Style firstTailStyle, Style secondHeadStyle, Style secondAllStyle, Style secondTailStyle, Style thirdHeadStyle, Style thirdAllStyle, Style thirdTailStyle, Style lastHeadStyle, Style lastTailStyle)
		{
			// Nothing is done unless row headers are styled and there are at least two row fields.
			// A single field has no outer level to head.
			if (showPivotStyleRowHeader && rowFieldsCount > 1)
			{
				// `num` is the first cache row below the header area. Cache row j maps to
				// `rowStyleProp[j - num]`.
				int num = m_PivotTable.firstDataRow - m_PivotTable._row;
				int num2 = (int)(mainStyleCacheRowCount - 1);


				// Grand total rows at the bottom are left out of the range. There are
				// `dataFieldsCount` of them when data fields sit on the row axis and one
				// otherwise.
				if (m_PivotTable.ShowColumnGrandTotals)
				{
					if (multiDataType == PivotFieldType.Row)
					{
						if (rowFieldsCount > 1)
						{
							num2 -= dataFieldsCount;
						}
					}
					else
					{
						num2--;
					} 
					 
				}

				// `num3` is the cache column of the current tabular field's band. `num4` is the
				// first row that band covers and moves down one row per outline field met.
				int num3 = 0;
				int num4 = num;
				// The last row field is skipped because it has no subheading level of its own.
				for (int i = 0; i < rowFieldsCount - 1; i++)
				{
					PivotField pivotField = m_PivotTable.RowFields[i];
					// A field not in outline form fills its own column, so it gets a vertical band
					// of its level's head style.
					if (!pivotField.ShowInOutlineForm)
					{
						Style result = null;
						int styleAttr = 0;
						object[] curRowSubHeadingStyleElement = GetCurRowSubHeadingStyleElement(i, new Style[3]
						{
							firstHeadStyle, secondHeadStyle, thirdHeadStyle
						});
						if (curRowSubHeadingStyleElement != null)
						{
							result = (Style)curRowSubHeadingStyleElement[0];
							styleAttr = (int)curRowSubHeadingStyleElement[1];
						}
						// A level with no head style defined is skipped.
						if (result == null)
						{
							continue;
						}
						int num5 = -1;
						bool flag = false;
						int num6 = num4;
						int last = num2;
						// The band is cut into segments at rows that end this level: a
						// "rowsubtotalN" row with N at or above this level (N <= i+1), or a
						// "blank" row. Those rows stay unstyled, and each segment gets its own
						// outer top and bottom border.
						for (int j = num4; j <= num2; j++)
						{
							// The row after a look-ahead hit is the break row itself; it is
							// skipped, and the next segment starts after it.
							if (flag)
							{
								flag = false;
								continue;
							}
							// A break was seen, so a new segment starts at `num5`, and its end is
							// open until the next break is found.
							if (num5 != -1)
							{
								num6 = num5;
								last = num2;
								num5 = -1;
							}
							string text = (string)rowStyleProp[j - num];
							if (text != null)
							{
								int num7;
								if (text.StartsWith("rowsubtotal"))
								{
									// For example "rowsubtotal2" gives 2. At i = 0 (level 1) that
									// row is styled, but at i = 1 it breaks the segment.
									num7 = int.Parse(text.Substring("rowsubtotal".Length));
									if (num7 <= i + 1)
									{
										num5 = j + 1;
										continue;
									}
								}
								else if (text.StartsWith("blank"))
								{
									num5 = j + 1;
									continue;
								}
							}
							// Looking one row ahead lets the current row be marked as the
							// segment's last row before its borders are set.
							if (j < num2)
							{
								text = (string)rowStyleProp[j + 1 - num];
								int num7;
								if (text != null)
								{
									if (text.StartsWith("rowsubtotal"))
									{
										num7 = int.Parse(text.Substring("rowsubtotal".Length));
										if (num7 <= i + 1)
										{
											flag = true;
											num5 = j + 2;
											last = j;
										}
									}
									else if (text.StartsWith("blank"))
									{
										flag = true;
										num5 = j + 2;
										last = j;
									}
								}
							}
							BorderCopyOptions borderCopyOptions = new BorderCopyOptions();
							// For a segment of rows 3 to 5: row 3 gets the outer top and inner
							// bottom, row 4 gets both inner edges, and row 5 gets the inner top
							// and outer bottom. Left and right are always outer because the band
							// is one column wide.
							SetHBorderCopyOptions(borderCopyOptions, j, num6, last);
							borderCopyOptions.IsLeft = true;
							borderCopyOptions.IsRight = true;
							Style defaultInitStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[j, num3]);
							mainStyleBorders[j, num3] = CmfHelper.ApplyTableStyleElement(defaultInitStyle, result, borderCopyOptions, styleAttr, mainStyleBorders[j, num3]);
							m_PivotTable._mainStyleCache[j, num3] = m_PivotTable.pivotStyles.Add(defaultInitStyle);
						}
						num3++;
					}
					else
					{
						// An outline field does not get a column band; it shifts the start row
						// down. Only a non-compact one takes its own column.
						num4++;
						if (!pivotField.ShowCompact)
						{
							num3++;
						}
					}
				}
				// Second pass over subtitle rows. For example "rowsubtitle1+2" lists the 1-based
				// levels of fields whose captions are on that row.
				for (int k = num; k <= num2; k++)
				{
					string text2 = (string)rowStyleProp[k - num];
					if (text2 != null && text2.StartsWith("rowsubtitle"))
					{
						int[] array = ConvertStringArrayToIntArray(text2.Substring("rowsubtitle".Length).Split('+'));
						for (int l = 0; l < array.Length; l++)
						{
							// The subheading column is found by counting the earlier fields that
							// take a column of their own.
							int num8 = GetRowSubheadingColumn(array[l] - 1);
							// The innermost level gets the last head style in its column and the
							// last tail style in the table's last column, both with attribute 27.
							if (array[l] == rowFieldsCount)
							{
								if (lastHeadStyle != null)
								{
									BorderCopyOptions borderCopyOptions2 = new BorderCopyOptions();
									borderCopyOptions2.IsTop = true;
									borderCopyOptions2.IsBottom = true;
									borderCopyOptions2.IsLeft = true;
									borderCopyOptions2.IsRight = true;
									Style defaultInitStyle2 = GetDefaultInitStyle(m_PivotTable._mainStyleCache[k, num8]);
									mainStyleBorders[k, num8] = CmfHelper.ApplyTableStyleElement(defaultInitStyle2, lastHeadStyle, borderCopyOptions2, 27, mainStyleBorders[k, num8]);
									m_PivotTable._mainStyleCache[k, num8] = m_PivotTable.pivotStyles.Add(defaultInitStyle2);
								}
								if (lastTailStyle != null)
								{
									BorderCopyOptions borderCopyOptions3 = new BorderCopyOptions();
									borderCopyOptions3.IsTop = true;
									borderCopyOptions3.IsBottom = true;
									borderCopyOptions3.IsLeft = true;
									borderCopyOptions3.IsRight = true;
									Style defaultInitStyle3 = GetDefaultInitStyle(m_PivotTable._mainStyleCache[k, mainStyleCacheColumnCount - 1]);
									mainStyleBorders[k, mainStyleCacheColumnCount - 1] = CmfHelper.ApplyTableStyleElement(defaultInitStyle3, lastTailStyle, borderCopyOptions3, 27, mainStyleBorders[k, mainStyleCacheColumnCount - 1]);
									m_PivotTable._mainStyleCache[k, mainStyleCacheColumnCount - 1] = m_PivotTable.pivotStyles.Add(defaultInitStyle3);
								}
							}
							else
							{
								PivotField pivotField2 = m_PivotTable.RowFields[array[l] - 1];
								// Tabular fields were already handled by the band pass, so only
								// outline fields are styled here.
								if (!pivotField2.ShowInOutlineForm)
								{
									continue;
								}
								Style result2 = null;
								int styleAttr2 = 0;
								// Every level except the last one listed only gets its head style
								// at its column. The last level listed also gets the full-row
								// style and the tail style.
								if (l != array.Length - 1)
								{
									object[] curRowSubHeadingStyleElement2 = GetCurRowSubHeadingStyleElement(array[l] - 1, new Style[3]
									{
										firstHeadStyle, secondHeadStyle, thirdHeadStyle
									});
									if (curRowSubHeadingStyleElement2 != null)
									{
										result2 = (Style)curRowSubHeadingStyleElement2[0];
										styleAttr2 = (int)curRowSubHeadingStyleElement2[1];
									}
									if (result2 != null)
									{
										BorderCopyOptions borderCopyOptions4 = new BorderCopyOptions();
										borderCopyOptions4.IsTop = true;
										borderCopyOptions4.IsBottom = true;
										borderCopyOptions4.IsLeft = true;
										borderCopyOptions4.IsRight = true;
										Style defaultInitStyle4 = GetDefaultInitStyle(m_PivotTable._mainStyleCache[k, num8]);
										mainStyleBorders[k, num8] = CmfHelper.ApplyTableStyleElement(defaultInitStyle4, result2, borderCopyOptions4, styleAttr2, mainStyleBorders[k, num8]);
										m_PivotTable._mainStyleCache[k, num8] = m_PivotTable.pivotStyles.Add(defaultInitStyle4);
									}
									result2 = null;
									continue;
								}
								object[] curRowSubHeadingStyleElement3 = GetCurRowSubHeadingStyleElement(array[l] - 1, new Style[3]
								{
									firstAllStyle, secondAllStyle, thirdAllStyle
								});
								if (curRowSubHeadingStyleElement3 != null)
								{
									result2 = (Style)curRowSubHeadingStyleElement3[0];
									styleAttr2 = (int)curRowSubHeadingStyleElement3[1];
								}
								if (result2 != null)
								{
									// The row style runs to the last column. If every later field
									// is tabular, it stops at the column before the first data
									// column, taken relative to the table's left column.
									int num9 = (int)(mainStyleCacheColumnCount - 1);
									if (IsAllFollowRowFieldsTableStyle(array[l] - 1))
									{
										num9 = m_PivotTable.firstDataCol - 1 - m_PivotTable._column;
									}
									for (int m = num8; m <= num9; m++)
									{
										BorderCopyOptions borderCopyOptions5 = new BorderCopyOptions();
										// Vertical options give an outer left edge at the
										// subheading column and an outer right edge at the end,
										// with inner edges between.
										SetVBorderCopyOptions(borderCopyOptions5, m, num8, num9);
										borderCopyOptions5.IsTop = true;
										borderCopyOptions5.IsBottom = true;
										Style defaultInitStyle5 = GetDefaultInitStyle(m_PivotTable._mainStyleCache[k, m]);
										mainStyleBorders[k, m] = CmfHelper.ApplyTableStyleElement(defaultInitStyle5, result2, borderCopyOptions5, styleAttr2, mainStyleBorders[k, m]);
										m_PivotTable._mainStyleCache[k, m] = m_PivotTable.pivotStyles.Add(defaultInitStyle5);
									}
									result2 = null;
								}
								object[] curRowSubHeadingStyleElement4 = GetCurRowSubHeadingStyleElement(array[l] - 1, new Style[3]
								{
									firstHeadStyle, secondHeadStyle, thirdHeadStyle
								});
								if (curRowSubHeadingStyleElement4 != null)
								{
									result2 = (Style)curRowSubHeadingStyleElement4[0];
									styleAttr2 = (int)curRowSubHeadingStyleElement4[1];
								}
								if (result2 != null)
								{
									BorderCopyOptions borderCopyOptions6 = new BorderCopyOptions();
									borderCopyOptions6.IsTop = true;
									borderCopyOptions6.IsBottom = true;
									borderCopyOptions6.IsLeft = true;
									borderCopyOptions6.IsRight = true;
									Style defaultInitStyle6 = GetDefaultInitStyle(m_PivotTable._mainStyleCache[k, num8]);
									mainStyleBorders[k, num8] = CmfHelper.ApplyTableStyleElement(defaultInitStyle6, result2, borderCopyOptions6, styleAttr2, mainStyleBorders[k, num8]);
									m_PivotTable._mainStyleCache[k, num8] = m_PivotTable.pivotStyles.Add(defaultInitStyle6);

									// Report5 autoformat without a 2007 style: when the next row
									// is not a subtitle row, the head cell's look is spread across
									// the rest of the row.
									if (!m_PivotTable._isSet07Style && m_PivotTable.AutoFormatType == PivotTableAutoFormatType.Report5)
									{
										if (k + 1 - num < rowStyleProp.Count)
										{
											if (((string)rowStyleProp[k + 1 - num] ?? "").IndexOf("rowsubtitle") == -1)
											{
												int num10 = 0;
												
												// One merged style is built from the first column
												// right of the head and then reused, so every filled
												// cell takes that column's alignment.
												for (int col = num8 + 1; col < mainStyleCacheColumnCount; col++)
												{
													if (num10 == 0)
													{
														Style item2 = GetDefaultInitStyle(m_PivotTable._mainStyleCache[k, col]);
														TextAlignmentType horizontalAlignment = item2.HorizontalAlignment;
														TextAlignmentType verticalAlignment = item2.VerticalAlignment;
														Style value = m_PivotTable.pivotStyles[m_PivotTable._mainStyleCache[k, num8]];
														item2.InnerCopy(value,null);
														item2.HorizontalAlignment = horizontalAlignment;
														item2.VerticalAlignment = verticalAlignment;
														num10 = m_PivotTable.pivotStyles.Add(item2);
													}
													m_PivotTable._mainStyleCache[k, col] = num10;
												}
											}
										}
									}
								}
								result2 = null;
								object[] curRowSubHeadingStyleElement5 = GetCurRowSubHeadingStyleElement(array[l] - 1, new Style[3]
								{
									firstTailStyle, secondTailStyle, thirdTailStyle
								});
								if (curRowSubHeadingStyleElement5 != null)
								{
									result2 = (Style)curRowSubHeadingStyleElement5[0];
									styleAttr2 = (int)curRowSubHeadingStyleElement5[1];
								}
								if (result2 != null)
								{
									BorderCopyOptions borderCopyOptions7 = new BorderCopyOptions();
									borderCopyOptions7.IsTop = true;
									borderCopyOptions7.IsBottom = true;
									borderCopyOptions7.IsLeft = true;
									borderCopyOptions7.IsRight = true;
									Style defaultInitStyle7 = GetDefaultInitStyle(m_PivotTable._mainStyleCache[k, mainStyleCacheColumnCount - 1]);
									mainStyleBorders[k, mainStyleCacheColumnCount - 1] = CmfHelper.ApplyTableStyleElement(defaultInitStyle7, result2, borderCopyOptions7, styleAttr2, mainStyleBorders[k, mainStyleCacheColumnCount - 1]);
									m_PivotTable._mainStyleCache[k, (int)(mainStyleCacheColumnCount - 1)] = m_PivotTable.pivotStyles.Add(defaultInitStyle7);
									result2 = null;
									if (!m_PivotTable._isSet07Style)
									{
										// report6 need to handle 
										if (m_PivotTable.AutoFormatType == PivotTableAutoFormatType.Report6)
										{
											// Report6 autoformat without a 2007 style copies the
											// tail cell's index across the columns from
											// `firstDataCol - num8` up to the one before the last.
											int limitIndex = m_PivotTable.firstDataCol - num8;
											for (int n = limitIndex; n < mainStyleCacheColumnCount - 1; n++)
											{
												m_PivotTable._mainStyleCache[k, n] = m_PivotTable._mainStyleCache[k, (int)(mainStyleCacheColumnCount - 1)];
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Styles the grand total column block on the right with attribute 28. It spans from below
		/// the header row (row 1, or row 0 when there are no column fields) to the last row.
		/// </summary>
		private void HandleGrandTotalColumn(Style style)
		{
			if (m_PivotTable.ShowRowGrandTotals)
			{
				// When the only column field is the data field, the block is skipped.
				if (columnFieldsCount == 1 && m_PivotTable.ColumnFields[0].IsPivotDataField)
				{
					return;
				}
				int num = 1;
				if (columnFieldsCount == 0)
				{
					num = 0;
				}
				int num2 = (int)(mainStyleCacheRowCount - 1);
				int num3 = (int)(mainStyleCacheColumnCount - 1);
				int num4 = num3;
				// With data fields on the column axis and several column fields, the block is the
				// last `dataFieldsCount` columns. For example, 10 columns and 3 data fields give
				// columns 7 to 9.
				if (multiDataType == PivotFieldType.Column)
				{
					if (columnFieldsCount > 1)
					{
						num4 = num4 - dataFieldsCount + 1;
					}
				}
				for (int i = num; i <= num2; i++)
				{
					for (int j = num4; j <= num3; j++)
					{
						BorderCopyOptions borderCopyOptions = new BorderCopyOptions();
						// Both border setters are applied, so the outer border goes around the
						// whole block and the edges between its cells are inner.
						SetHBorderCopyOptions(borderCopyOptions, i, num, num2);
						SetVBorderCopyOptions(borderCopyOptions, j, num4, num3);
						Style defaultInitStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[i, j]);
						mainStyleBorders[i, j] = CmfHelper.ApplyTableStyleElement(defaultInitStyle, style, borderCopyOptions, 28, mainStyleBorders[i, j]);
						m_PivotTable._mainStyleCache[i, j] = m_PivotTable.pivotStyles.Add(defaultInitStyle);
					}
				}
			}
		}

		/// <summary>
		/// Styles only the header row cells of the grand total column block, using the same column
		/// range as `HandleGrandTotalColumn`.
		/// </summary>
		private void HandleGrandTotalColumnHeaderCell(Style style)
		{
			if (m_PivotTable.ShowRowGrandTotals)
			{
				if (columnFieldsCount == 1 && m_PivotTable.ColumnFields[0].IsPivotDataField)
				{
					return;
				}
				int num = 1;
				if (columnFieldsCount == 0)
				{
					num = 0;
				}
				int num2 = (int)(mainStyleCacheColumnCount - 1);
				int num3 = num2;
				if (multiDataType == PivotFieldType.Column)
				{
					if (columnFieldsCount > 1)
					{
						num3 = num3 - dataFieldsCount + 1;
					}
				}
				// Top and bottom are set to outer because the header is one row high.
				for (int i = num3; i <= num2; i++)
				{
					BorderCopyOptions borderCopyOptions = new BorderCopyOptions();
					SetVBorderCopyOptions(borderCopyOptions, i, num3, num2);
					borderCopyOptions.IsTop = true;
					borderCopyOptions.IsBottom = true;
					Style defaultInitStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[num, i]);
					mainStyleBorders[num, i] = CmfHelper.ApplyTableStyleElement(defaultInitStyle, style, borderCopyOptions, 28, mainStyleBorders[num, i]);
					m_PivotTable._mainStyleCache[num, i] = m_PivotTable.pivotStyles.Add(defaultInitStyle);
				}
			}
		}

		/// <summary>
		/// Styles the first cache column of the grand total rows with attribute 29.
		/// </summary>
		private void HandleGrandTotalRowHeadCell(Style style)
		{
			if (m_PivotTable.ShowColumnGrandTotals)
			{
				if (rowFieldsCount == 1 && m_PivotTable.RowFields[0].IsPivotDataField)
				{
					return;
				}
				// With no row fields and several data fields, nothing is styled.
				if (rowFieldsCount == 0 && dataFieldsCount > 1)
				{
					return;
				}
				int num = (int)(mainStyleCacheRowCount - 1);
				int num2 = num;
				// When the data fields are on the row axis and there are several column fields,
				// the grand total covers the last `dataFieldsCount` rows; in every other case it
				// is only the last row.
				if (multiDataType == PivotFieldType.Row)
				{
					if (columnFieldsCount > 1)
					{
						num2 = num2 - dataFieldsCount + 1;
					}
				}
				int limit = 0;
				for (int i = num2; i <= num; i++)
				{
					BorderCopyOptions borderCopyOptions = new BorderCopyOptions();
					SetHBorderCopyOptions(borderCopyOptions, i, num2, num);
					borderCopyOptions.IsLeft = true;
					borderCopyOptions.IsRight = true;
					Style defaultInitStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[i, limit]);
					mainStyleBorders[i, limit] = CmfHelper.ApplyTableStyleElement(defaultInitStyle, style, borderCopyOptions, 29, mainStyleBorders[i, limit]);
					m_PivotTable._mainStyleCache[i, limit] = m_PivotTable.pivotStyles.Add(defaultInitStyle);
				}
			}
		}

		/// <summary>
		/// Styles the full width of the grand total rows with attribute 29, over the same row range
		/// as `HandleGrandTotalRowHeadCell`.
		/// </summary>
		private void HandleGrandTotalRow(Style style)
		{
			if (m_PivotTable.ShowColumnGrandTotals)
			{
				if (rowFieldsCount == 1 && m_PivotTable.RowFields[0].IsPivotDataField)
				{
					return;
				}
				if (rowFieldsCount == 0 && dataFieldsCount > 1)
				{
					return;
				}
				int num = 0;
				int num2 = (int)(mainStyleCacheColumnCount - 1);
				int num3 = (int)(mainStyleCacheRowCount - 1);
				int num4 = num3;
				if (multiDataType == PivotFieldType.Row)
				{
					if (columnFieldsCount > 1)
					{
						num4 = num4 - dataFieldsCount + 1;
					}
				}
				// The outer loop runs over columns and the inner loop over rows, so the cache is
				// indexed `[j, i]`.
				for (int i = num; i <= num2; i++)
				{
					for (int j = num4; j <= num3; j++)
					{
						BorderCopyOptions borderCopyOptions = new BorderCopyOptions();
						SetVBorderCopyOptions(borderCopyOptions, i, num, num2);
						SetHBorderCopyOptions(borderCopyOptions, j, num4, num3);
						Style defaultInitStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[j, i]);
						mainStyleBorders[j, i] = CmfHelper.ApplyTableStyleElement(defaultInitStyle, style, borderCopyOptions, 29, mainStyleBorders[j, i]);
						m_PivotTable._mainStyleCache[j, i] = m_PivotTable.pivotStyles.Add(defaultInitStyle);
					}
				}
			}
		}

		/// <summary>
		/// Returns true when no row field from `index` up to the second-to-last is in outline form.
		/// The last field is not checked, and an index past that range gives true.
		/// </summary>
		private bool IsAllFollowRowFieldsTableStyle(int index)
		{
			for (int i = index; i < rowFieldsCount - 1; i++)
			{
				PivotField pivotField = m_PivotTable.RowFields[i];
				if (pivotField.ShowInOutlineForm)
				{
					return false;
				}
			}
			return true;
		}


		/// <summary>
		/// Counts the row fields before `rowFieldIndex` that take a column of their own. A non-data
		/// field in compact outline form does not count, and neither does the data field when the
		/// table's data is both outline and compact. For example, with fields compact-outline A,
		/// tabular B and C, index 2 gives column 1.
		/// </summary>
		private int GetRowSubheadingColumn(int rowFieldIndex)
		{
			int num = 0;
			// Indexes past the last field are clamped to the last field.
			if (rowFieldIndex >= rowFieldsCount)
			{
				rowFieldIndex = rowFieldsCount - 1;
			}
			for (int i = 0; i < rowFieldIndex; i++)
			{
				PivotField pivotField = m_PivotTable.RowFields[i];
				if (!(pivotField.ShowInOutlineForm && pivotField.ShowCompact && !pivotField.IsPivotDataField) && (!pivotField.IsPivotDataField || !m_PivotTable.IsOutlineData || !m_PivotTable.IsCompactData))
				{
					num++;
				}
			}
			return num;
		}

		/// <summary>
		/// Counts the earlier fields that share a column in compact outline form, which is the
		/// complement of `GetRowSubheadingColumn`'s test. This gives how deep the field is
		/// indented.
		/// </summary>
		private int GetRowSubheadingIndentLevel(int rowFieldIndex)
		{
			int num = 0;
			if (rowFieldIndex >= rowFieldsCount)
			{
				rowFieldIndex = rowFieldsCount - 1;
			}
			for (int i = rowFieldIndex - 1; i >= 0; i--)
			{
				PivotField pivotField = m_PivotTable.RowFields[i];
				if ((!pivotField.IsPivotDataField && pivotField.ShowInOutlineForm && pivotField.ShowCompact) || (pivotField.IsPivotDataField && m_PivotTable.IsOutlineData && m_PivotTable.IsCompactData))
				{
					num++;
				}
			}
			return num;
		}
		/// <summary>
		/// Maps a 0-based field level to one of the three styles with its attribute: 0, 1 and 2
		/// give 25, 26 and 27. Deeper levels alternate between the second and third, so 3 gives 26
		/// and 4 gives 27. The returned style may be null.
		/// </summary>
		private object[] GetCurRowSubHeadingStyleElement(int index, Style[] elements)
		{
			Style obj = null;
			int num = 0;
			if (index == 0)
			{
				obj = elements[0];
				num = 25;
			}
			else if (index == 1)
			{
				obj = elements[1];
				num = 26;
			}
			else if (index == 2)
			{
				obj = elements[2];
				num = 27;
			}
			else
			{
				int num2 = index % 2;
				if (num2 == 1)
				{
					obj = elements[1];
					num = 26;
				}
				else
				{
					obj = elements[2];
					num = 27;
				}
			}
			return new object[2]
			{
				obj,
				num
			};
		}
		/// <summary>
		/// Returns null for a null or empty array. `int.Parse` throws on any non-numeric part.
		/// </summary>
		private int[] ConvertStringArrayToIntArray(string[] strArr)
		{
			if (strArr == null || strArr.Length == 0)
			{
				return null;
			}
			int num = strArr.Length;
			int[] array = new int[num];
			for (int i = 0; i < num; i++)
			{
				array[i] = int.Parse(strArr[i]);
			}
			return array;
		}
		/// <summary>
		/// Clears the four horizontal flags, then marks outer edges at the range ends and inner
		/// edges where the cell faces another cell in the range. With start 2 and end 4: row 2 gets
		/// top and inner bottom, row 3 gets both inner edges, and row 4 gets inner top and bottom.
		/// A one-row range gets both outer edges.
		/// </summary>
		private void SetHBorderCopyOptions(BorderCopyOptions option, int curPos, int start, int end)
		{
			option.IsTop = false;
			option.IsBottom = false;
			option.IsHTop = false;
			option.IsHBottom = false;
			if (curPos == start)
			{
				option.IsTop = true;
				if (curPos == end)
				{
					option.IsBottom = true;
				}
				else
				{
					option.IsHBottom = true;
				}
			}
			else if (curPos == end)
			{
				option.IsBottom = true;
				option.IsHTop = true;
			}
			else
			{
				option.IsHBottom = true;
				option.IsHTop = true;
			}
		}

		/// <summary>
		/// Same scheme as `SetHBorderCopyOptions` for left and right edges across a column range.
		/// </summary>
		private void SetVBorderCopyOptions(BorderCopyOptions option, int curPos, int start, int end)
		{
			option.IsLeft = false;
			option.IsRight = false;
			option.IsVLeft = false;
			option.IsVRight = false;
			if (curPos == start)
			{
				option.IsLeft = true;
				if (curPos == end)
				{
					option.IsRight = true;
				}
				else
				{
					option.IsVRight = true;
				}
			}
			else if (curPos == end)
			{
				option.IsRight = true;
				option.IsVLeft = true;
			}
			else
			{
				option.IsVLeft = true;
				option.IsVRight = true;
			}
		}

		/// <summary>
		/// Adds one format covering the whole table, labels and data. The style is registered in
		/// the workbook's dxf list and referenced by its index.
		/// </summary>
		internal void FormatAll(Style style)
		{
			PivotTableFormat pivotTableFormat = new PivotTableFormat(m_PivotTable._formats);
			m_PivotTable._formats.Add(pivotTableFormat);
			pivotTableFormat.DxfId = Sheets.Dxfs.Add(style);
			PivotArea pivotArea = pivotTableFormat.PivotArea;
			pivotArea.OnlyData = false;
			pivotArea.OnlyLabel = false;
			pivotArea.RuleType = PivotAreaType.All;
			CreateFormat(pivotTableFormat);
		}

		/// <summary>
		/// Adds a format for the pivot line at `rowIndex`. Tables without row fields are ignored.
		/// </summary>
		internal void FormatRow(int rowIndex, Style style)
		{
			if (m_PivotTable.RowFields == null || m_PivotTable.RowFields.Count == 0)
			{
				return;
			}
			// Line nodes are built on first use: a single-calculation context is created, the
			// nodes and ranges are made, the context is disposed, and the post-calculation steps
			// are run.
			if (rowSxLiNodesForFormat == null || columnSxLiNodesForFormat == null)
			{
				FormulaCalcRelInfo calcRelInfo = new FormulaCalcRelInfo(pivotCalculator.sheet, FormulaProcessType.CalcSingle, new CalculationOptions());
				pivotCalculator.InitNodes(calcRelInfo);
				pivotCalculator.CreateRanges();
				calcRelInfo.Dispose();
				SetNecessaryAttributes();
				pivotCalculator.DoAfterCalculating();
			}
			// `rowIndex` is expected to be at or after `firstDataRow`. Rows past the last line are
			// ignored.
			int num = rowIndex - m_PivotTable.firstDataRow;
			if (num < rowSxLiNodesForFormat.Count)
			{
				PivotTableFormat pivotTableFormat = new PivotTableFormat(m_PivotTable._formats);
				m_PivotTable._formats.Add(pivotTableFormat);
				pivotTableFormat.DxfId = Sheets.Dxfs.Add(style);
				PivotArea pivotArea = pivotTableFormat.PivotArea;
				pivotArea.OnlyData = false;
				pivotArea.OnlyLabel = false;
				PivotLine line = rowSxLiNodesForFormat[num];
				// A grand total line is marked as including the row grand total. When it holds a
				// single item with several data fields on the axis, a data field filter is added.
				if (line.Type == SxLiItemType.GrandTotal)
				{
					pivotArea.IsRowGrandIncluded = true;
					if (line.ItemCount == 1 && line.IsMultiDataOnAxis)
					{
						AddSxFiltForDataField(pivotArea, line);
					}
				}
				else
				{
					// Other lines get one filter per item, pairing row field i's base index with
					// the item index `line[i]`. Data lines are also flagged as data.
					for (int i = 0; i < line.ItemCount; i++)
					{
						PivotAreaFilter pivotAreaFilter = new PivotAreaFilter();
						pivotArea._filters.Add(pivotAreaFilter);
						pivotAreaFilter.BaseFieldIndex = (ushort)m_PivotTable.RowFields[i].BaseIndex;
						if (line.Type == SxLiItemType.Data)
						{
							pivotAreaFilter.IsData = true;
						}
						pivotAreaFilter.ItemIndexes.Add(line[i]);
					}
				}
				CreateFormat(pivotTableFormat);
			}
		}
	}
}
