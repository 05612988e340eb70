/// <summary>
/// Represents a binary or unary arithmetic node over INumericValue2 operands, chosen by an integer
/// operation code from 1 to 9. Evaluation is not done here: Resolve passes the operands and the
/// optional LengthValue2 to the matching OperatorFactory method and evaluates the node it returns.
/// ComputeConstant folds the tree on its own, using only ArithmeticExpression and NumberResult
/// leaves. The rank is fixed at construction from the operand ranks. Equality and hashing both
/// cover rank, both operands and the code, and ReplaceOperand changes operands in place, so the
/// hash can change after a replacement.
/// </summary>
internal sealed class ArithmeticExpression : IBlendResult, CellBox, INumericValue2
{
	/// <summary>
	/// ToString indexes this string by the operation code for codes 1 to 5, so it needs at least
	/// six characters.
	/// </summary>
	private static string operatorSymbols = StringTable5.Lookup(-843836749);
	private readonly int operation;
	private INumericValue2 left;
	private INumericValue2 right;
	/// <summary>
	/// Set once in a constructor: multiplication adds the operand ranks, division subtracts them,
	/// and every other code copies the left rank.
	/// </summary>
	private readonly int rank;
	public ArithmeticExpression(int type, INumericValue2 f, INumericValue2 g)
	{
		operation = type;
		left = f;
		right = g;
		// For two operands of rank 1, code 3 gives rank 2 and code 4 gives rank 0. The code itself
		// is not checked here, so an unknown code only fails later in Resolve.
		switch (type)
		{
			case 3:
			{
				rank = f.Rank() + g.Rank();
				break;
			}
			case 4:
			{
				rank = f.Rank() - g.Rank();
				break;
			}
			default:
			{
				rank = f.Rank();
				break;
			}
		}
	}
	/// <summary>
	/// Unary form for codes such as 6 and 7. Right stays null, so ComputeConstant sees a zero right
	/// value and takes its unary branch.
	/// </summary>
	public ArithmeticExpression(int type, INumericValue2 f)
	{
		operation = type;
		left = f;
		rank = f.Rank();
	}
	/// <summary>
	/// Builds the concrete operator node anew on each call. It passes y through unchanged, and y
	/// may be null.
	/// </summary>
	private INumericValue2 Resolve(LengthValue2 y)
	{
		switch (operation)
		{
			case 1:
			{
				return OperatorFactory.Add(left, right, y);
			}
			case 2:
			{
				return OperatorFactory.Subtract(left, right, y);
			}
			case 3:
			{
				return OperatorFactory.Multiply(left, right, y);
			}
			case 4:
			{
				return OperatorFactory.Divide(left, right, y);
			}
			case 5:
			{
				return OperatorFactory.Modulo(left, right, y);
			}
			case 6:
			{
				return OperatorFactory.Negate(left, y);
			}
			case 7:
			{
				return OperatorFactory.Abs(left, y);
			}
			case 8:
			{
				return OperatorFactory.Max(left, right, y);
			}
			case 9:
			{
				return OperatorFactory.Min(left, right, y);
			}
			default:
			{
				// Any code outside 1 to 9 throws EvaluationException, which Offset turns into 0.
				throw new EvaluationException(StringTable5.Lookup(-843836602) + operation);
			}
		}
	}
	public double Evaluate()
	{
		// Passes null as the length context both to Resolve and to the resolved node.
		return Resolve(null).Evaluate((LengthValue2)null);
	}
	public double Evaluate(LengthValue2 y)
	{
		return Resolve(y).Evaluate(y);
	}
	public int Rank()
	{
		return rank;
	}
	public bool IsEnabled()
	{
		return false;
	}
	public void SetOffset(int t)
	{
	}
	public override CellBox Simplify()
	{
		// Only a rank-1 expression returns itself; any other rank yields null.
		if (rank == 1)
		{
			return this;
		}
		return null;
	}
	public override INumericValue2 Normalize()
	{
		return this;
	}
	public int Offset()
	{
		// The int cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2. Only
		// EvaluationException is caught; other exceptions propagate.
		try
		{
			return (int)Evaluate();
		}
		catch (EvaluationException)
		{
			return 0;
		}
	}
	public int Offset(LengthValue2 y)
	{
		try
		{
			return (int)Evaluate(y);
		}
		catch (EvaluationException)
		{
			return 0;
		}
	}
	public double ComputeConstant()
	{
		// Zero doubles as "no value": an operand that is neither ArithmeticExpression nor
		// NumberResult, or a null right, contributes 0.0.
		double leftValue = 0.0;
		double rightValue = 0.0;
		if (left is ArithmeticExpression)
		{
			leftValue = ((ArithmeticExpression)left).ComputeConstant();
		}
		else
		{
			if (left is NumberResult)
			{
				leftValue = ((NumberResult)left).GetNumber();
			}
		}
		if (right is ArithmeticExpression)
		{
			rightValue = ((ArithmeticExpression)right).ComputeConstant();
		}
		else
		{
			if (right is NumberResult)
			{
				rightValue = ((NumberResult)right).GetNumber();
			}
		}
		// With both sides non-zero, a left of 3 and a right of 4 give 12 for code 3 and 0.75 for
		// code 4. Codes 6 and 7 match nothing here and reach the final 0.0.
		if (leftValue != 0.0 && rightValue != 0.0)
		{
			switch (operation)
			{
				case 1:
				{
					return leftValue + rightValue;
				}
				case 2:
				{
					return leftValue - rightValue;
				}
				case 3:
				{
					return leftValue * rightValue;
				}
				case 4:
				{
					return leftValue / rightValue;
				}
				case 5:
				{
					return leftValue % rightValue;
				}
				case 9:
				{
					return System.Math.Min(leftValue, rightValue);
				}
				case 8:
				{
					return System.Math.Max(leftValue, rightValue);
				}
			}
		}
		else
		{
			// With only the left non-zero, codes 6 and 7 apply to it and every other code returns
			// it unchanged. So 5 with code 6 gives -5, and 5 with code 1 gives 5.
			if (leftValue != 0.0)
			{
				switch (operation)
				{
					case 6:
					{
						return -(leftValue);
					}
					case 7:
					{
						return System.Math.Abs(leftValue);
					}
				}
				return leftValue;
			}
			else
			{
				// With only the right non-zero, its value is returned whatever the code; with both
				// zero, the result is 0.0.
				if (rightValue != 0.0)
				{
					return rightValue;
				}
			}
		}
		return 0.0;
	}
	public override string ToString()
	{
		switch (operation)
		{
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			{
				// Operands are formatted through their own ToString; a null right concatenates as
				// empty text.
				return StringTable5.Lookup(-844758401) + left + StringTable5.Lookup(-844756260) + operatorSymbols[operation] + right + StringTable5.Lookup(-844758521);
			}
			case 6:
			{
				return StringTable5.Lookup(-844748075) + left;
			}
			case 8:
			{
				return StringTable5.Lookup(-844951373) + left + StringTable5.Lookup(-844758424) + right + StringTable5.Lookup(-844758521);
			}
			case 9:
			{
				return StringTable5.Lookup(-844951368) + left + StringTable5.Lookup(-844758424) + right + StringTable5.Lookup(-844758521);
			}
			case 7:
			{
				return StringTable5.Lookup(-843836584) + left + StringTable5.Lookup(-844758521);
			}
		}
		// Unknown codes produce a string that names the code rather than throwing.
		return StringTable5.Lookup(-843836563) + operation;
	}
	public override int GetHashCode()
	{
		int hash = 1;
		// Combines the same four fields that Equals compares, so equal expressions get the same
		// hash.
		hash = 31 * hash + rank;
		hash = 31 * hash + ObjectComparer.HashOf(left);
		hash = 31 * hash + ObjectComparer.HashOf(right);
		hash = 31 * hash + operation;
		return hash;
	}
	public override bool Equals(object obj)
	{
		// Checks reference identity first. Any object that is not an ArithmeticExpression is
		// unequal, even if it has the same value.
		if (this == obj)
		{
			return true;
		}
		if (!(obj is ArithmeticExpression))
		{
			return false;
		}
		ArithmeticExpression other = (ArithmeticExpression)obj;
		if (rank == other.rank && ObjectComparer.AreEqual(left, other.left) && ObjectComparer.AreEqual(right, other.right) && operation == other.operation)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// left must be non-null; right may be null for unary codes. The search does not descend into
	/// a newly inserted expression.
	/// </summary>
	public void ReplaceOperand(INumericValue2 oldOperand, INumericValue2 newOperand)
	{
		// Matches by Equals, so an operand equal to oldOperand is replaced on either side, or on
		// both sides if both match.
		if (left.Equals(oldOperand))
		{
			left = newOperand;
		}
		if (right != null && right.Equals(oldOperand))
		{
			right = newOperand;
		}
		ArithmeticExpression leftExpression = left as ArithmeticExpression;
		// The reference test keeps the walk out of a newOperand just placed here; otherwise it
		// would search and possibly rewrite that too.
		if (leftExpression != null && !object.ReferenceEquals(left, newOperand))
		{
			leftExpression.ReplaceOperand(oldOperand, newOperand);
		}
		ArithmeticExpression rightExpression = right as ArithmeticExpression;
		if (rightExpression != null && !object.ReferenceEquals(right, newOperand))
		{
			rightExpression.ReplaceOperand(oldOperand, newOperand);
		}
	}
	public override int Count()
	{
		return base.Count();
	}
}
