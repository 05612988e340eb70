/*
 * Reads a lookup range once through the cursor and indexes it block by block. Integer-valued
 * numbers, other numbers and strings go into sorted key arrays, while nulls, booleans and errors
 * go into position chains. Cells equal to the sought value, and positions the cursor jumps over,
 * become runs. BuildCore drives the scan through the helper methods, which share the builder's
 * fields and size their arrays from RemainingCells. A finished block becomes a ValueResult when
 * GetUniformValue finds one value, or else a SnapshotResult that takes the arrays, so per-block
 * state is reset only after that. Several blocks are gathered into a CompositeResult, and the
 * nested cursors, collectors and buffers read the sorted lists.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Aspose.Cells
{
	/// <summary>
	/// Indexes the cells of a lookup range by value so that matches can be located without rescanning the range.
	/// </summary>
	internal sealed class RangeBuilder
	{
		/// <summary>
		/// TypeChains slots for null, TRUE and FALSE cells. Error cells use the slot returned by
		/// their agsp(), and slots 18 and 19 hold the match runs, so GetUniformValue and
		/// SnapshotResult scan slots 17 down to 0 for type chains.
		/// </summary>
		private const int NullSlot = 15;
		private const int TrueSlot = 16;
		private const int FalseSlot = 17;

		/// <summary>
		/// Sorted integer keys. For each key the position entry holds either one block position
		/// (zero or more) or -(n + 1), which names SharedChains[n] when the key occurs more than
		/// once. Only the first NumberIndexCount entries are valid.
		/// </summary>
		internal int NumberIndexCount;
		internal int[] NumberIndexKeys;
		internal int[] NumberIndexPositions;
		/// <summary>
		/// Same scheme for numbers not stored as integer keys. Keys that DoubleMath.AlmostEqual
		/// treats as equal share one entry.
		/// </summary>
		internal int DoubleIndexCount;
		internal double[] DoubleIndexKeys;
		internal int[] DoubleIndexPositions;
		/// <summary>
		/// Same scheme for string cells. Keys are upper-cased when the search is case-insensitive.
		/// </summary>
		internal int StringIndexCount;
		internal string[] StringIndexKeys;
		internal int[] StringIndexPositions;
		/// <summary>Position lists per slot; slots 18 and 19 hold the starts and ends of runs equal to the sought value.</summary>
		internal int[][] TypeChains;
		/// <summary>
		/// The value being sought, normalized by BuildCore. A string criterion may become its
		/// upper-case form or a NumberValue, and a near-integer number is replaced by the exact
		/// integer.
		/// </summary>
		internal FormulaValue2 SearchValue;
		/// <summary>
		/// Cells of the current block not yet indexed. It still counts the cell being indexed,
		/// because it is decremented only after indexing, and it caps how far each array grows.
		/// </summary>
		internal int RemainingCells;
		/// <summary>
		/// Lists of positions for keys seen more than once. In the builder, element 0 holds the
		/// count and ascending positions follow; SnapshotResult keeps copies without that count.
		/// </summary>
		internal int[][] SharedChains;
		/// <summary>
		/// Number of chains in use. It is reset per block, and AddSharedChain reallocates the outer
		/// array whenever it is zero.
		/// </summary>
		internal int SharedChainCount;
		public RangeBuilder()
		{
		}

		/// <summary>
		/// Runs one scan on a fresh builder, so no index state carries over between calls.
		/// </summary>
		internal static CellEntry2 Build(Cursor2 cursor, EvalContext3 context, int row, int column, Aspose.Cells.CellArea area, bool treatAsText, bool caseSensitive)
		{
			RangeBuilder builder = new RangeBuilder();
			return builder.BuildCore(cursor, context, row, column, area, treatAsText, caseSensitive);
		}

		/// <summary>
		/// Normalizes the criterion and decides the block layout. It then reads one cell per pass,
		/// fills positions skipped since the last cell with match runs, and indexes the cell by its
		/// type.
		/// </summary>
		private CellEntry2 BuildCore(Cursor2 cursor, EvalContext3 context, int row, int column, Aspose.Cells.CellArea area, bool treatAsText, bool caseSensitive)
		{
			int position, doubleIndex, stringIndex, numberIndex, columnCount;
			System.Collections.ArrayList parts;
			FormulaValue2 value;
			int blockRows, blockStart;
			bool hasError, parsedNumbers;
			int intValue;
			ExportException error;
			int blockEnd;
			bool criteriaIsNumeric;
			string text;
			int splitPosition, tailPosition, blockCells;
			bool isInteger;
			int k;
			string criteriaText;
			int criteriaInt;
			double number;
			bool singleBlock, skip;
			CellEntry2[] results;
			bool criteriaIsInteger = false;
			hasError = false;
			error = null;
			// The criterion comes from cursor.pcs(). Unless zja() holds, it is evaluated through
			// context.alww or through nql(context) before use.
			SearchValue = cursor.pcs();

			if (!SearchValue.zja())
			{
				if (SearchValue.nqh(context, false))
				{
					// A failure here is kept in error instead of being thrown. Every later gap or
					// tail fill rethrows it before calling AddMatchRun, so it surfaces only if
					// positions must be recorded as matches of the criterion.
					try
					{
						SearchValue = context.alww(SearchValue, false);
					}
					catch (ExportException ex)
					{
						error = ex;
						hasError = true;
					}
				}
				else
					SearchValue = SearchValue.nql(context);
			}

			criteriaIsNumeric = false;

			bool matchStrings = false;

			bool criteriaIsFractional = false;

			cursor.lpd();

			double criteriaNumber, parsedNumber, cellNumber;
			int nextPosition, cellPosition;
			string[] grownStringKeys;
			int[] grownNumberKeys;
			double[] grownDoubleKeys;
			int flags;
			bool firstBlockPending;
			NumberValue parsed;
			int[] grownStringPositions, grownNumberPositions;
			bool isNew;
			int[] grownDoublePositions;

			// With a deferred error, the scan goes on only if the cursor has a cell and lpb() is
			// zero. Otherwise the error is thrown now.
			if (hasError)
			{
				if (!cursor.lpe() || cursor.lpb() > 0)
					throw error;
			}
			else
			{
				hasError = false;

				// A string criterion. In text mode it stays a string, and criteriaIsNumeric only
				// notes that it parses as a number. Otherwise a parsable string becomes a
				// NumberValue and is matched as a number.
				if (SearchValue.nql())
				{
					criteriaText = ((StringValue2)SearchValue).bzic();
					if (treatAsText)
					{
						matchStrings = true;

						if (ValueConverter2.ParseLiteralNumber(criteriaText, context) != null)
							criteriaIsNumeric = true;
						else if (!caseSensitive)
						{
							// Case-insensitive matching upper-cases both the criterion and every
							// string cell, so the ordinal Equals at the match checks compares
							// upper-case forms. A new StringValue2 is made only when the text
							// actually changes.
							string upper = criteriaText.ToUpper();
							if (upper != criteriaText)
							{
								SearchValue = new StringValue2(upper);
							}
						}
					}
					else
					{
						NumberValue criteriaValue = ValueConverter2.ParseLiteralNumber(criteriaText, context);

						if (criteriaValue == null)
						{
							matchStrings = true;
							if (!caseSensitive)
							{
								string upper = criteriaText.ToUpper();
								if (upper != criteriaText)
								{
									SearchValue = new StringValue2(upper);
								}
							}
						}
						else
						{
							criteriaIsNumeric = true;
							SearchValue = criteriaValue;
						}
					}
				}

				// (int) truncates, so a value just below an integer also tests the next integer
				// up: 2.9999999999 truncates to 2, is not near 2, and becomes 3 if it is within
				// IsNearInteger's tolerance. A hit sets criteriaIsInteger. A miss, or a value
				// failing DoubleFormatter.stv, sets criteriaIsFractional so that AlmostEqual is
				// used instead.
				if (SearchValue.nqm())
				{
					criteriaNumber = ((NumberValue)SearchValue).aiuj();

					if (DoubleFormatter.stv(criteriaNumber))
					{
						criteriaInt = (int)criteriaNumber;

						if (DoubleMath.IsNearInteger(criteriaNumber, criteriaInt))
						{
							SearchValue = new NumberValue(criteriaInt);
							criteriaIsInteger = true;
						}
						else
						{
							criteriaInt++;

							if (DoubleMath.IsNearInteger(criteriaNumber, criteriaInt))
							{
								SearchValue = new NumberValue(criteriaInt);
								criteriaIsInteger = true;
							}
							else
							{
								criteriaIsFractional = true;
							}
						}
					}
					else
					{
						criteriaIsFractional = true;
					}
				}

				// When the cursor has no cell, the whole range is described by the criterion over
				// cursor.mob() rows. The flags then come from an empty string index.
				if (!cursor.lpe())
				{
					((ArgumentBase)cursor).moa(true);
					return new ValueResult(SearchValue, cursor.mob(), row, column, area, this.GetResultFlags(treatAsText, criteriaIsNumeric, caseSensitive));
				}
			}

			// Positions inside a block are row-major, row * columnCount + column, so a block may
			// hold at most int.MaxValue / columnCount rows. For example, with 3 columns a block
			// holds 715827882 rows, and a range with more rows is split into blocks gathered in
			// parts.
			columnCount = cursor.moc();
			parts = null;

			// When cursor.mof() or cursor.mog() holds, the range is one block whose cell count
			// comes from cursor.mod() rather than from rows times columns.
			if (cursor.mof() || cursor.mog())
			{
				blockRows = cursor.mob(); singleBlock = true;

				blockCells = cursor.mod();
			}
			else
			{
				blockRows = int.MaxValue / columnCount;
				if (blockRows < cursor.mob())
				{
					singleBlock = false;
					parts = new System.Collections.ArrayList(3);
				}
				else
				{
					singleBlock = true;
					blockRows = cursor.mob();
				}

				blockCells = blockRows * columnCount;
			}

			// Fresh per-scan state. Element 0 of each run array holds a count, hence the + 1 when
			// sizing: 2 remaining cells give 3 slots, while more than 16 cells start at 16.
			RemainingCells = blockCells;
			NumberIndexCount = 0;
			DoubleIndexCount = 0;
			StringIndexCount = 0;
			TypeChains = new int[20][];
			TypeChains[18] = new int[RemainingCells > 16 ? 16 : System.Math.Min(RemainingCells + 1, 4)];
			TypeChains[19] = new int[TypeChains[18].Length];
			// In the split layout, the first block's start is not fixed until the first cell that
			// differs from the criterion is read.
			firstBlockPending = !singleBlock;
			blockStart = 0;
			blockEnd = blockRows;
			position = 0;
			parsedNumbers = false;
			context.alwv.abaj();

			// Each pass reads one cell through cursor.pcp() and evaluates it. It then classifies
			// the cell, accounts for skipped positions, indexes the cell, and advances position
			// and RemainingCells. cursor.lpe() at the end decides whether another cell follows.
			while (true)
			{
				context.alwv.abai(100);
				isInteger = false;
				intValue = 0;
				text = null;
				bool cellParsed = false;
				value = context.alww(cursor.pcp(), false);

				// In text mode string cells are never parsed, so a numeric-looking string is
				// indexed as a string. Otherwise a parsable string is replaced by its NumberValue
				// and counted through parsedNumbers, which later selects the flags.
				if (value.nql())
				{
					if (treatAsText)
					{
						text = ((StringValue2)value).bzic();

						if (!caseSensitive)
							text = text.ToUpper();
					}
					else
					{
						parsed = ValueConverter2.ParseLiteralNumber(((StringValue2)value).bzic(), context);

						if (parsed == null)
						{
							text = ((StringValue2)value).bzic();

							if (!caseSensitive)
								text = text.ToUpper();
						}
						else
						{
							cellParsed = true;
							value = parsed;
							parsedNumber = parsed.aiuj();

							// Same near-integer test as for the criterion. An integer-valued cell
							// goes into the integer index under intValue, and any other number
							// goes into the double index.
							if (DoubleFormatter.stv(parsedNumber))
							{
								intValue = (int)parsedNumber;

								if (DoubleMath.IsNearInteger(parsedNumber, intValue))
									isInteger = true;
								else
								{
									intValue++;

									if (DoubleMath.IsNearInteger(parsedNumber, intValue))
										isInteger = true;
								}
							}
						}
					}
				}
				else if (value.nqm())
				{
					cellNumber = ((NumberValue)value).aiuj();

					if (DoubleFormatter.stv(cellNumber))
					{
						intValue = (int)cellNumber;

						if (DoubleMath.IsNearInteger(cellNumber, intValue))
							isInteger = true;
						else
						{
							intValue++;

							if (DoubleMath.IsNearInteger(cellNumber, intValue))
								isInteger = true;
						}
					}
				}

				// The value of cursor.lpa() becomes this cell's position, and positions jumped
				// over are recorded as one run of the criterion. For example, position 4 with
				// lpa() 7 adds the run [4, 7) and takes 3 off RemainingCells.
				if (singleBlock)
				{
					nextPosition = cursor.lpa();

					if (nextPosition > position)
					{
						if (hasError)
							throw error;

						AddMatchRun(position, nextPosition);
						RemainingCells -= nextPosition - position;
						position = nextPosition;
					}
				}
				else
				{
					// In the split layout, a cell equal to the criterion is skipped without moving
					// position. The gap fill at the next differing cell, or at the end, records it
					// as part of a run, which keeps adjacent matches in one run.
					skip = false;

					switch (value.nqj())
					{
						case ValueKind4.Boolean:
						case ValueKind4.Error:
						case ValueKind4.Null:

							// Null, boolean and error cells match only when they are the very
							// object held in SearchValue.
							if (Object.ReferenceEquals(SearchValue, value))
								skip = true;

							break;
						case ValueKind4.String:
							
							if (matchStrings && ((StringValue2)SearchValue).bzic().Equals(text))
								skip = true;

							break;
						case ValueKind4.Double:
							
							// An integer criterion matches integer cells with an equal intValue. A
							// fractional criterion matches non-integer cells within AlmostEqual.
							if (criteriaIsInteger)
							{
								if (isInteger && ((NumberValue)SearchValue).aiuk() == intValue)
									skip = true;
							}
							else if (criteriaIsFractional && !isInteger && DoubleMath.AlmostEqual(((NumberValue)SearchValue).aiuj(), ((NumberValue)value).aiuj()))
								skip = true;

							break;
					}

					// A skipped last cell ends the loop, and the code after the loop fills the
					// rest.
					if (skip)
					{
						if (!cursor.lpe())
							break;

						continue;
					}

					// The first differing cell fixes where the first block starts. If the
					// remaining rows fit in one block, or four times the leading row count exceeds
					// blockRows, those leading rows become a ValueResult of the criterion and the
					// block starts at the current row. Otherwise the block starts at row 0.
					if (firstBlockPending)
					{
						firstBlockPending = false;
						// Rows from the current one to the end of the range. In the first branch
						// they are turned into cells once the block bounds are set.
						RemainingCells = cursor.mob() - cursor.lpb();

						if (RemainingCells <= blockRows)
						{
							if (hasError)
								throw error;

							blockStart = cursor.lpb();

							parts.Add(new ValueResult(SearchValue, blockStart, row, column, area, this.GetResultFlags(treatAsText, criteriaIsNumeric, caseSensitive)));

							blockEnd = cursor.mob();
							RemainingCells *= columnCount;
							position = cursor.lpc();
						}
						else if (cursor.lpb() << 2 > blockRows)
						{
							// Example: with blockRows 100 and the first differing cell in row 30,
							// 30 << 2 = 120 > 100, so those 30 rows get their own ValueResult.
							if (hasError)
								throw error;

							blockStart = cursor.lpb();

							parts.Add(new ValueResult(SearchValue, blockStart, row, column, area, this.GetResultFlags(treatAsText, criteriaIsNumeric, caseSensitive)));

							blockEnd = blockStart + blockRows;
							RemainingCells = blockCells;
							position = cursor.lpc();
						}
						else
						{
							// The block keeps its leading rows, so position counts them. Row 2,
							// column 1 with 4 columns gives 9, and cells 0 to 8 become a run
							// below.
							position = cursor.lpb() * columnCount + cursor.lpc();
							RemainingCells = blockCells;
						}

						if (position > 0)
						{
							if (hasError)
								throw error;

							AddMatchRun(0, position);
							RemainingCells -= position;
						}
					}
					else if (cursor.lpb() >= blockEnd)
					{
						// The current cell lies past the block, so the block is closed. When the
						// rest of the range fits in one block, the next block ends at the range's
						// end. If that block could not start at the old blockEnd and still reach
						// the end, the closed block is cut after its last row with data, and the
						// rows in between become a ValueResult.
						if (cursor.mob() - cursor.lpb() <= blockRows)
						{
							if (cursor.mob() - blockEnd > blockRows)
							{
								if (hasError)
									throw error;

								// Rounds the closed block up to a whole row. With 4 columns and
								// position 10, 10 % 4 = 2, so cells 10 and 11 become a run and
								// splitPosition becomes 12, which is 3 rows.
								splitPosition = position % columnCount;

								if (splitPosition > 0)
								{
									splitPosition = columnCount - splitPosition + position;
									AddMatchRun(position, splitPosition);
								}
								else
									splitPosition = position;

								FormulaValue2 uniform = this.GetUniformValue(splitPosition);
								splitPosition /= columnCount;

								if (uniform != null)
									parts.Add(new ValueResult(uniform, splitPosition, row, column, area, this.GetResultFlags(treatAsText, parsedNumbers, caseSensitive)));
								else
									parts.Add(new SnapshotResult(this, splitPosition, columnCount, row, column, area, this.GetSnapshotFlags(treatAsText, parsedNumbers, criteriaIsNumeric, caseSensitive)));

								// Every cell in the rows between the cut and the current row was
								// skipped as a match or jumped over, so these rows are the
								// criterion.
								parts.Add(new ValueResult(SearchValue, cursor.lpb() - blockStart - splitPosition, row, column, area, this.GetResultFlags(treatAsText, criteriaIsNumeric, caseSensitive)));

								blockStart = cursor.lpb();
								position = cursor.lpc();
							}
							else
							{
								// Otherwise the closed block runs to blockEnd. Its unread tail
								// becomes a run, it is emitted with blockRows rows, and the next
								// block starts at blockEnd.
								if (RemainingCells > 0)
								{
									if (hasError)
										throw error;

									AddMatchRun(position, position + RemainingCells);
								}

								FormulaValue2 uniform = this.GetUniformValue(blockCells);

								if (uniform != null)
									parts.Add(new ValueResult(uniform, blockRows, row, column, area, this.GetResultFlags(treatAsText, parsedNumbers, caseSensitive)));
								else
									parts.Add(new SnapshotResult(this, blockRows, columnCount, row, column, area, this.GetSnapshotFlags(treatAsText, parsedNumbers, criteriaIsNumeric, caseSensitive)));

								blockStart = blockEnd;
								position = (cursor.lpb() - blockStart) * columnCount + cursor.lpc();
							}

							// Both branches end the next block at the range's end, so it holds
							// (mob() - blockStart) * columnCount cells.
							blockEnd = cursor.mob();
							RemainingCells = (blockEnd - blockStart) * columnCount;
						}
						else
						{
							// The rest of the range needs more than one block, so the closed block
							// is filled and emitted, and the next block spans the following
							// blockRows rows.
							if (RemainingCells > 0)
							{
								if (hasError)
									throw error;

								AddMatchRun(position, position + RemainingCells);
							}

							FormulaValue2 uniform = this.GetUniformValue(blockCells);

							if (uniform != null)
								parts.Add(new ValueResult(uniform, blockRows, row, column, area, this.GetResultFlags(treatAsText, parsedNumbers, caseSensitive)));
							else
								parts.Add(new SnapshotResult(this, blockRows, columnCount, row, column, area, this.GetSnapshotFlags(treatAsText, parsedNumbers, criteriaIsNumeric, caseSensitive)));

							blockStart = blockEnd;
							blockEnd += blockRows;
							RemainingCells = blockCells;
							position = (cursor.lpb() - blockStart) * columnCount + cursor.lpc();
						}

						// Per-block state is reset only after the closed block's result is built,
						// because SnapshotResult reads or takes over these arrays. Slots 0 to 17
						// are cleared and the run arrays reallocated; index arrays are reallocated
						// on their next first insert because their counts are zero.
						TypeChains[19] = new int[RemainingCells > 16 ? 16 : System.Math.Min(RemainingCells + 1, 4)];
						TypeChains[18] = new int[TypeChains[19].Length];
						System.Array.Clear(TypeChains, 0, 18);
						SharedChainCount = 0;
						NumberIndexCount = 0;
						DoubleIndexCount = 0;
						StringIndexCount = 0;

						// Cells of the new block before the current one all matched, so they form
						// a leading run.
						if (position > 0)
						{
							if (hasError)
								throw error;

							AddMatchRun(0, position);
							RemainingCells -= position;
						}
					}
					else
					{
						// Inside the current block, a forward jump in position means matched or
						// skipped cells, recorded as one run.
						cellPosition = (cursor.lpb() - blockStart) * columnCount + cursor.lpc();

						if (cellPosition > position)
						{
							if (hasError)
								throw error;

							AddMatchRun(position, cellPosition);
							RemainingCells -= cellPosition - position;
						}

						position = cellPosition;
					}
				}

				if (cellParsed)
				{
					parsedNumbers = true;
				}

				// Indexing step. A cell equal to the criterion adds a one-cell run, which
				// AddMatchRun merges with a run ending at this position.
				switch (value.nqj())
				{
					case ValueKind4.Null:
						
						if (Object.ReferenceEquals(SearchValue, value))
							AddMatchRun(position, position + 1);
						else
							AddToTypeChain(position, NullSlot);

						break;
					case ValueKind4.Boolean:

						if (Object.ReferenceEquals(SearchValue, value))
							AddMatchRun(position, position + 1);
						else
							AddToTypeChain(position, ((BoolValue)value).IsTrue() ? TrueSlot : FalseSlot);

						break;
					case ValueKind4.Error:

						if (Object.ReferenceEquals(SearchValue, value))
							AddMatchRun(position, position + 1);
						else
							AddToTypeChain(position, ((ErrorValue)value).agsp());

						break;
					case ValueKind4.String:

						if (matchStrings && ((StringValue2)SearchValue).bzic().Equals(text))
							AddMatchRun(position, position + 1);
						else if (StringIndexCount == 0)
						{
							// The first key allocates 16 slots, or RemainingCells capped at 4 when
							// 16 or fewer cells remain. RemainingCells still includes this cell
							// here.
							StringIndexKeys = new string[RemainingCells > 16 ? 16 : System.Math.Min(RemainingCells, 4)];
							StringIndexPositions = new int[StringIndexKeys.Length];
							StringIndexKeys[0] = text;
							StringIndexPositions[0] = position;
							StringIndexCount = 1;
						}
						else
						{
							// A repeated key turns its position entry into a chain reference. The
							// first repeat calls AddSharedChain with the stored and current
							// positions and stores -SharedChainCount, for example -3 for the third
							// chain. Later repeats decode that as -(-3) - 1 = 2 and append to it.
							stringIndex = System.Array.BinarySearch(StringIndexKeys, 0, StringIndexCount, text);

							if (stringIndex > -1)
							{
								if (StringIndexPositions[stringIndex] < 0)
									AppendToSharedChain(-StringIndexPositions[stringIndex] - 1, position);
								else
								{
									this.AddSharedChain(StringIndexPositions[stringIndex], position);
									StringIndexPositions[stringIndex] = -SharedChainCount;
								}
							}
							else
							{
								stringIndex = -stringIndex - 1;

								// When full, the arrays grow by min(count, RemainingCells), so 8
								// keys with 3 cells left grow to 11. The new key lands at the
								// BinarySearch complement while copying; otherwise later entries
								// shift right by one in place, keeping keys sorted for the next
								// search.
								if (StringIndexCount == StringIndexKeys.Length)
								{
									grownStringKeys = new string[StringIndexCount + System.Math.Min(StringIndexCount, RemainingCells)];
									grownStringPositions = new int[grownStringKeys.Length];

									if (stringIndex > 0)
									{
										System.Array.Copy(StringIndexKeys, 0, grownStringKeys, 0, stringIndex);
										System.Array.Copy(StringIndexPositions, 0, grownStringPositions, 0, stringIndex);
									}

									if (stringIndex < StringIndexCount)
									{
										System.Array.Copy(StringIndexKeys, stringIndex, grownStringKeys, stringIndex + 1, StringIndexCount - stringIndex);
										System.Array.Copy(StringIndexPositions, stringIndex, grownStringPositions, stringIndex + 1, StringIndexCount - stringIndex);
									}

									StringIndexKeys = grownStringKeys;
									StringIndexPositions = grownStringPositions;
								}
								else if (stringIndex < StringIndexCount)
								{
									System.Array.Copy(StringIndexKeys, stringIndex, StringIndexKeys, stringIndex + 1, StringIndexCount - stringIndex);
									System.Array.Copy(StringIndexPositions, stringIndex, StringIndexPositions, stringIndex + 1, StringIndexCount - stringIndex);
								}

								StringIndexKeys[stringIndex] = text;
								StringIndexPositions[stringIndex] = position;
								StringIndexCount++;
							}
						}

						break;
					case ValueKind4.Double:

						// Integer-valued numbers use the int index, with the same insert and
						// shared-chain rules as strings.
						if (isInteger)
						{
							if (criteriaIsInteger && ((NumberValue)SearchValue).aiuk() == intValue)
								AddMatchRun(position, position + 1);
							else if (NumberIndexCount == 0)
							{
								NumberIndexKeys = new int[RemainingCells > 16 ? 16 : System.Math.Min(RemainingCells, 4)];
								NumberIndexPositions = new int[NumberIndexKeys.Length];
								NumberIndexKeys[0] = intValue;
								NumberIndexPositions[0] = position;
								NumberIndexCount = 1;
							}
							else
							{
								numberIndex = System.Array.BinarySearch(NumberIndexKeys, 0, NumberIndexCount, intValue);

								if (numberIndex > -1)
								{
									if (NumberIndexPositions[numberIndex] < 0)
										AppendToSharedChain(-NumberIndexPositions[numberIndex] - 1, position);
									else
									{
										this.AddSharedChain(NumberIndexPositions[numberIndex], position);
										NumberIndexPositions[numberIndex] = -SharedChainCount;
									}
								}
								else
								{
									numberIndex = -numberIndex - 1;

									if (NumberIndexCount == NumberIndexKeys.Length)
									{
										grownNumberKeys = new int[NumberIndexCount + System.Math.Min(NumberIndexCount, RemainingCells)];
										grownNumberPositions = new int[grownNumberKeys.Length];

										if (numberIndex > 0)
										{
											System.Array.Copy(NumberIndexKeys, 0, grownNumberKeys, 0, numberIndex);
											System.Array.Copy(NumberIndexPositions, 0, grownNumberPositions, 0, numberIndex);
										}

										if (numberIndex < NumberIndexCount)
										{
											System.Array.Copy(NumberIndexKeys, numberIndex, grownNumberKeys, numberIndex + 1, NumberIndexCount - numberIndex);
											System.Array.Copy(NumberIndexPositions, numberIndex, grownNumberPositions, numberIndex + 1, NumberIndexCount - numberIndex);
										}

										NumberIndexKeys = grownNumberKeys;
										NumberIndexPositions = grownNumberPositions;
									}
									else if (numberIndex < NumberIndexCount)
									{
										System.Array.Copy(NumberIndexKeys, numberIndex, NumberIndexKeys, numberIndex + 1, NumberIndexCount - numberIndex);
										System.Array.Copy(NumberIndexPositions, numberIndex, NumberIndexPositions, numberIndex + 1, NumberIndexCount - numberIndex);
									}

									NumberIndexKeys[numberIndex] = intValue;
									NumberIndexPositions[numberIndex] = position;
									NumberIndexCount++;
								}
							}
						}
						else
						{
							number = ((NumberValue)value).aiuj();

							if (criteriaIsFractional && DoubleMath.AlmostEqual(((NumberValue)SearchValue).aiuj(), number))
								AddMatchRun(position, position + 1);
							else if (DoubleIndexCount == 0)
							{
								DoubleIndexKeys = new double[RemainingCells > 16 ? 16 : System.Math.Min(RemainingCells, 4)];
								DoubleIndexPositions = new int[DoubleIndexKeys.Length];
								DoubleIndexKeys[0] = number;
								DoubleIndexPositions[0] = position;
								DoubleIndexCount = 1;
							}
							else
							{
								// BinarySearch needs exact equality, so on a miss the keys at the
								// insertion point and just before it are checked with AlmostEqual.
								// A near key is reused, so values that differ only by rounding
								// share one entry and one chain.
								doubleIndex = System.Array.BinarySearch(DoubleIndexKeys, 0, DoubleIndexCount, number);

								if (doubleIndex < 0)
								{
									doubleIndex = -doubleIndex - 1;
									isNew = true;

									if (doubleIndex < DoubleIndexCount && DoubleMath.AlmostEqual(DoubleIndexKeys[doubleIndex], number))
										isNew = false;
									else if (doubleIndex > 0 && DoubleMath.AlmostEqual(DoubleIndexKeys[doubleIndex - 1], number))
									{
										doubleIndex--;
										isNew = false;
									}

									if (isNew)
									{
										if (DoubleIndexCount == DoubleIndexKeys.Length)
										{
											grownDoubleKeys = new double[DoubleIndexCount + System.Math.Min(DoubleIndexCount, RemainingCells)];
											grownDoublePositions = new int[grownDoubleKeys.Length];

											if (doubleIndex > 0)
											{
												System.Array.Copy(DoubleIndexKeys, 0, grownDoubleKeys, 0, doubleIndex);
												System.Array.Copy(DoubleIndexPositions, 0, grownDoublePositions, 0, doubleIndex);
											}

											if (doubleIndex < DoubleIndexCount)
											{
												System.Array.Copy(DoubleIndexKeys, doubleIndex, grownDoubleKeys, doubleIndex + 1, DoubleIndexCount - doubleIndex);
												System.Array.Copy(DoubleIndexPositions, doubleIndex, grownDoublePositions, doubleIndex + 1, DoubleIndexCount - doubleIndex);
											}

											DoubleIndexKeys = grownDoubleKeys;
											DoubleIndexPositions = grownDoublePositions;
										}
										else if (doubleIndex < DoubleIndexCount)
										{
											System.Array.Copy(DoubleIndexKeys, doubleIndex, DoubleIndexKeys, doubleIndex + 1, DoubleIndexCount - doubleIndex);
											System.Array.Copy(DoubleIndexPositions, doubleIndex, DoubleIndexPositions, doubleIndex + 1, DoubleIndexCount - doubleIndex);
										}

										DoubleIndexKeys[doubleIndex] = number;
										DoubleIndexPositions[doubleIndex] = position;
										DoubleIndexCount++;

										// A new key needs no chain work, so the switch ends here.
										// Found or near keys fall through to the chain update
										// below.
										break;
									}
								}

								if (DoubleIndexPositions[doubleIndex] < 0)
									AppendToSharedChain(-DoubleIndexPositions[doubleIndex] - 1, position);
								else
								{
									this.AddSharedChain(DoubleIndexPositions[doubleIndex], position);
									DoubleIndexPositions[doubleIndex] = -SharedChainCount;
								}
							}
						}

						break;
				}

				// position and RemainingCells advance only for indexed cells. Skipped matches are
				// accounted for by the next gap fill.
				position++;
				RemainingCells--;

				if (!cursor.lpe())
					break;
			}

			// After the scan, the unread tail of the last block becomes a run. A single block
			// becomes a ValueResult when GetUniformValue finds one value for all its cells, or a
			// SnapshotResult otherwise. In the split layout, if no differing cell was ever read,
			// the whole range is the criterion.
			if (singleBlock)
			{
				if (RemainingCells > 0)
				{
					if (hasError)
						throw error;

					AddMatchRun(position, position + RemainingCells);
				}

				FormulaValue2 uniform = this.GetUniformValue(blockCells);

				if (uniform != null)
					return new ValueResult(uniform, cursor.mob(), row, column, area, this.GetResultFlags(treatAsText, parsedNumbers, caseSensitive));
				else
					return new SnapshotResult(this, blockRows, columnCount, row, column, area, this.GetSnapshotFlags(treatAsText, parsedNumbers, criteriaIsNumeric, caseSensitive));
			}
			else if (firstBlockPending)
				return new ValueResult(SearchValue, cursor.mob(), row, column, area, this.GetResultFlags(treatAsText, parsedNumbers, caseSensitive));
			else
			{
				// The last block ends before the range does. As in the loop, it is cut after its
				// last row with data, and the trailing rows become a ValueResult of the criterion.
				if (blockEnd < cursor.mob())
				{
					if (hasError)
						throw error;

					tailPosition = position % columnCount;

					if (tailPosition > 0)
					{
						tailPosition = columnCount - tailPosition + position;
						AddMatchRun(position, tailPosition);
					}
					else
						tailPosition = position;

					FormulaValue2 uniform = this.GetUniformValue(tailPosition);
					tailPosition /= columnCount;

					if (uniform != null)
						parts.Add(new ValueResult(uniform, tailPosition, row, column, area, this.GetResultFlags(treatAsText, parsedNumbers, caseSensitive)));
					else
						parts.Add(new SnapshotResult(this, tailPosition, columnCount, row, column, area, this.GetSnapshotFlags(treatAsText, parsedNumbers, criteriaIsNumeric, caseSensitive)));

					parts.Add(new ValueResult(SearchValue, cursor.mob() - blockStart - tailPosition, row, column, area, this.GetResultFlags(treatAsText, parsedNumbers, caseSensitive)));
				}
				else
				{
					// Otherwise the last block is filled to its end and emitted. position then
					// equals its cell count, which GetUniformValue compares against.
					if (RemainingCells > 0)
					{
						if (hasError)
							throw error;

						AddMatchRun(position, position + RemainingCells);
						position += RemainingCells;
					}

					FormulaValue2 uniform = this.GetUniformValue(position);

					if (uniform != null)
						parts.Add(new ValueResult(uniform, blockEnd - blockStart, row, column, area, this.GetResultFlags(treatAsText, parsedNumbers, caseSensitive)));
					else
						parts.Add(new SnapshotResult(this, blockEnd - blockStart, columnCount, row, column, area, this.GetSnapshotFlags(treatAsText, parsedNumbers, criteriaIsNumeric, caseSensitive)));

				}

				// Combines the flags of the parts. flags starts at 3 and is replaced by a part's
				// apos whenever that value lacks a bit of the current flags. Parts with 15, 9 and
				// 15 give 3, then 9 (because 9 & 3 = 1), then 9 (because 15 & 9 = 9).
				results = new CellEntry2[parts.Count];
				flags = 3;

				for (k = 0; k < results.Length; k++)
				{
					results[k] = (CellEntry2)parts[k];

					if ((results[k].apos & flags) != flags)
						flags = results[k].apos;
				}

				return new CompositeResult(results, cursor.mob(), row, column, area, flags);
			}
		}

		/// <summary>Returns the single value shared by all cells of the block, or null when the cells differ.</summary>
		private FormulaValue2 GetUniformValue(int cellCount)
		{
			// Decides in order. One run covering [0, cellCount) means the criterion, and any other
			// run means mixed. Next, the first non-null type chain from slot 17 down decides: it
			// gives its value if it covers cellCount cells, and mixed otherwise. Last, a single
			// shared chain of cellCount positions referenced as -1 by the only key of an index
			// yields that key. A one-cell number or string block has no chain, so it gets null.
			int[] runEnds = TypeChains[19];

			if (runEnds[0] == 1 && runEnds[1] == cellCount && TypeChains[18][1] == 0)
				return SearchValue;

			// After the first test fails, any run means the criterion shares the block with other
			// values.
			if (runEnds[0] > 0)
				return null;

			for (int slot = TypeChains.Length - 3; slot > -1; slot--)
			{
				if (TypeChains[slot] != null)
				{
					int count = TypeChains[slot][0];

					if (count == cellCount)
					{
						if (slot == NullSlot)
							return NullTypeMarker.NullRef;

						if (slot == TrueSlot)
							return BoolValue.TrueInstance;

						if (slot == FalseSlot)
							return BoolValue.FalseInstance;

						// Slots not named by the constants are error slots; ErrorValue.agsm turns
						// the slot back into a value.
						return ErrorValue.agsm(slot);
					}

					if (count > 0)
						return null;
				}
			}

			// With cellCount positions in one chain, every cell shares one key. The checks below
			// find which index owns chain 0 through its -1 reference.
			if (SharedChainCount != 1 || SharedChains[0][0] != cellCount)
				return null;

			if (NumberIndexCount == 1 && NumberIndexPositions[0] == -1)
				return ValueConverter2.ToNumberFromInt(NumberIndexKeys[0]);

			if (DoubleIndexCount == 1 && DoubleIndexPositions[0] == -1)
				return ValueConverter2.ToNumberFromDouble(DoubleIndexKeys[0]);

			if (StringIndexCount == 1 && StringIndexPositions[0] == -1)
			{
				// The key is returned as indexed, so in case-insensitive mode it is the upper-case
				// form. An empty key returns StringValue2.bzhp instead of a new instance.
				if (StringIndexKeys[0] == string.Empty)
					return StringValue2.bzhp;

				return new StringValue2(StringIndexKeys[0]);
			}

			return null;
		}

		/// <summary>
		/// Starts a chain for a key seen a second time. The chain holds the earlier and current
		/// positions, with element 0 as the count. The outer array starts at min(16, max(2,
		/// RemainingCells / 4)) chains and grows by the smaller of its count and that bound. Each
		/// chain starts with min(RemainingCells + 2, 4) slots, for example 3 when this is the last
		/// cell.
		/// </summary>
		private void AddSharedChain(int firstPosition, int secondPosition)
		{
			int[][] grown;

			if (SharedChainCount == 0)
				SharedChains = new int[System.Math.Min(16, System.Math.Max(2, RemainingCells >> 2))][];
			else if (SharedChainCount == SharedChains.Length)
			{
				grown = new int[SharedChainCount + System.Math.Min(SharedChainCount, System.Math.Max(2, RemainingCells >> 2))][];
				System.Array.Copy(SharedChains, 0, grown, 0, SharedChainCount);
				SharedChains = grown;
			}

			int[] chain = new int[System.Math.Min(RemainingCells + 2, 4)];
			chain[0] = 2;
			chain[1] = firstPosition;
			chain[2] = secondPosition;
			SharedChains[SharedChainCount++] = chain;
		}

		/// <summary>
		/// Adds a position to chain chainIndex, which the caller decodes from a -(n + 1) reference.
		/// A full chain (count + 1 == length) grows by min(RemainingCells + 1, length), and the old
		/// length becomes the new count. For example, a chain of length 4 holding 3 positions
		/// becomes count 4, with the new position at index 4.
		/// </summary>
		private void AppendToSharedChain(int chainIndex, int position)
		{
			int[] chain = SharedChains[chainIndex];

			if (chain[0] + 1 < chain.Length)
			{
				chain[0]++;
				chain[chain[0]] = position;
			}
			else
			{
				int[] grown = new int[chain.Length + System.Math.Min(RemainingCells + 1, chain.Length)];
				System.Array.Copy(chain, 1, grown, 1, chain.Length - 1);
				grown[0] = chain.Length;
				grown[chain.Length] = position;
				SharedChains[chainIndex] = grown;
			}
		}

		/// <summary>
		/// Adds bit 4 to flags when withStrings is set and the string index holds at least one key.
		/// </summary>
		private int GetValueFlags(int flags, bool withStrings)
		{
			if (withStrings && StringIndexCount > 0)
				return 4 | flags;

			return flags;
		}

		/// <summary>
		/// Picks flags from whether the string index has keys. Without strings the result is 13, or
		/// 15 in text mode or for a non-numeric criterion. With strings it starts from 4 if
		/// case-sensitive or 8 if not, then adds 2 in text mode or 1 for a numeric criterion, or 3
		/// when not numeric. A case-insensitive, numeric, non-text search therefore gives 9.
		/// </summary>
		private int GetResultFlags(bool treatAsText, bool numeric, bool caseSensitive)
		{
			if (StringIndexCount < 1)
				return 13 | (treatAsText || !numeric ? 2 : 0);

			int kind = caseSensitive ? 4 : 8;

			if (numeric)
				return kind | (treatAsText ? 2 : 1);

			return kind | 1 | 2;
		}

		/// <summary>
		/// Like GetResultFlags, but parsed cells also count. With strings and not in text mode,
		/// only 1 is added when a string cell was parsed as a number, or when a numeric criterion
		/// has runs in this block; otherwise 3 is added. Without strings, 2 is added in text mode,
		/// or when neither the criterion nor any cell was numeric.
		/// </summary>
		private int GetSnapshotFlags(bool treatAsText, bool parsedNumbers, bool criteriaIsNumeric, bool caseSensitive)
		{
			if (StringIndexCount < 1)
				return 13 | (treatAsText || (!criteriaIsNumeric && !parsedNumbers) ? 2 : 0);

			int kind = caseSensitive ? 4 : 8;

			if (treatAsText)
				return kind | 2;

			if (parsedNumbers || (criteriaIsNumeric && TypeChains[19][0] > 0))
				return kind | 1;

			return kind | 1 | 2;
		}

		/// <summary>Records that the cells from <paramref name="start"/> up to <paramref name="end"/> hold the sought value.</summary>
		private void AddMatchRun(int start, int end)
		{
			// A run that starts where the last run ends extends it: [0, 3) followed by [3, 5)
			// gives one run [0, 5), while [7, 8) then opens a second run. BuildCore adds runs in
			// rising position order within a block, so both lists stay sorted.
			int[] runEnds = TypeChains[19];
			int count = runEnds[0];

			if (count == 0)
			{
				runEnds[0] = 1;
				runEnds[1] = end;
				TypeChains[18][1] = start;
			}
			else if (runEnds[count] == start)
				runEnds[count] = end;
			else
			{
				count++;

				// When full, both arrays are reallocated at length + min(RemainingCells + 1,
				// length). Entries are copied from index 1, and the new run is stored at index
				// count.
				if (count >= runEnds.Length)
				{
					int[] grown = new int[runEnds.Length + System.Math.Min(RemainingCells + 1, runEnds.Length)];

					System.Array.Copy(runEnds, 1, grown, 1, count - 1);
					TypeChains[19] = grown;
					grown[0] = count;
					grown[count] = end;
					grown = new int[grown.Length];
					System.Array.Copy(TypeChains[18], 1, grown, 1, count - 1);
					TypeChains[18] = grown;
					grown[count] = start;
				}
				else
				{
					runEnds[0]++;
					runEnds[count] = end;
					runEnds = TypeChains[18];
					runEnds[count] = start;
				}
			}
		}


		/// <summary>
		/// Appends a position to the chain of a null, boolean or error slot. A missing chain is
		/// created with count 1 and min(RemainingCells + 1, 4) slots. A full chain grows by
		/// min(RemainingCells + 1, length), and next is both the new count and the index written.
		/// </summary>
		private void AddToTypeChain(int position, int slot)
		{
			int[] chain = TypeChains[slot];

			if (chain == null)
			{
				chain = new int[System.Math.Min(RemainingCells + 1, 4)];
				TypeChains[slot] = chain;
				chain[0] = 1;
				chain[1] = position;
			}
			else
			{
				int next = chain[0] + 1;

				if (next == chain.Length)
				{
					int[] grown = new int[chain.Length + System.Math.Min(RemainingCells + 1, chain.Length)];

					System.Array.Copy(chain, 1, grown, 1, next - 1);
					chain = grown;
					chain[0] = next;
					TypeChains[slot] = chain;
				}
				else
					chain[0]++;

				chain[next] = position;
			}
		}

		/// <summary>Result made of several consecutive block results.</summary>
		private sealed class CompositeResult : CellEntry2
		{
			/// <summary>
			/// Keeps the block results in range order, together with the range's total row count.
			/// </summary>
			private readonly int RowCount;
			private readonly CellEntry2[] Parts;
			internal CompositeResult(CellEntry2[] parts, int rowCount, int row, int column, Aspose.Cells.CellArea area, int flags) : base(row, column, area, flags)
			{
				RowCount = rowCount;
				Parts = parts;

			}
		}


		/// <summary>
		/// Moves forward to the largest matching position over rowCount full rows of stride cells,
		/// finding the last occurrence. CurrentIndex starts at -1 and cannot pass LastIndex.
		/// </summary>
		private sealed class TailCursor : RangeBuilder.RangeCursor
		{
			private readonly int LastIndex;
			internal TailCursor(int[][] sharedChains, int rowCount, int stride) : base(sharedChains, -1, stride)
			{
				LastIndex = rowCount * stride - 1;
			}
			[System.Runtime.CompilerServices.SpecialName]
			internal override bool IsAtEnd()
			{
				return CurrentIndex == LastIndex;
			}
			[System.Runtime.CompilerServices.SpecialName]
			internal override long CurrentCell()
			{
				// An index still at -1 means nothing was found and is reported as 0. Otherwise
				// Cell.cbjx receives row CurrentIndex / Stride and column CurrentIndex % Stride.
				if (CurrentIndex == InitialIndex)
					return 0;

				return Aspose.Cells.Cell.cbjx(CurrentIndex / Stride, CurrentIndex % Stride, 1);
			}
			internal override bool SeekNext(int[] cells)
			{
				// Chains are sorted, so the last element is the largest position and the only
				// candidate.
				int last = cells[cells.Length - 1];

				if (last > CurrentIndex)
				{
					CurrentIndex = last;
					return true;
				}

				return false;
			}
			internal override bool SeekNext(int[] starts, int[] ends)
			{
				// Ends are exclusive, so the last cell of the last run is its end minus one.
				int last = ends[ends.Length - 1] - 1;

				if (last > CurrentIndex)
				{
					CurrentIndex = last;
					return true;
				}

				return false;
			}
			internal override bool SeekNext(int cell)
			{
				// A negative value -(n + 1) names SharedChains[n], whose last element is its
				// largest position.
				if (cell < 0)
				{
					int[] chain = SharedChains[-cell - 1];
					cell = chain[chain.Length - 1];
				}

				if (cell > CurrentIndex)
				{
					CurrentIndex = cell;
					return true;
				}

				return false;
			}
			internal override int SeekNext(int[] cells, int from, int to)
			{
				// Returns the index of the entry that last raised CurrentIndex, or -1. Reaching
				// LastIndex returns at once, because no position can exceed it.
				int found = -1;

				for (int k = from; k < to; k++)
				{
					int cell = cells[k];

					if (cell < 0)
					{
						int[] chain = SharedChains[-cell - 1];
						cell = chain[chain.Length - 1];
					}

					if (cell == LastIndex)
					{
						CurrentIndex = cell;
						return k;
					}

					if (cell > CurrentIndex)
					{
						found = k;
						CurrentIndex = cell;
					}
				}

				return found;
			}
		}
		/// <summary>
		/// Moves backward to the smallest matching position inside a window, finding the first
		/// occurrence. The window has rowCount rows and columnCount columns, starts at (startRow,
		/// startColumn) and sits in a grid stride cells wide. CurrentIndex starts one past the
		/// window's last cell, and FirstIndex, the window's first cell, ends the search.
		/// </summary>
		private sealed class WindowCursor : RangeBuilder.RangeCursor
		{
			private readonly int StartRow;
			private readonly int StartColumn;
			private readonly int ColumnCount;
			private readonly int FirstIndex;
			internal WindowCursor(int[][] sharedChains, int startRow, int startColumn, int rowCount, int columnCount, int stride) : base(sharedChains, (startRow + rowCount - 1) * stride + startColumn + columnCount, stride)
			{
				StartRow = startRow;

				StartColumn = startColumn;

				ColumnCount = columnCount;

				FirstIndex = startRow * stride + startColumn;

			}
			[System.Runtime.CompilerServices.SpecialName]
			internal override bool IsAtEnd()
			{
				return CurrentIndex == FirstIndex;
			}
			[System.Runtime.CompilerServices.SpecialName]
			internal override long CurrentCell()
			{
				// Reaching FirstIndex reports (0, 0), and an untouched cursor reports 0. Otherwise
				// the row and column offsets are relative to the window.
				if (CurrentIndex == FirstIndex)
					return Aspose.Cells.Cell.cbjx(0, 0, 1);

				if (CurrentIndex == InitialIndex)
					return 0;

				return Aspose.Cells.Cell.cbjx(CurrentIndex / Stride - StartRow, CurrentIndex % Stride - StartColumn, 1);
			}
			internal override bool SeekNext(int[] cells)
			{
				// Sorted input. If even the smallest position is not below CurrentIndex, nothing
				// can improve. Otherwise BinarySearch finds FirstIndex or the first position after
				// it, and positions are then tried upward until one falls in the window's columns
				// or reaches CurrentIndex.
				int cell = cells[0];

				if (cell >= CurrentIndex)
					return false;

				int k = System.Array.BinarySearch(cells, FirstIndex);

				if (k > -1)
				{
					CurrentIndex = FirstIndex;
					return true;
				}

				k = -k - 1;

				if (k >= cells.Length)
					return false;

				cell = cells[k];

				if (cell >= CurrentIndex)
					return false;

				// The column test rejects cells beside the window. With stride 10, startColumn 3
				// and 2 columns, cell 47 has offset 4 and lies outside.
				int offset = cell % Stride - StartColumn;

				if (offset >= 0 && offset < ColumnCount)
				{
					CurrentIndex = cell;
					return true;
				}

				k++;

				for (; k < cells.Length; k++)
				{
					cell = cells[k];

					if (cell >= CurrentIndex)
						return false;

					offset = cell % Stride - StartColumn;

					if (offset >= 0 && offset < ColumnCount)
					{
						CurrentIndex = cell;
						return true;
					}
				}

				return false;
			}

			internal override bool SeekNext(int[] starts, int[] ends)
			{
				// Runs are [start, end) pairs sorted by start. A run containing FirstIndex makes
				// FirstIndex the answer, whether it is found as a start or the run before the
				// insertion point extends past it. Otherwise runs are tried upward, each tested
				// only in the row where it starts.
				int cell = starts[0];

				if (cell >= CurrentIndex)
					return false;

				int k = System.Array.BinarySearch(starts, FirstIndex);

				if (k > -1)
				{
					CurrentIndex = FirstIndex;
					return true;
				}

				k = -k - 1;

				if (k == starts.Length)
				{
					if (ends[k - 1] > FirstIndex)
					{
						CurrentIndex = FirstIndex;
						return true;
					}

					return false;
				}
				else if (k > 0 && ends[k - 1] > FirstIndex)
				{
					CurrentIndex = FirstIndex;
					return true;
				}

				cell = starts[k];

				if (cell >= CurrentIndex)
					return false;

				// windowStart is the window's first column in the row of the run's start. With
				// stride 10, startColumn 3 and 2 columns, run [21, 24) gives windowStart 23; 25 >
				// 21 and 23 < 24, so the match is cell 23.
				int windowStart = cell - cell % Stride + StartColumn;

				if (windowStart + ColumnCount > cell && windowStart < ends[k])
				{
					cell = System.Math.Max(cell, windowStart);

					if (cell < CurrentIndex)
					{
						CurrentIndex = cell;
						return true;
					}

					return false;
				}

				k++;

				for (; k < starts.Length; k++)
				{
					cell = starts[k];

                    if (cell >= CurrentIndex)
						return false;

					windowStart = cell - cell % Stride + StartColumn;

					if (windowStart + ColumnCount > cell && windowStart < ends[k])
					{
						cell = System.Math.Max(cell, windowStart);

						if (cell < CurrentIndex)
						{
							CurrentIndex = cell;
							return true;
						}

						return false;
					}
				}

				return false;
			}
			internal override bool SeekNext(int cell)
			{
				// A chain reference is searched as a sorted list. A plain position must equal
				// FirstIndex, or lie between it and CurrentIndex within the window's columns.
				if (cell < 0)
					return SeekNext(SharedChains[-cell - 1]);

				if (cell == FirstIndex)
				{
					CurrentIndex = FirstIndex;
					return true;
				}

				if (cell > FirstIndex && cell < CurrentIndex)
				{
					int offset = cell % Stride - StartColumn;

					if (offset >= 0 && offset < ColumnCount)
					{
						CurrentIndex = cell;
						return true;
					}
				}

				return false;
			}
			internal override int SeekNext(int[] cells, int from, int to)
			{
				// Keeps the best entry and returns early once FirstIndex is reached, since nothing
				// inside the window is smaller. -1 means no entry moved the cursor.
				int found = -1;

				for (int k = from; k < to; k++)
				{
					int cell = cells[k];

					if (cell < 0)
					{
						if (SeekNext(SharedChains[-cell - 1]))
						{
							if (CurrentIndex == FirstIndex)
								return k;

							found = k;
						}

						continue;
					}

					if (cell == FirstIndex)
					{
						CurrentIndex = FirstIndex;

						return k;
					}

					if (cell > FirstIndex && cell < CurrentIndex)
					{
						int offset = cell % Stride - StartColumn;

						if (offset >= 0 && offset < ColumnCount)
						{
							found = k;
							CurrentIndex = cell;
						}
					}
				}

				return found;
			}
		}
		/// <summary>
		/// Writes positions in [Start, End) into Output, shifted down by Start. In Emit(int), a
		/// value outside that range is read as a -(n + 1) shared-chain reference.
		/// </summary>
		private sealed class ClippedCollector : RangeBuilder.IndexCollector
		{
			private readonly int Start;
			private readonly int End;
			internal ClippedCollector(int[][] sharedChains, int[] output, IndexList runs, int start, int end) : base(sharedChains, output, runs)
			{
				Start = start;
				End = end;
			}
			internal override void Emit(int cell)
			{
				if (cell >= Start && cell < End)
					Output[Count++] = cell - Start;
				else
					Emit(SharedChains[-cell - 1]);
			}
			internal override void Emit(int[] cells)
			{
				// For a sorted chain, the in-range slice is found with two binary searches. A
				// slice of two or more also passes Runs.lxu its start in Output and then its
				// length.
				if (cells[0] >= End)
					return;

				int bound = cells[cells.Length - 1];

				// If the largest position equals Start, it is the only one in range.
				if (bound < Start)
					return;
				else if (bound == Start)
					Output[Count++] = bound - Start;
				else
				{
					int from = System.Array.BinarySearch(cells, Start);

					if (from < 0)
						from = -from - 1;

					if (from == cells.Length - 1)
						Output[Count++] = bound - Start;
					else
					{
						bound = System.Array.BinarySearch(cells, from, cells.Length - from, End);

						if (bound < 0)
							bound = -bound - 1;

						if (from + 1 == bound)
							Output[Count++] = cells[from] - Start;
						else
						{
							Runs.lxu(Count);
							Runs.lxu(bound - from);

							for (; from < bound; from++)
								Output[Count++] = cells[from] - Start;
						}
					}
				}
			}
			internal override void Emit(int from, int to)
			{
				// Clips [from, to) to [Start, End). For example, with Start 10 and End 20, the run
				// [5, 12) writes 0 and 1 as a group of 2.
				if (from >= End || to <= Start)
					return;

				if (from < Start)
					from = Start;

				if (to > End)
					to = End;

				if (from + 1 == to)
					Output[Count++] = from - Start;
				else
				{
					Runs.lxu(Count);
					Runs.lxu(to - from);

					for (; from < to; from++)
						Output[Count++] = from - Start;
				}
			}
			internal override void Emit(int[] starts, int[] ends)
			{
				if (starts.Length == 1)
				{
					Emit(starts[0], ends[0]);
					return;
				}

				// Each run is clipped in turn, and all written cells form one group when there are
				// more than one. A run starting at or after End stops the loop, since starts are
				// sorted.
				int added = 0;

				for (int k = 0; k < starts.Length; k++)
				{
					int cell = starts[k];

					if (cell >= End)
						break;

					int stop = ends[k];

					if (stop > Start)
					{
						if (cell < Start)
							cell = Start;

						if (stop > End)
							stop = End;

						added += stop - cell;

						for (; cell < stop; cell++)
							Output[Count++] = cell - Start;
					}
				}

				if (added > 1)
				{
					Runs.lxu(Count - added);
					Runs.lxu(added);
				}
			}
		}
		/// <summary>
		/// InitialIndex is index going forward and -index going backward, while CurrentIndex starts
		/// at index either way, so the two differ for a backward cursor unless index is 0.
		/// </summary>
		private abstract class DirectionalCursor : RangeBuilder.RangeCursor
		{
			internal DirectionalCursor(int[][] sharedChains, int stride, int index, bool forward) : base(sharedChains, forward ? index : -index, stride)
			{
				CurrentIndex = index;
			}
		}
		/// <summary>
		/// Maps positions of a grid stride cells wide onto a narrower grid holding columns
		/// [StartColumn, EndColumn) and drops the rest. With stride 10 and columns 2 to 5 (Width
		/// 3), cell 34 is row 3, column 4 and becomes 3 * 3 + 2 = 11; cell 37 is dropped.
		/// </summary>
		private class StridedCollector : RangeBuilder.IndexCollector
		{
			protected readonly int Stride;
			protected readonly int StartColumn;
			protected readonly int EndColumn;
			protected readonly int Width;
			internal StridedCollector(int[][] sharedChains, int[] output, IndexList runs, int stride, int startColumn, int endColumn) : base(sharedChains, output, runs)
			{
				Stride = stride;
				StartColumn = startColumn;
				EndColumn = endColumn;
				Width = endColumn - startColumn;
			}
			internal override void Emit(int cell)
			{
				if (cell > -1)
					AddCell(cell);
				else
					Emit(SharedChains[-cell - 1]);
			}
			internal override void Emit(int[] cells)
			{
				// Counts only what AddCell actually wrote, so dropped cells are not part of the
				// group given to Runs.lxu.
				int added = Count;

				foreach (int cell in cells)
					AddCell(cell);

				added = Count - added;

				if (added > 1)
				{
					Runs.lxu(Count - added);
					Runs.lxu(added);
				}
			}
			internal override void Emit(int from, int to)
			{
				int added = Count;

				for (; from < to; from++)
					AddCell(from);

				added = Count - added;

				if (added > 1)
				{
					Runs.lxu(Count - added);
					Runs.lxu(added);
				}
			}
			internal override void Emit(int[] starts, int[] ends)
			{
				if (starts.Length == 1)
				{
					Emit(starts[0], ends[0]);
					return;
				}

				int added = Count;

				for (int k = 0; k < starts.Length; k++)
				{
					int stop = ends[k];

					for (int cell = starts[k]; cell < stop; cell++)
						AddCell(cell);
				}

				added = Count - added;

				if (added > 1)
				{
					Runs.lxu(Count - added);
					Runs.lxu(added);
				}
			}
			protected virtual void AddCell(int cell)
			{
				int offset = cell % Stride;

				if (offset >= StartColumn && offset < EndColumn)
				{
					int line = cell / Stride;
					Output[Count++] = line * Width + offset - StartColumn;
				}
			}
		}
		/// <summary>
		/// Gathers positions below Limit into Items and expands shared-chain references. Limit also
		/// caps how far Items grows.
		/// </summary>
		private sealed class BoundedBuffer : RangeBuilder.OffsetBuffer
		{
			private readonly int Limit;
			internal BoundedBuffer(int[][] sharedChains, int limit) : base(sharedChains)
			{
				Limit = limit;
			}
			protected override int ComputeCapacity(int extra)
			{
				// Grows to at least the needed size plus 4, or to double the current count, capped
				// at Limit. For example, 10 items needing 3 more give max(17, 20) = 20.
				return System.Math.Min(System.Math.Max(ItemCount + extra + 4, ItemCount << 1), Limit);
			}
			internal override void Add(int cell)
			{
				if (cell < 0)
				{
					int[] chain = SharedChains[-cell - 1];

					AddRange(chain, 0, chain.Length);
					return;
				}

				if (cell < Limit)
					AppendOne(cell);
			}
			/// <summary>
			/// Sorted input. Nothing is added if the first position reaches Limit; otherwise the
			/// cut before the first position at or above Limit is found. The search leaves out the
			/// last element, which is already known to be at or above Limit.
			/// </summary>
			internal override void AddRange(int[] cells, int from, int to)
			{
				if (cells[from] >= Limit)
					return;

				if (cells[to - 1] >= Limit)
				{
					to = System.Array.BinarySearch(cells, from, to - from - 1, Limit);

					if (to < 0)
						to = -to - 1;
				}

				AppendRange(cells, from, to);
			}
			/// <summary>
			/// Unsorted input that may hold chain references. Items is sized first for the whole
			/// range, since ItemCount - from + to equals ItemCount plus the range length. Stretches
			/// of accepted entries are then copied at once, with from moving past each rejected or
			/// reference entry, and references are expanded through AddRange.
			/// </summary>
			internal override void Add(int[] cells, int from, int to)
			{
				if (from + 1 == to)
				{
					Add(cells[from]);
					return;
				}

				if (ItemCount < 1)
					Items = new int[to - from + 4];
				else if (ItemCount - from + to > Items.Length)
				{
					int[] grown = new int[ComputeCapacity(to - from)];
					System.Array.Copy(Items, 0, grown, 0, ItemCount);
					Items = grown;
				}

				for (int k = from; k < to; k++)
				{
					int cell = cells[k];

					if (cell <= -1 || cell >= Limit)
					{
						if (from < k)
						{
							AppendRange(cells, from, k);
							from = k + 1;
						}
						else
							from++;

						if (cell < 0)
						{
							int[] chain = SharedChains[-cell - 1];

							AddRange(chain, 0, chain.Length);
						}
					}
				}

				if (from < to)
					AppendRange(cells, from, to);
			}
		}
		/// <summary>Result that keeps a copy of the value indexes built for one block.</summary>
		private sealed class SnapshotResult : CellEntry2
		{
			/// <summary>
			/// Freezes one block's indexes. An empty index stays null. A partly filled index is
			/// trimmed into new arrays, and the builder's arrays are dropped and its count set to
			/// 0. An exactly full index is taken over as is. TypeFlags records which parts exist:
			/// bits 0 to 17 for type-chain slots, 18 for match runs, and 22 to 24 for the integer,
			/// double and string indexes.
			/// </summary>
			private readonly int BlockStart;
			private readonly int BlockStride;
			private readonly FormulaValue2 RunValue;
			private readonly int TypeFlags;
			private readonly int[] NumberKeys;
			private readonly int[] NumberPositions;
			private readonly double[] DoubleKeys;
			private readonly int[] DoublePositions;
			private readonly string[] StringKeys;
			private readonly int[] StringPositions;
			private readonly int[][] Chains;
			private readonly int[][] SharedChains;
			internal SnapshotResult(RangeBuilder builder, int blockStart, int stride, int row, int column, Aspose.Cells.CellArea area, int flags) : base(row, column, area, flags)
			{
				BlockStart = blockStart;

				BlockStride = stride;

				int typeFlags = 0;

				if (builder.NumberIndexCount < 1)
				{
					NumberKeys = null;
					NumberPositions = null;
				}
				else if (builder.NumberIndexCount < builder.NumberIndexKeys.Length)
				{
					typeFlags |= 1 << 22;
					NumberKeys = new int[builder.NumberIndexCount];
					System.Array.Copy(builder.NumberIndexKeys, 0, NumberKeys, 0, NumberKeys.Length);
					builder.NumberIndexKeys = null;
					NumberPositions = new int[NumberKeys.Length];
					System.Array.Copy(builder.NumberIndexPositions, 0, NumberPositions, 0, NumberPositions.Length);
					builder.NumberIndexPositions = null;
					builder.NumberIndexCount = 0;
				}
				else
				{
					typeFlags |= 1 << 22;
					NumberKeys = builder.NumberIndexKeys;
					NumberPositions = builder.NumberIndexPositions;
				}

				if (builder.DoubleIndexCount < 1)
				{
					DoubleKeys = null;
					DoublePositions = null;
				}
				else if (builder.DoubleIndexCount < builder.DoubleIndexKeys.Length)
				{
					typeFlags |= 1 << 23;
					DoubleKeys = new double[builder.DoubleIndexCount];
					System.Array.Copy(builder.DoubleIndexKeys, 0, DoubleKeys, 0, DoubleKeys.Length);
					builder.DoubleIndexKeys = null;
					DoublePositions = new int[DoubleKeys.Length];
					System.Array.Copy(builder.DoubleIndexPositions, 0, DoublePositions, 0, DoublePositions.Length);
					builder.DoubleIndexPositions = null;
					builder.DoubleIndexCount = 0;
				}
				else
				{
					typeFlags |= 1 << 23;
					DoubleKeys = builder.DoubleIndexKeys;
					DoublePositions = builder.DoubleIndexPositions;
				}

				if (builder.StringIndexCount < 1)
				{
					StringKeys = null;
					StringPositions = null;
				}
				else if (builder.StringIndexCount < builder.StringIndexKeys.Length)
				{
					typeFlags |= 1 << 24;
					StringKeys = new string[builder.StringIndexCount];
					System.Array.Copy(builder.StringIndexKeys, 0, StringKeys, 0, StringKeys.Length);
					builder.StringIndexKeys = null;
					StringPositions = new int[StringKeys.Length];
					System.Array.Copy(builder.StringIndexPositions, 0, StringPositions, 0, StringPositions.Length);
					builder.StringIndexPositions = null;
					builder.StringIndexCount = 0;
				}
				else
				{
					typeFlags |= 1 << 24;
					StringKeys = builder.StringIndexKeys;
					StringPositions = builder.StringIndexPositions;
				}

				int[] runs;
				int[][] chains = null;
				int slot;
				// Runs are copied without the count header: ends into chains[19], starts into
				// chains[18], and RunValue keeps the criterion they match. Without runs, the
				// builder's run arrays are dropped, and BuildCore reallocates them on a block
				// reset.
				int[] source = builder.TypeChains[19];

				if (source[0] > 0)
				{
					typeFlags |= 1 << 18;
					chains = new int[builder.TypeChains.Length][];
					runs = new int[source[0]];
					chains[19] = runs;
					System.Array.Copy(source, 1, runs, 0, runs.Length);
					runs = new int[runs.Length];
					chains[18] = runs;
					System.Array.Copy(builder.TypeChains[18], 1, runs, 0, runs.Length);
					RunValue = builder.SearchValue;
				}
				else
				{
					builder.TypeChains[19] = null;
					builder.TypeChains[18] = null;

					RunValue = null;
				}

				int chainIndex;

				for (slot = builder.TypeChains.Length - 3; slot > -1; slot--)
				{
					if (builder.TypeChains[slot] != null)
					{
						typeFlags |= 1 << slot;

						if (chains == null)
							chains = new int[builder.TypeChains.Length][];

						source = builder.TypeChains[slot];

						int[] copy = new int[source[0]];
						chains[slot] = copy;
						System.Array.Copy(source, 1, copy, 0, copy.Length);
					}
				}

				Chains = chains;

				// Shared chains are copied without their count header, so each copy holds only
				// sorted positions. When the builder's outer array is exactly full it is reused
				// and its entries are replaced by the copies. The builder allocates a new outer
				// array once its count has been reset.
				if (builder.SharedChainCount > 0)
				{
					if (builder.SharedChains.Length == builder.SharedChainCount)
						SharedChains = builder.SharedChains;
					else
					{
						SharedChains = new int[builder.SharedChainCount][];
					}

					for (chainIndex = SharedChains.Length - 1; chainIndex > -1; chainIndex--)
					{
						int[] chain = builder.SharedChains[chainIndex];
						int[] copy = new int[chain[0]];
						System.Array.Copy(chain, 1, copy, 0, copy.Length);
						SharedChains[chainIndex] = copy;
					}
				}
				else
					SharedChains = null;
				TypeFlags = typeFlags;
			}
		}
		/// <summary>
		/// Moves forward to the largest matching position inside the same kind of window as
		/// WindowCursor, finding the last occurrence. It starts one cell before the window's first
		/// cell, and LastIndex is the window's last cell.
		/// </summary>
		private sealed class ReverseWindowCursor : RangeBuilder.RangeCursor
		{
			private readonly int LastIndex;
			private readonly int StartRow;
			private readonly int StartColumn;
			private readonly int ColumnCount;
			internal ReverseWindowCursor(int[][] sharedChains, int startRow, int startColumn, int rowCount, int columnCount, int stride) : base(sharedChains, startRow * stride + startColumn - 1, stride)
			{
				StartRow = startRow;
				StartColumn = startColumn;
				ColumnCount = columnCount;
				LastIndex = (startRow + rowCount - 1) * stride + startColumn + columnCount - 1;
			}
			[System.Runtime.CompilerServices.SpecialName]
			internal override bool IsAtEnd()
			{
				return CurrentIndex == LastIndex;
			}
			[System.Runtime.CompilerServices.SpecialName]
			internal override long CurrentCell()
			{
				if (CurrentIndex == InitialIndex)
					return 0;

				return Aspose.Cells.Cell.cbjx(CurrentIndex / Stride - StartRow, CurrentIndex % Stride - StartColumn, 1);
			}
			internal override bool SeekNext(int[] cells)
			{
				int cell = cells[cells.Length - 1];

				if (cell <= CurrentIndex)
					return false;

				// BinarySearch for LastIndex. On a miss, -k - 2 is the index of the largest
				// position below it; for example, insertion point 3 gives index 2. Positions are
				// then tried downward until one lies in the window's columns.
				int k = System.Array.BinarySearch(cells, LastIndex);

				if (k > -1)
				{
					CurrentIndex = LastIndex;
					return true;
				}

				k = -k - 2;

				if (k < 0)
					return false;

				cell = cells[k];

				if (cell <= CurrentIndex)
					return false;

				int offset = cell % Stride - StartColumn;

				if (offset >= 0 && offset < ColumnCount)
				{
					CurrentIndex = cell;
					return true;
				}

				if (k > 0)
				{
					k--;

					for (; k > -1; k--)
					{
						cell = cells[k];

						if (cell <= CurrentIndex)
							return false;

						offset = cell % Stride - StartColumn;

						if (offset >= 0 && offset < ColumnCount)
						{
							CurrentIndex = cell;
							return true;
						}
					}
				}

				return false;
			}
			internal override bool SeekNext(int[] starts, int[] ends)
			{
				int cell = ends[ends.Length - 1] - 1;

				if (cell <= CurrentIndex)
					return false;

				// Takes the last run starting before LastIndex and its last cell, ends[k] - 1, and
				// clips that cell to the window's columns in its row. Earlier runs are tried while
				// their last cells stay above CurrentIndex.
				int k = System.Array.BinarySearch(starts, LastIndex);

				if (k > -1)
				{
					CurrentIndex = LastIndex;
					return true;
				}

				k = -k - 2;

				if (k < 0)
					return false;

				cell = ends[k] - 1;

				if (cell <= CurrentIndex)
					return false;

				// With stride 10, startColumn 3 and 2 columns, run [21, 28) gives cell 27 and
				// windowStart 23. Since 23 <= 27 and 25 > 21, the match is min(27, 24) = 24.
				int windowStart = cell - cell % Stride + StartColumn;

				if (windowStart <= cell && windowStart + ColumnCount > starts[k])
				{
					cell = System.Math.Min(cell, windowStart + ColumnCount - 1);

					if (cell > CurrentIndex)
					{
						CurrentIndex = cell;
						return true;
					}

					return false;
				}
				else if (k > 0)
				{
					k--;

					for (; k > -1; k--)
					{
						cell = ends[k] - 1;

						if (cell <= CurrentIndex)
							return false;

						windowStart = cell - cell % Stride + StartColumn;

						if (windowStart <= cell && windowStart + ColumnCount > starts[k])
						{
							cell = System.Math.Min(cell, windowStart + ColumnCount - 1);

							if (cell > CurrentIndex)
							{
								CurrentIndex = cell;
								return true;
							}

							return false;
						}
					}
				}

				return false;
			}
			internal override bool SeekNext(int cell)
			{
				if (cell < 0)
					return SeekNext(SharedChains[-cell - 1]);

				if (cell == LastIndex)
				{
					CurrentIndex = LastIndex;
					return true;
				}

				if (cell > CurrentIndex && cell < LastIndex)
				{
					int offset = cell % Stride - StartColumn;

					if (offset >= 0 && offset < ColumnCount)
					{
						CurrentIndex = cell;
						return true;
					}
				}

				return false;
			}
			internal override int SeekNext(int[] cells, int from, int to)
			{
				int found = -1;

				for (int k = from; k < to; k++)
				{
					int cell = cells[k];

					if (cell < 0)
					{
						if (SeekNext(SharedChains[-cell - 1]))
						{
							if (CurrentIndex == LastIndex)
								return k;

							found = k;
						}

						continue;
					}

					if (cell == LastIndex)
					{
						CurrentIndex = cell;

						return k;
					}

					if (cell > CurrentIndex && cell < LastIndex)
					{
						int offset = cell % Stride - StartColumn;

						if (offset >= 0 && offset < ColumnCount)
						{
							found = k;
							CurrentIndex = cell;
						}
					}
				}

				return found;
			}
		}
		/// <summary>
		/// Gathers positions in [Start, End) into Items and expands shared-chain references. End -
		/// Start caps how far Items grows.
		/// </summary>
		private sealed class WindowedBuffer : RangeBuilder.OffsetBuffer
		{
			private readonly int Start;
			private readonly int End;
			internal WindowedBuffer(int[][] sharedChains, int start, int end) : base(sharedChains)
			{
				Start = start;
				End = end;
			}
			protected override int ComputeCapacity(int extra)
			{
				return System.Math.Min(System.Math.Max(ItemCount + extra + 4, ItemCount << 1), End - Start);
			}
			internal override void Add(int cell)
			{
				if (cell < 0)
				{
					int[] chain = SharedChains[-cell - 1];

					AddRange(chain, 0, chain.Length);
					return;
				}

				if (cell >= Start && cell < End)
					AppendOne(cell);
			}
			internal override void AddRange(int[] cells, int from, int to)
			{
				if (cells[from] >= End)
					return;

				// Leading positions below Start are skipped by a binary search starting at index
				// 1, since the first element is already known to be below Start. A miss past the
				// end adds nothing.
				if (cells[from] < Start)
				{
					from = System.Array.BinarySearch(cells, 1, to - from - 1, Start);

					if (from < 0)
					{
						from = -from - 1;

						if (from == to)
							return;
					}
				}

				if (cells[to - 1] >= End)
				{
					to = System.Array.BinarySearch(cells, from, to - from - 1, End);

					if (to < 0)
						to = -to - 1;
				}

				AppendRange(cells, from, to);
			}
			internal override void Add(int[] cells, int from, int to)
			{
				if (from + 1 == to)
				{
					Add(cells[from]);
					return;
				}

				if (ItemCount < 1)
					Items = new int[to - from + 4];
				else if (ItemCount - from + to > Items.Length)
				{
					int[] grown = new int[ComputeCapacity(to - from)];
					System.Array.Copy(Items, 0, grown, 0, ItemCount);
					Items = grown;
				}

				for (int k = from; k < to; k++)
				{
					int cell = cells[k];

					// Rejects negative entries, entries below Start and entries at or above End,
					// flushing the accepted stretch before each one. A negative entry is also
					// expanded as a chain.
					if (cell <= -1 || cell >= End || cell < Start)
					{
						if (from < k)
						{
							AppendRange(cells, from, k);
							from = k + 1;
						}
						else
							from++;

						if (cell < 0)
						{
							int[] chain = SharedChains[-cell - 1];

							AddRange(chain, 0, chain.Length);
						}
					}
				}

				if (from < to)
					AppendRange(cells, from, to);
			}
		}
		/// <summary>Base for cursors that walk the positions of a value and track the current match index.</summary>
		private abstract class RangeCursor
		{
			/// <summary>
			/// CurrentIndex starts at InitialIndex, so subclasses can tell an untouched cursor by
			/// comparing the two and report 0 from CurrentCell.
			/// </summary>
			internal FormulaValue2 Value;
			protected readonly int[][] SharedChains;
			protected readonly int InitialIndex;
			protected readonly int Stride;
			protected int CurrentIndex;
			internal abstract long CurrentCell();
			internal abstract bool IsAtEnd();
			/// <summary>
			/// Each SeekNext overload moves CurrentIndex to a better position taken from a sorted
			/// list, from [start, end) runs, from a list of positions or chain references, or from
			/// one position. The bool forms report whether the cursor moved; the int form returns
			/// the index of the entry used, or -1.
			/// </summary>
			internal abstract bool SeekNext(int[] cells);
			internal abstract bool SeekNext(int[] starts, int[] ends);
			internal abstract int SeekNext(int[] cells, int from, int to);
			internal abstract bool SeekNext(int cell);
			protected RangeCursor(int[][] sharedChains, int initialIndex, int stride)
			{
				SharedChains = sharedChains;
				InitialIndex = initialIndex;
				CurrentIndex = initialIndex;
				Stride = stride;
			}
		}
		/// <summary>Base for collectors that write matching positions into an output array and record runs of consecutive entries.</summary>
		private class IndexCollector
		{
			/// <summary>
			/// Output must have room for every position written, and Count is its next free slot.
			/// For grouped writes, Runs.lxu receives the group's first index in Output and then its
			/// length.
			/// </summary>
			internal readonly int[] Output;
			protected readonly int[][] SharedChains;
			internal readonly IndexList Runs;
			internal int Count;
			internal IndexCollector(int[][] sharedChains, int[] output, IndexList runs)
			{
				SharedChains = sharedChains;
				Output = output;
				Runs = runs;
			}
			/// <summary>
			/// A negative value is a -(n + 1) reference to SharedChains[n] and is written as the
			/// whole chain.
			/// </summary>
			internal virtual void Emit(int cell)
			{
				if (cell > -1)
					Output[Count++] = cell;
				else
					Emit(SharedChains[-cell - 1]);
			}
			/// <summary>
			/// A single position is written alone. Two or more are copied in one block and recorded
			/// as one group.
			/// </summary>
			internal virtual void Emit(int[] cells)
			{
				if (cells.Length > 1)
				{
					Runs.lxu(Count);
					Runs.lxu(cells.Length);
					System.Array.Copy(cells, 0, Output, Count, cells.Length);
					Count += cells.Length;
				}
				else if (cells.Length != 0)
					Output[Count++] = cells[0];
			}
			internal virtual void Emit(int from, int to)
			{
				if (from + 1 == to)
					Output[Count++] = from;
				else
				{
					Runs.lxu(Count);
					Runs.lxu(to - from);

					for (; from < to; from++)
						Output[Count++] = from;
				}
			}
			internal virtual void Emit(int[] starts, int[] ends)
			{
				if (starts.Length == 1)
				{
					Emit(starts[0], ends[0]);
					return;
				}

				// The group's start is recorded before writing and its length after, so all the
				// runs together form one group.
				Runs.lxu(Count);
				int added = 0;

				for (int k = 0; k < starts.Length; k++)
				{
					int cell = starts[k];
					int stop = ends[k];
					added += stop - cell;

					for (; cell < stop; cell++)
						Output[Count++] = cell;
				}

				Runs.lxu(added);
			}
		}
		/// <summary>
		/// Adds every position and expands chain references without filtering. Limit only caps how
		/// far Items grows.
		/// </summary>
		private sealed class LimitBuffer : RangeBuilder.OffsetBuffer
		{
			private readonly int Limit;
			internal LimitBuffer(int[][] sharedChains, int limit) : base(sharedChains)
			{
				Limit = limit;
			}
			protected override int ComputeCapacity(int extra)
			{
				return System.Math.Min(System.Math.Max(ItemCount + extra + 4, ItemCount << 1), Limit);
			}
			internal override void Add(int cell)
			{
				if (cell < 0)
				{
					int[] chain = SharedChains[-cell - 1];

					AppendRange(chain, 0, chain.Length);
					return;
				}

				AppendOne(cell);
			}
			internal override void AddRange(int[] cells, int from, int to)
			{
				AppendRange(cells, from, to);
			}
			internal override void Add(int[] cells, int from, int to)
			{
				if (from + 1 == to)
				{
					Add(cells[from]);
					return;
				}

				// Without shared chains there can be no references, so the range is copied in one
				// step.
				if (SharedChains == null)
				{
					AppendRange(cells, from, to);
					return;
				}

				if (ItemCount < 1)
					Items = new int[to - from + 4];
				else if (ItemCount - from + to > Items.Length)
				{
					int[] grown = new int[ComputeCapacity(to - from)];
					System.Array.Copy(Items, 0, grown, 0, ItemCount);
					Items = grown;
				}

				for (int k = from; k < to; k++)
				{
					int cell = cells[k];

					if (cell <= -1)
					{
						if (from < k)
						{
							AppendRange(cells, from, k);
							from = k + 1;
						}
						else
							from++;

						int[] chain = SharedChains[-cell - 1];

						AppendRange(chain, 0, chain.Length);
					}
				}

				if (from < to)
					AppendRange(cells, from, to);
			}
		}

		/// <summary>Result for a block whose cells all hold one value.</summary>
		private sealed class ValueResult : CellEntry2
		{
			/// <summary>
			/// Describes RowCount rows that all hold MatchValue: the criterion, a block's single
			/// value, or rows of matching cells.
			/// </summary>
			private readonly int RowCount;
			private readonly FormulaValue2 MatchValue;
			internal ValueResult(FormulaValue2 value, int rowCount, int row, int column, Aspose.Cells.CellArea area, int flags) : base(row, column, area, flags)
			{
				RowCount = rowCount;
				MatchValue = value;
			}
		}
		/// <summary>
		/// Moves forward to the largest matching position in the band of rowCount full rows
		/// starting at startRow, finding the last occurrence. It starts one cell before the band,
		/// and LastIndex is the band's last cell. CurrentCell reports the row relative to startRow
		/// and the column unchanged.
		/// </summary>
		private sealed class BoundedCursor : RangeBuilder.RangeCursor
		{
			private readonly int LastIndex;
			private readonly int StartRow;
			internal BoundedCursor(int[][] sharedChains, int startRow, int rowCount, int stride) : base(sharedChains, startRow * stride - 1, stride)
			{
				StartRow = startRow;

				LastIndex = (startRow + rowCount) * stride - 1;
			}
			[System.Runtime.CompilerServices.SpecialName]
			internal override bool IsAtEnd()
			{
				return CurrentIndex == LastIndex;
			}
			[System.Runtime.CompilerServices.SpecialName]
			internal override long CurrentCell()
			{
				if (CurrentIndex == InitialIndex)
					return 0;

				return Aspose.Cells.Cell.cbjx(CurrentIndex / Stride - StartRow, CurrentIndex % Stride, 1);
			}
			internal override bool SeekNext(int[] cells)
			{
				int cell = cells[cells.Length - 1];

				if (cell <= CurrentIndex)
					return false;

				int k = System.Array.BinarySearch(cells, LastIndex);

				if (k > -1)
				{
					CurrentIndex = LastIndex;
					return true;
				}

				k = -k - 2;

				if (k < 0)
					return false;

				cell = cells[k];

				if (cell > CurrentIndex)
				{
					CurrentIndex = cell;
					return true;
				}

				return false;
			}
			internal override bool SeekNext(int[] starts, int[] ends)
			{
				int cell = ends[ends.Length - 1] - 1;

				if (cell <= CurrentIndex)
					return false;

				// Uses the last run that starts before LastIndex. Its last cell is clamped to
				// LastIndex, because a run may extend past the band.
				int k = System.Array.BinarySearch(starts, LastIndex);

				if (k > -1)
				{
					CurrentIndex = LastIndex;
					return true;
				}

				k = -k - 2;

				if (k > -1)
				{
					cell = ends[k] - 1;

					if (cell > CurrentIndex)
					{
						CurrentIndex = System.Math.Min(cell, LastIndex);
						return true;
					}
				}

				return false;
			}
			internal override bool SeekNext(int cell)
			{
				if (cell < 0)
					return SeekNext(SharedChains[-cell - 1]);

				if (cell <= LastIndex && cell > CurrentIndex)
				{
					CurrentIndex = cell;
					return true;
				}

				return false;
			}
			internal override int SeekNext(int[] cells, int from, int to)
			{
				int found = -1;

				for (int k = from; k < to; k++)
				{
					int cell = cells[k];

					if (cell < 0)
					{
						if (SeekNext(SharedChains[-cell - 1]))
						{
							if (CurrentIndex == LastIndex)
								return k;

							found = k;
						}

						continue;
					}

					if (cell == LastIndex)
					{
						CurrentIndex = cell;

						return k;
					}

					if (cell < LastIndex && cell > CurrentIndex)
					{
						found = k;
						CurrentIndex = cell;
					}
				}

				return found;
			}
		}
		/// <summary>Base for buffers that gather positions into one growing array.</summary>
		private abstract class OffsetBuffer
		{
			/// <summary>
			/// Items may be longer than ItemCount, so only the first GetCount() entries of
			/// GetSorted's array are valid. Subclasses decide which positions are kept, and
			/// ComputeCapacity bounds growth.
			/// </summary>
			protected readonly int[][] SharedChains;
			protected int[] Items;
			protected int ItemCount;
			protected abstract int ComputeCapacity(int extra);
			internal abstract void Add(int cell);
			internal abstract void AddRange(int[] cells, int from, int to);
			internal abstract void Add(int[] cells, int from, int to);
			internal OffsetBuffer(int[][] sharedChains)
			{
				SharedChains = sharedChains;
			}
			internal int[] GetSorted()
			{
				// Sorts in place and returns the backing array itself.
				System.Array.Sort(Items, 0, ItemCount);
				return Items;
			}
			internal int GetCount()
			{
				return ItemCount;
			}
			internal void AddSorted(int[] cells)
			{
				AddRange(cells, 0, cells.Length);
			}
			internal void AddUnsorted(int[] cells)
			{
				Add(cells, 0, cells.Length);
			}
			protected void AppendOne(int cell)
			{
				// The first item goes into a fresh 4-slot array, or into Items left from earlier
				// use. Later items grow the array through ComputeCapacity(1) when it is full.
				if (ItemCount > 0)
				{
					if (ItemCount == Items.Length)
					{
						int[] grown = new int[ComputeCapacity(1)];

						System.Array.Copy(Items, 0, grown, 0, ItemCount);
						Items = grown;
					}

					Items[ItemCount++] = cell;
				}
				else
				{
					ItemCount = 1;

					if (Items == null)
						Items = new int[] { cell, 0, 0, 0 };
					else
						Items[0] = cell;
				}
			}
			protected void AppendRange(int[] cells, int from, int to)
			{
				// to becomes the number of positions. A single position goes through AppendOne,
				// and an empty buffer copies the range to the start of Items, reusing Items when
				// it is long enough.
				to -= from;

				if (to == 1)
				{
					AppendOne(cells[from]);
					return;
				}

				if (ItemCount < 1)
				{
					if (Items == null || Items.Length < to)
						Items = new int[ComputeCapacity(to)];

					System.Array.Copy(cells, from, Items, 0, to);
					ItemCount = to;
					return;
				}
				else if (ItemCount + to > Items.Length)
				{
					int[] grown = new int[ComputeCapacity(to)];

					System.Array.Copy(Items, 0, grown, 0, ItemCount);
					Items = grown;
				}

				System.Array.Copy(cells, from, Items, ItemCount, to);
				ItemCount += to;
			}
		}
		/// <summary>
		/// Writes positions at or above Offset, shifted down by it. In Emit(int), a value below
		/// Offset is read as a -(n + 1) chain reference.
		/// </summary>
		private sealed class OffsetCollector : RangeBuilder.IndexCollector
		{
			private readonly int Offset;
			internal OffsetCollector(int[][] sharedChains, int[] output, IndexList runs, int offset) : base(sharedChains, output, runs)
			{
				Offset = offset;
			}
			internal override void Emit(int cell)
			{
				if (cell >= Offset)
					Output[Count++] = cell - Offset;
				else
					Emit(SharedChains[-cell - 1]);
			}
			internal override void Emit(int[] cells)
			{
				int index = cells[cells.Length - 1];

				if (index < Offset)
					return;
				else if (index == Offset)
					Output[Count++] = index - Offset;
				else
				{
					// The first position at or above Offset starts the tail, and a tail of two or
					// more becomes one group. For cells [2, 5, 8] with Offset 4, the search gives
					// insertion point 1, so 1 and 4 are written as a group of 2.
					index = System.Array.BinarySearch(cells, Offset);

					if (index < 0)
						index = -index - 1;

					if (index == cells.Length - 1)
						Output[Count++] = cells[index] - Offset;
					else
					{
						Runs.lxu(Count);
						Runs.lxu(cells.Length - index);

						for (; index < cells.Length; index++)
							Output[Count++] = cells[index] - Offset;
					}
				}
			}
			internal override void Emit(int from, int to)
			{
				if (to <= Offset)
					return;

				if (from < Offset)
					from = Offset;

				if (from + 1 == to)
					Output[Count++] = from - Offset;
				else
				{
					Runs.lxu(Count);
					Runs.lxu(to - from);

					for (; from < to; from++)
						Output[Count++] = from - Offset;
				}
			}
			internal override void Emit(int[] starts, int[] ends)
			{
				if (starts.Length == 1)
				{
					Emit(starts[0], ends[0]);
					return;
				}

				int added = 0;

				for (int k = 0; k < starts.Length; k++)
				{
					int stop = ends[k];

					if (stop > Offset)
					{
						int cell = starts[k];

						if (cell < Offset)
							cell = Offset;

						added += stop - cell;

						for (; cell < stop; cell++)
							Output[Count++] = cell - Offset;
					}
				}

				if (added > 1)
				{
					Runs.lxu(Count - added);
					Runs.lxu(added);
				}
			}
		}
		/// <summary>
		/// Starts one past the last cell of rowCount rows that are stride cells wide.
		/// </summary>
		private abstract class ScaledCursor : RangeBuilder.RangeCursor
		{
			internal ScaledCursor(int[][] sharedChains, int rowCount, int stride) : base(sharedChains, rowCount * stride, stride)
			{
			}
		}

		/// <summary>
		/// Also bounds rows. Only cells in rows [StartRow, EndRow) and columns [StartColumn,
		/// EndColumn) are kept, renumbered within that rectangle. With stride 10, rows 2 to 4 and
		/// columns 1 to 4, cell 33 becomes (3 - 2) * 3 + 2 = 5.
		/// </summary>
		private sealed class BlockCollector : RangeBuilder.StridedCollector
		{
			private readonly int StartRow;
			private readonly int EndRow;
			internal BlockCollector(int[][] sharedChains, int[] output, IndexList runs, int stride, int startRow, int startColumn, int endRow, int endColumn) : base(sharedChains, output, runs, stride, startColumn, endColumn)
			{
				StartRow = startRow;
				EndRow = endRow;
			}
			protected override void AddCell(int cell)
			{
				int line = cell / Stride;
				int offset = cell % Stride;

				if (line >= StartRow && line < EndRow && offset >= StartColumn && offset < EndColumn)
                {
					Output[Count++] = (line - StartRow) * Width + offset - StartColumn;
				}
			}
		}
		/// <summary>
		/// Keeps positions inside a rectangle of rowCount rows and columnCount columns at
		/// (startRow, startColumn) of a grid stride cells wide, without renumbering them. Capacity,
		/// the rectangle's cell count, caps growth.
		/// </summary>
		private sealed class RectBuffer : RangeBuilder.OffsetBuffer
		{
			private readonly int Capacity;
			private readonly int StartColumn;
			private readonly int ColumnCount;
			private readonly int FirstIndex;
			private readonly int EndIndex;
			private readonly int Stride;
			internal RectBuffer(int[][] sharedChains, int startRow, int startColumn, int rowCount, int columnCount, int stride) : base(sharedChains)
			{
				Capacity = rowCount * columnCount;

				StartColumn = startColumn;

				ColumnCount = columnCount;

				FirstIndex = startRow * stride + startColumn;

				// FirstIndex is the rectangle's first cell and EndIndex is one past its last cell,
				// so a kept position lies in [FirstIndex, EndIndex) and in the column span.
				EndIndex = (startRow + rowCount - 1) * stride + startColumn + columnCount;

				Stride = stride;
			}
			protected override int ComputeCapacity(int extra)
			{
				return System.Math.Min(System.Math.Max(ItemCount + extra + 4, ItemCount << 1), Capacity);
			}
			internal override void Add(int cell)
			{
				if (cell < 0)
				{
					int[] chain = SharedChains[-cell - 1];

					AddRange(chain, 0, chain.Length);
					return;
				}

				if (cell >= FirstIndex && cell < EndIndex)
				{
					int offset = cell % Stride - StartColumn;

					if (offset >= 0 && offset < ColumnCount)
						AppendOne(cell);
				}
			}
			internal override void AddRange(int[] cells, int from, int to)
			{
				if (cells[from] >= EndIndex)
					return;

				if (cells[from] < FirstIndex)
				{
					from = System.Array.BinarySearch(cells, 1, to - from - 1, FirstIndex);

					if (from < 0)
					{
						from = -from - 1;

						if (from == to)
							return;
					}
				}

				// Copies in-window stretches at once. A cell outside the columns flushes the
				// stretch before it and restarts after it, and the first position at or past
				// EndIndex ends the input, since the input is sorted.
				for (int k = from; k < to; k++)
				{
					int cell = cells[k];

					if (cell >= EndIndex)
					{
						to = k;
						break;
					}

					cell = cell % Stride - StartColumn;

					if (cell <= -1 || cell >= ColumnCount)
					{
						if (from < k)
						{
							AppendRange(cells, from, k);
							from = k + 1;
						}
						else
							from++;
					}
				}

				if (from < to)
					AppendRange(cells, from, to);
			}
			internal override void Add(int[] cells, int from, int to)
			{
				if (from + 1 == to)
				{
					Add(cells[from]);
					return;
				}

				// Unsorted input, so each entry is checked on its own, and references are expanded
				// through AddRange.
				for (int k = from; k < to; k++)
				{
					int cell = cells[k];

					if (cell < 0)
					{
						if (from < k)
						{
							AppendRange(cells, from, k);
							from = k + 1;
						}
						else
							from++;

						int[] chain = SharedChains[-cell - 1];

						AddRange(chain, 0, chain.Length);
					}
					else
					{
						int offset = cell % Stride - StartColumn;

						if (cell < FirstIndex || cell >= EndIndex || offset <= -1 || offset >= ColumnCount)
						{
							if (from < k)
							{
								AppendRange(cells, from, k);
								from = k + 1;
							}
							else
								from++;
						}
					}
				}

				if (from < to)
					AppendRange(cells, from, to);
			}
		}
		/// <summary>
		/// InitialIndex is one past the last cell of the band of rowCount rows starting at
		/// startRow, and FirstIndex is the band's first cell.
		/// </summary>
		private abstract class BlockCursor : RangeBuilder.RangeCursor
		{
			private readonly int StartRow;
			private readonly int FirstIndex;
			internal BlockCursor(int[][] sharedChains, int startRow, int rowCount, int stride) : base(sharedChains, (startRow + rowCount) * stride, stride)
			{
				StartRow = startRow;

				FirstIndex = startRow * stride;
			}
		}
		/// <summary>
		/// Writes positions below Limit unchanged.
		/// </summary>
		private sealed class LimitCollector : RangeBuilder.IndexCollector
		{
			private readonly int Limit;
			internal LimitCollector(int[][] sharedChains, int[] output, IndexList runs, int limit) : base(sharedChains, output, runs)
			{
				Limit = limit;
			}
			internal override void Emit(int cell)
			{
				if (cell > -1)
				{
					if (cell < Limit)
						Output[Count++] = cell;
				}
				else
					Emit(SharedChains[-cell - 1]);
			}
			internal override void Emit(int[] cells)
			{
				// Sorted chain. If every position is below Limit, all form one group; if only the
				// first is, it is written alone; otherwise a binary search from index 2 gives the
				// count below Limit. For [1, 4, 9, 12] with Limit 10 the count is 3, so 1, 4 and 9
				// are written as a group.
				if (cells[0] >= Limit)
					return;

				if (cells[cells.Length - 1] < Limit)
				{
					Runs.lxu(Count);
					Runs.lxu(cells.Length);
					System.Array.Copy(cells, 0, Output, Count, cells.Length);
					Count += cells.Length;
				}
				else if (cells.Length < 3 || cells[1] >= Limit)
					Output[Count++] = cells[0];
				else
				{
					int length = System.Array.BinarySearch(cells, 2, cells.Length - 2, Limit);

					if (length < 0)
						length = -length - 1;

					Runs.lxu(Count);
					Runs.lxu(length);
					System.Array.Copy(cells, 0, Output, Count, length);
					Count += length;
				}
			}
			internal override void Emit(int from, int to)
			{
				if (from >= Limit)
					return;

				if (to > Limit)
					to = Limit;

				if (from + 1 == to)
					Output[Count++] = from;
				else
				{
					Runs.lxu(Count);
					Runs.lxu(to - from);

					for (; from < to; from++)
						Output[Count++] = from;
				}
			}
			internal override void Emit(int[] starts, int[] ends)
			{
				if (starts.Length == 1)
				{
					Emit(starts[0], ends[0]);
					return;
				}

				int added = 0;

				for (int k = 0; k < starts.Length; k++)
				{
					int cell = starts[k];

					if (cell >= Limit)
						break;

					int stop = ends[k];

					if (stop > Limit)
						stop = Limit;

					added += stop - cell;

					for (; cell < stop; cell++)
						Output[Count++] = cell;
				}

				if (added > 1)
				{
					Runs.lxu(Count - added);
					Runs.lxu(added);
				}
			}
		}
		/// <summary>
		/// Walks one row or column from start, with InitialIndex set to start - 1. Stride holds end
		/// - 1 when vertical, and 1 - end otherwise. Its sign picks whether CurrentCell reports the
		/// offset as a row or a column, and its value is the bound that IsAtEnd and SeekNext test
		/// against.
		/// </summary>
		private sealed class EdgeCursor : RangeBuilder.RangeCursor
		{
			internal EdgeCursor(int[][] sharedChains, int start, int end, bool vertical) : base(sharedChains, start - 1, vertical ? end - 1 : 1 - end)
			{
			}
			[System.Runtime.CompilerServices.SpecialName]
			internal override bool IsAtEnd()
			{
				return CurrentIndex == Stride;
			}
			[System.Runtime.CompilerServices.SpecialName]
			internal override long CurrentCell()
			{
				if (CurrentIndex == InitialIndex)
					return 0;

				// The offset from start is CurrentIndex - InitialIndex - 1. For example, start 5
				// and CurrentIndex 8 give 3.
				if (Stride < 0)
					return Aspose.Cells.Cell.cbjx(0, CurrentIndex - InitialIndex - 1, 1);

				return Aspose.Cells.Cell.cbjx(CurrentIndex - InitialIndex - 1, 0, 1);
			}
			internal override bool SeekNext(int[] cells)
			{
				// The largest position is taken when it is within the bound. Otherwise the search
				// leaves out the last element, which is known to exceed Stride, and takes Stride
				// itself or the largest position below it.
				int cell = cells[cells.Length - 1];

				if (cell <= CurrentIndex)
					return false;

				if (cell <= Stride)
				{
					CurrentIndex = cell;
					return true;
				}

				cell = System.Array.BinarySearch(cells, 0, cells.Length - 1, Stride);

				if (cell > -1)
				{
					CurrentIndex = Stride;
					return true;
				}

				cell = -cell - 2;

				if (cell < 0)
					return false;

				cell = cells[cell];

				if (cell > CurrentIndex)
				{
					CurrentIndex = cell;
					return true;
				}

				return false;
			}
			internal override bool SeekNext(int[] starts, int[] ends)
			{
				// If the last run ends within the bound, its last cell is taken. If it starts at
				// or before the bound, the bound lies inside it. Otherwise the last run starting
				// before the bound is used, with its last cell clamped to Stride.
				int cell = ends[ends.Length - 1] - 1;

				if (cell <= CurrentIndex)
					return false;

				if (cell <= Stride)
				{
					CurrentIndex = cell;
					return true;
				}
				else if (starts[starts.Length - 1] <= Stride)
				{
					CurrentIndex = Stride;
					return true;
				}
				else if (starts.Length < 2)
					return false;

				cell = System.Array.BinarySearch(starts, 0, starts.Length - 1, Stride);

				if (cell > -1)
				{
					CurrentIndex = Stride;
					return true;
				}

				cell = -cell - 2;

				if (cell < 0)
					return false;

				cell = ends[cell];

				if (cell > CurrentIndex)
				{
					CurrentIndex = System.Math.Min(cell - 1, Stride);
					return true;
				}

				return false;
			}
			internal override bool SeekNext(int cell)
			{
				if (cell < 0)
					return SeekNext(SharedChains[-cell - 1]);

				if (cell > CurrentIndex && cell <= Stride)
				{
					CurrentIndex = cell;
					return true;
				}

				return false;
			}

			internal override int SeekNext(int[] cells, int from, int to)
			{
				// Same scan as in the other cursors, ending early when an entry equals Stride.
				int found = -1;

				for (int k = from; k < to; k++)
				{
					int cell = cells[k];

					if (cell < 0)
					{
						if (SeekNext(SharedChains[-cell - 1]))
						{
							if (CurrentIndex == Stride)
								return k;

							found = k;
						}

						continue;
					}

					if (cell == Stride)
					{
						CurrentIndex = cell;

						return k;
					}

					if (cell > CurrentIndex && cell < Stride)
					{
						found = k;
						CurrentIndex = cell;
					}
				}

				return found;
			}
		}
	}
}
