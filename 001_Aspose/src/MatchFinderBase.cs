/// <summary>
/// Keeps one weight per offset from first to last and, for each row in caxr, walks the positions
/// reported by Current. At each position it overwrites or multiplies weights with caxy or cayb.
/// Between rows it trims zero weights from both ends of the live range. It finally returns the sum
/// of the weights still in range. Evaluate moves between three modes: IsPending, IsLocked and
/// neither. Any TryEvaluate call or FindNext can end it early with caya.
/// </summary>
internal class MatchFinderBase : PagedEnumerator
{
	/// <summary>
	/// Indexed by offset from first, so first=3 and last=7 give five entries indexed 0 to 4.
	/// </summary>
	protected readonly double[] weights;
	protected readonly int window;
	protected readonly int limit;
	/// <summary>
	/// Absolute position of weights[start]; AdvanceRow keeps it equal to start plus window.
	/// </summary>
	protected int lowerBound;
	protected int start;
	protected int end;
	protected int target;
	protected int cursor;

	public MatchFinderBase(Cursor2[] cursors, EvalContext3 context, int first, int last, int maxIndex) : base(cursors, context)
	{
		this.window = first;
		this.limit = maxIndex;
		this.lowerBound = first;
		this.start = 0;
		// Offsets are stored relative to first, so end is the last valid index of weights.
		this.end = last - first;
		this.weights = new double[this.end + 1];
	}

	protected override void Prepare()
	{
		base.Prepare();
		this.cursor = 0;
		// IsPending starts true only when lowerBound is 0.
		if (this.lowerBound == 0)
		{
			this.IsPending = true;
			return;
		}
		this.IsPending = false;
	}

	/// <summary>
	/// Finishes the row from cursor to end and locks it. Under caxx it cuts end to just before
	/// cursor, or calls FindNext and returns true when cursor has not passed start.
	/// </summary>
	protected bool ScanForward()
	{
		if (this.caxx)
		{
			if (this.cursor > this.start)
			{
				this.end = this.cursor - 1;
			}
			else
			{
				this.FindNext();
				return true;
			}
		}
		else if (this.caxt)
		{
			ArrayUtil.FillDoubles(this.weights, this.cursor, this.end + 1, this.caxy);
		}
		else
		{
			// Multiplies cursor through end inclusive, so cursor=2 and end=4 touch indices 2, 3
			// and 4.
			this.weights[this.cursor] *= this.caxy;
			if (this.cursor < this.end)
			{
				do
				{
					this.cursor++;
					this.weights[this.cursor] *= this.caxy;
				}
				while (this.cursor != this.end);
			}
		}
		this.IsPending = false;
		this.IsLocked = true;
		return false;
	}

	/// <summary>
	/// Covers cursor up to but not including target, and leaves cursor on target for SetTarget.
	/// </summary>
	protected void ApplyRange()
	{
		if (this.caxx || this.caxt)
		{
			ArrayUtil.FillDoubles(this.weights, this.cursor, this.target, this.caxy);
			this.cursor = this.target;
			return;
		}
		// For example, cursor=1 and target=3 multiply indices 1 and 2 and leave cursor at 3.
		this.weights[this.cursor] *= this.caxy;
		this.cursor++;
		if (this.cursor < this.target)
		{
			do
			{
				this.weights[this.cursor] *= this.caxy;
				this.cursor++;
			}
			while (this.cursor != this.target);
		}
	}

	protected void SetTarget()
	{
		// caxt is set only by Evaluate before the first row and is cleared in AdvanceRow, so later
		// rows multiply instead of overwriting.
		if (this.caxt)
		{
			this.weights[this.target] = this.cayb;
			return;
		}
		this.weights[this.target] *= this.cayb;
	}

	protected bool ApplyRemainder()
	{
		// A zero factor ends the work through FindNext.
		if (this.cayb == 0.0)
		{
			this.FindNext();
			return true;
		}
		if (this.caxt)
		{
			// Subtracting window turns the absolute target into an offset.
			this.weights[this.target - this.window] = this.cayb;
		}
		else
		{
			this.weights[this.target - this.window] *= this.cayb;
		}
		if (this.NeedsEvaluation)
		{
			this.cursor = this.target + 1;
		}
		this.IsLocked = true;
		return false;
	}

