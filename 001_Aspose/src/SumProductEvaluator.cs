/// <summary>
/// Walks the cursors handed to the base class one by one, consuming each cursor's positions while
/// tracking a column counter that wraps at columnCount and advances qbk. Positions in targetColumn
/// are mostly handed to qbo. Other columns past the target go through StoreFactor, which overwrites
/// or multiplies slots of qbd indexed by qbj. The flags caxu and caxv form a mode: neither is set
/// before the first in-range position, caxu is set while positions are in range, and caxv is set
/// once qbj reaches qbi. Whenever a base helper returns true, the call ends early with caya;
/// otherwise it returns the sum of qbd taken with bounds qbh and qbi + 1.
/// </summary>
internal sealed class SumProductEvaluator : MatchFinderBase
{
	private readonly int targetColumn;

	private readonly int columnCount;

	/// <summary>
	/// True only when the target is the final column. For example, target 2 of 3 columns gives
	/// true, and finishing the target column then ends the row.
	/// </summary>
	private readonly bool isLastColumn;

	private int currentColumn;

	/// <summary>
	/// Column counter within the current row; it is cleared by ResetRow and wrapped to 0 with qbk
	/// incremented when it reaches columnCount.
	/// </summary>
	private int columnPosition;

	public SumProductEvaluator(Cursor2[] cursors, EvalContext3 context, int baseStart, int baseEnd, int column, int baseLimit, int columns)
		: base(cursors, context, baseStart, baseEnd, baseLimit)
	{
		targetColumn = column;
		columnCount = columns;
		isLastColumn = targetColumn == columnCount - 1;
	}

	/// <summary>
	/// Clears the column counter after the base reset, so each cursor starts counting at column 0.
	/// </summary>
	protected override void ResetRow()
	{
		base.ResetRow();
		columnPosition = 0;
	}

	/// <summary>
	/// Overwrites the slot while caxx or caxt is true, and multiplies caxy into it otherwise.
	/// </summary>
	private void StoreFactor()
	{
		if (caxx || caxt)
		{
			qbd[qbj] = caxy;
		}
		else
		{
			qbd[qbj] *= caxy;
		}
	}

