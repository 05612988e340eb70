/*
 * Scans cursor positions within a bounded area and calls base-class hooks to decide when a result
 * is ready. NextSegment runs a pass for each value of caxs below caxr.Length. Each pass starts
 * from Reset and advances caxz, returning caya as soon as a hook reports true. If no pass returns
 * early, the result is Statistics.Sum over qbd, qbh and qbi + 1. currentRow and qbk carry the scan
 * position between steps.
 */
namespace Aspose.Cells
{
	internal sealed class MatchSearcher : MatchFinderBase
	{
		private readonly int lastRow;

		private readonly int lastColumn;

		private int currentRow = 0;

		public MatchSearcher(Cursor2[] cursors, EvalContext3 context, int firstRow, int firstColumn, int endRow, int endColumn, int flags)
			: base(cursors, context, firstRow, firstColumn, flags)
		{
			lastRow = endRow;
			lastColumn = endColumn;
		}

		/// <summary>
		/// Clears the row and qbk after the base reset, so each pass of NextSegment starts from row
		/// 0.
		/// </summary>
		protected override void Reset()
		{
			base.Reset();
			currentRow = 0;
			qbk = 0;
		}

		public override FormulaValue2 NextSegment()
		{
			caxs = 0;
			caxt = true;
			while (caxs < caxr.Length)
			{
				Reset();
				while (caxz.lpe())
				{
					if (caxu)
					{
						currentRow = caxz.lpb();
						// Once the cursor's row passes lastRow, the pass can end only through
						// caye, cayg or qbm.
						if (currentRow > lastRow)
						{
							if (caxw && caye())
							{
								return caya;
							}
							if (cayg() || qbm())
							{
								return caya;
							}
						}
						else
						{
							// qbj is the cursor's lpc minus qbe. Hooks run when it moves beyond
							// qbk, and different ones run when it also exceeds qbi.
							qbj = caxz.lpc() - qbe;
							if (qbj > qbk)
							{
								if (caxw && caye())
								{
									return caya;
								}
								if (qbj > qbi)
								{
									if (cayg() || qbm())
									{
										return caya;
									}
									continue;
								}
								qbn();
							}
							if (cayf())
							{
								return caya;
							}
							qbo();
							if (qbj == qbi)
							{
								caxu = false;
								caxv = true;
								if (caxw)
								{
									// With caxw set, qbk moves past the match by qbe + 1. When qbk
									// reaches qbf, it wraps to 0 and currentRow advances. Example:
									// qbe 2, qbf 6 and qbk 3 give 6, so the row advances and qbk
									// returns to 0.
									qbk += qbe + 1;
									if (qbk == qbf)
									{
										currentRow++;
										qbk = 0;
									}
								}
							}
							else
							{
								qbk++;
							}
						}
					}
					else if (caxv)
					{
						if (caxw)
						{
							if (caxz.lpb() > currentRow)
							{
								if (caye())
								{
									return caya;
								}
							}
							else if (qbk < caxz.lpc())
							{
								if (caye())
								{
									return caya;
								}
							}
							else
							{
								qbk++;
								if (qbk == qbf)
								{
									currentRow++;
									qbk = 0;
								}
							}
						}
						if (cayg())
						{
							return caya;
						}
					}
					else
					{
						if (caxw)
						{
							if (caxz.lpb() > currentRow)
							{
								if (caye())
								{
									return caya;
								}
								currentRow = caxz.lpb();
							}
							else if (qbk < caxz.lpc())
							{
								if (caye())
								{
									return caya;
								}
								qbj = caxz.lpc();
							}
							else
							{
								qbj = qbk;
							}
						}
						else
						{
							currentRow = caxz.lpb();
							qbj = caxz.lpc();
						}
						if (currentRow == lastRow)
						{
							if (qbj > qbg)
							{
								qbj -= qbe;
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
								qbk = qbh;
								qbn();
								if (cayf())
								{
									return caya;
								}
								qbo();
							}
							else if (qbj == qbg)
							{
								if (cayf())
								{
									return caya;
								}
								if (qbh == qbi)
								{
									if (qbp())
									{
										return caya;
									}
									continue;
								}
								qbj -= qbe;
								qbo();
								if (caxw)
								{
									qbk = qbj + 1;
								}
							}
							else if (cayg())
							{
								return caya;
							}
						}
						else if (currentRow > lastRow)
						{
							if (caxw && caye())
							{
								return caya;
							}
							if (caxx)
							{
								cayc();
								return caya;
							}
							qbm();
						}
						else
						{
							if (cayg())
							{
								return caya;
							}
						}
					}
				}
				if (qbq())
				{
					return caya;
				}
				caxs++;
			}
			// Reached only when no hook returned early during any pass.
			return new NumberValue(Statistics.Sum(qbd, qbh, qbi + 1));
		}
	}
}