	/// <summary>
	/// Closes the current row, then trims zero weights from both ends of the range.
	/// </summary>
	protected bool AdvanceRow()
	{
		this.caxt = false;
		if (this.IsPending)
		{
			if (this.NeedsEvaluation && this.TryEvaluatePrimary())
			{
				return true;
			}
			this.ScanForward();
		}
		else if (!this.IsLocked)
		{
			if (this.NeedsEvaluation && this.TryEvaluatePrimary())
			{
				return true;
			}
			if (this.caxx)
			{
				this.FindNext();
				return true;
			}
			this.cursor = this.start;
			this.ScanForward();
		}
		else if (this.NeedsEvaluation && this.cursor < this.limit && this.TryEvaluatePrimary())
		{
			return true;
		}
		// After the last row no trimming is done.
		if (this.caxs == this.caxr.Length - 1)
		{
			return false;
		}
		// Moves start past leading zeros; if every weight up to end is zero it calls FindNext. For
		// example, window=3 and start moving to 2 give lowerBound 5.
		if (this.weights[this.start] == 0.0)
		{
			if (this.start == this.end)
			{
				this.FindNext();
				return true;
			}
			while (true)
			{
				this.start++;
				if (this.weights[this.start] != 0.0)
				{
					break;
				}
				if (this.start == this.end)
				{
					this.FindNext();
					return true;
				}
			}
			this.lowerBound = this.start + this.window;
		}
		// The loop stops no later than start, because weights[start] is known to be nonzero here.
		if (this.weights[this.end] == 0.0)
		{
			do
			{
				this.end--;
			}
			while (this.weights[this.end] == 0.0);
		}
		return false;
	}

	public override FormulaValue2 Evaluate()
	{
		this.caxs = 0;
		this.caxt = true;
		while (this.caxs < this.caxr.Length)
		{
			this.Prepare();
			while (this.Current.lpe())
			{
				if (this.IsPending)
				{
					// In pending mode the position is turned into an offset before it is compared
					// with cursor and end.
					this.target = this.Current.lpa() - this.window;
					if (this.target > this.cursor)
					{
						if (this.NeedsEvaluation && this.TryEvaluatePrimary())
						{
							return this.caya;
						}
						// A position past end means the rest of the row is finished by
						// ScanForward.
						if (this.target > this.end)
						{
							if (this.TryEvaluateFallback())
							{
								return this.caya;
							}
							if (!this.ScanForward())
							{
								continue;
							}
							return this.caya;
						}
						else
						{
							if (this.TryEvaluateSecondary())
							{
								return this.caya;
							}
							this.ApplyRange();
						}
					}
					else if (this.TryEvaluateSecondary())
					{
						return this.caya;
					}
					this.SetTarget();
					if (this.cursor == this.end)
					{
						this.IsPending = false;
						this.IsLocked = true;
						if (this.NeedsEvaluation)
						{
							// Moves cursor to the absolute position after last; window=3 and end=4
							// give 8.
							this.cursor += this.window + 1;
						}
					}
					else
					{
						this.cursor++;
					}
				}
				else if (this.IsLocked)
				{
					if (this.NeedsEvaluation)
					{
						if (this.cursor < this.Current.lpa())
						{
							if (this.TryEvaluatePrimary())
							{
								return this.caya;
							}
						}
						else
						{
							this.cursor++;
						}
					}
					if (this.TryEvaluateFallback())
					{
						return this.caya;
					}
				}
				else
				{
					// In this mode target is absolute; it is compared with lowerBound before
					// window is subtracted.
					this.target = this.Current.lpa();
					if (this.target > this.cursor)
					{
						if (this.NeedsEvaluation && this.TryEvaluatePrimary())
						{
							return this.caya;
						}
						if (this.target > this.lowerBound)
						{
							this.target -= this.window;
							if (this.target > this.end)
							{
								if (this.TryEvaluateFallback())
								{
									return this.caya;
								}
								if (this.caxx)
								{
									this.FindNext();
									return this.caya;
								}
								this.cursor = this.start;
								this.ScanForward();
								continue;
							}
							else
							{
								if (this.TryEvaluateSecondary())
								{
									return this.caya;
								}
								// The position lands on end, so the row locks at once instead of
								// going pending.
								if (this.target == this.end)
								{
									if (this.caxx && this.cayb == 0.0)
									{
										this.FindNext();
										return this.caya;
									}
									this.IsLocked = true;
									this.cursor = this.start;
									this.ApplyRange();
									this.SetTarget();
									continue;
								}
								else
								{
									this.IsPending = true;
									this.cursor = this.start;
									this.ApplyRange();
									this.SetTarget();
									this.cursor++;
									continue;
								}
							}
						}
					}
					// Equal to lowerBound means the offset is exactly start.
					if (this.target == this.lowerBound)
					{
						if (this.TryEvaluateSecondary())
						{
							return this.caya;
						}
						if (this.end > this.start)
						{
							this.IsPending = true;
							this.target -= this.window;
							this.SetTarget();
							this.cursor = this.target + 1;
						}
						else if (this.ApplyRemainder())
						{
							return this.caya;
						}
					}
					else
					{
						if (this.TryEvaluateFallback())
						{
							return this.caya;
						}
						this.cursor++;
					}
				}
			}
			if (this.AdvanceRow())
			{
				return this.caya;
			}
			this.caxs++;
		}
		// Sums weights from start to end inclusive.
		return new NumberValue(Statistics.Sum(this.weights, this.start, this.end + 1));
	}
}