	public override FormulaValue2 ComputeNextBlock()
	{
		// Restarts the cursor index and sets caxt, so the first writes through StoreFactor
		// overwrite slots instead of multiplying into stale values.
		caxs = 0;
		caxt = true;
		while (caxs < caxr.Length)
		{
			ResetRow();
			// Consumes positions of the current cursor until caxz.lpe() returns false.
			while (caxz.lpe())
			{
				if (caxw)
				{
					if (caxu)
					{
						// qbj is caxz.lpb() shifted down by qbe. When it has moved past qbk, the
						// pending state is settled before this position is used.
						qbj = caxz.lpb() - qbe;
						if (qbj > qbk)
						{
							if (caye())
							{
								return caya;
							}
							if (columnPosition > targetColumn)
							{
								qbk++;
							}
							// A position past qbi leaves the range, and the loop continues only
							// when both cayg and qbm return false.
							if (qbj > qbi)
							{
								if (!cayg() && !qbm())
								{
									continue;
								}
								return caya;
							}
							if (qbj > qbk)
							{
								qbn();
							}
							currentColumn = caxz.lpc();
						}
						else
						{
							currentColumn = caxz.lpc();
							if (currentColumn > columnPosition && caye())
							{
								return caya;
							}
						}
						if (currentColumn == targetColumn)
						{
							if (cayf())
							{
								return caya;
							}
							qbo();
							if (caxw)
							{
								// When the target is the last column, finishing it completes a
								// row: qbk advances and the counter wraps to 0. Otherwise only the
								// column counter moves.
								if (isLastColumn)
								{
									qbk++;
									columnPosition = 0;
								}
								else
								{
									columnPosition++;
								}
								// Reaching qbi switches from caxu to caxv mode, and qbk is shifted
								// by qbe, the same offset subtracted from qbj.
								if (qbj == qbi)
								{
									caxu = false;
									caxv = true;
									qbk += qbe;
								}
							}
							else if (qbj == qbi)
							{
								caxu = false;
								caxv = true;
							}
						}
						else
						{
							if (cayg())
							{
								return caya;
							}
							if (currentColumn >= targetColumn)
							{
								StoreFactor();
								if (caxw)
								{
									columnPosition++;
									// When the target is the last column, the row wrap already
									// happened in the target branch, so it is not repeated here.
									if (!isLastColumn && columnPosition == columnCount)
									{
										qbk++;
										columnPosition = 0;
									}
									if (qbj == qbi)
									{
										caxu = false;
										caxv = true;
										qbk += qbe;
									}
								}
								else if (qbj == qbi)
								{
									caxu = false;
									caxv = true;
								}
							}
						}
					}
					else if (caxv)
					{
						// Positions ahead of the counters go to caye; otherwise the column counter
						// advances and wraps as usual.
						if (columnPosition < caxz.lpc() || qbk < caxz.lpb())
						{
							if (caye())
							{
								return caya;
							}
						}
						else
						{
							columnPosition++;
							if (columnPosition == columnCount)
							{
								qbk++;
								columnPosition = 0;
							}
						}
						if (cayg())
						{
							return caya;
						}
					}
					else
					{
						// With neither mode flag set, qbj and the column are read straight from
						// the cursor, without the qbe offset.
						qbj = caxz.lpb();
						currentColumn = caxz.lpc();
						if (columnPosition < currentColumn || qbk < qbj)
						{
							if (caye())
							{
								return caya;
							}
							// A column past the target moves qbj up by one before it is compared
							// with qbg.
							if (currentColumn > targetColumn)
							{
								qbj++;
							}
							if (qbj >= qbg)
							{
								qbj -= qbe;
								if (qbj > qbi)
								{
									if (cayg())
									{
										return caya;
									}
									qbk = qbh;
									if (qbm())
									{
										return caya;
									}
								}
								else if (currentColumn == targetColumn)
								{
									if (cayf())
									{
										return caya;
									}
									if (qbj == qbi)
									{
										// When caxx is set and cayb is exactly 0.0, cayc runs and
										// caya is returned without writing to qbd.
										if (caxx && cayb == 0.0)
										{
											cayc();
											return caya;
										}
										caxv = true;
										qbk = qbh;
										qbn();
										qbo();
									}
									else
									{
										caxu = true;
										qbk = qbh;
										qbn();
										qbo();
										qbk++;
									}
								}
								else
								{
									if (cayg())
									{
										return caya;
									}
									qbk = qbh;
									qbn();
									caxu = true;
								}
							}
							else if (cayg())
							{
								return caya;
							}
						}
						else if (qbj == qbg)
						{
							if (currentColumn == targetColumn)
							{
								if (cayf())
								{
									return caya;
								}
								// When qbi equals qbh, the range has a single slot, so qbp handles
								// it instead of entering caxu mode.
								if (qbi == qbh)
								{
									if (qbp())
									{
										return caya;
									}
								}
								else
								{
									caxu = true;
									qbo();
								}
							}
							else
							{
								if (cayg())
								{
									return caya;
								}
								caxu = true;
							}
							columnPosition++;
							qbk = qbh;
						}
						else
						{
							if (cayg())
							{
								return caya;
							}
							columnPosition++;
							if (columnPosition == columnCount)
							{
								qbk++;
								columnPosition = 0;
							}
						}
					}
				}
				else if (caxu)
				{
					// When caxw is false, the column counter is not used, and only qbj, qbk and
					// the column decide where values go.
					qbj = caxz.lpb() - qbe;
					if (qbj > qbk)
					{
						if (qbj > qbi)
						{
							if (cayg() || qbm())
							{
								return caya;
							}
						}
						else
						{
							currentColumn = caxz.lpc();
							if (currentColumn == targetColumn)
							{
								if (cayf())
								{
									return caya;
								}
								qbn();
								qbo();
								if (qbj == qbi)
								{
									caxu = false;
									caxv = true;
								}
								else
								{
									qbk++;
								}
							}
							else
							{
								if (cayg())
								{
									return caya;
								}
								// qbj is incremented for a column past the target; reaching or
								// passing qbi then switches to caxv.
								if (currentColumn > targetColumn)
								{
									qbj++;
								}
								qbn();
								if (qbj >= qbi)
								{
									caxu = false;
									caxv = true;
								}
								else
								{
									qbk++;
								}
							}
						}
					}
					else
					{
						currentColumn = caxz.lpc();
						if (currentColumn == targetColumn)
						{
							if (cayf())
							{
								return caya;
							}
							qbo();
							if (qbj == qbi)
							{
								caxu = false;
								caxv = true;
							}
							else
							{
								qbk++;
							}
						}
						else
						{
							if (cayg())
							{
								return caya;
							}
							// Only columns strictly past the target store a factor; earlier
							// columns are passed over after cayg.
							if (currentColumn > targetColumn)
							{
								StoreFactor();
								if (qbj == qbi)
								{
									caxu = false;
									caxv = true;
								}
								else
								{
									qbk++;
								}
							}
						}
					}
				}
				else if (caxv)
				{
					// In caxv mode with caxw false, each remaining position only goes through
					// cayg.
					if (cayg())
					{
						return caya;
					}
				}
				else
				{
					qbj = caxz.lpb();
					if (qbj >= qbg)
					{
						qbj -= qbe;
						if (qbj > qbi)
						{
							if (cayg())
							{
								return caya;
							}
							// With caxx set, leaving the range calls cayc and returns at once,
							// instead of resetting qbk to qbh.
							if (caxx)
							{
								cayc();
								return caya;
							}
							qbk = qbh;
							qbm();
						}
						else
						{
							currentColumn = caxz.lpc();
							if (currentColumn == targetColumn)
							{
								if (cayf())
								{
									return caya;
								}
								if (qbj == qbi)
								{
									if (caxx && cayb == 0.0)
									{
										cayc();
										return caya;
									}
									qbk = qbh;
									qbn();
									qbo();
									caxv = true;
								}
								else
								{
									qbk = qbh;
									qbn();
									qbo();
									qbk++;
									caxu = true;
								}
							}
							else
							{
								if (cayg())
								{
									return caya;
								}
								if (currentColumn > targetColumn)
								{
									qbj++;
									if (qbj > qbi)
									{
										if (caxx)
										{
											cayc();
											return caya;
										}
										qbk = qbh;
										qbm();
										continue;
									}
								}
								qbk = qbh;
								qbn();
								caxu = true;
							}
						}
					}
					else if (cayg())
					{
						return caya;
					}
				}
			}
			// After a cursor is used up, qbq can still end the call early; otherwise the next
			// cursor in caxr is taken.
			if (qbq())
			{
				return caya;
			}
			caxs++;
		}
		// Reached only when no helper returned early.
		return new NumberValue(Statistics.Sum(qbd, qbh, qbi + 1));
	}
}
