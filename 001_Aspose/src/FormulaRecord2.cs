/*
 * An immutable record of eight parts plus a result type derived from the formula. Open writes it
 * as a nine-entry vector in field order. The constructor requires leftRef, operands, name and
 * location, and allows rightRef and alternateOperands only together. The factory methods turn an
 * object or a token expression into an Asn1Collection and pass it to a constructor that takes a
 * collection.
 */
using Aspose.Cells;
using System;

internal sealed partial class FormulaRecord2 : WritableContent
{
	private readonly Asn1Integer resultType;

	private readonly PairExpression formula;

	private readonly Chain operands;

	private readonly FunctionWrapper leftRef;

	private readonly FunctionWrapper rightRef;

	private readonly SequenceWrapper3 name;

	private readonly Chain alternateOperands;

	private readonly BodyBlock location;

	private readonly Chain extraOperands;

	public FormulaRecord2(PairExpression formula, Chain operands, FunctionWrapper leftRef, FunctionWrapper rightRef, SequenceWrapper3 name, Chain alternateOperands, BodyBlock location, Chain extraOperands)
	{
		// rightRef and alternateOperands must be both present or both absent. One without the
		// other throws ArgumentException.
		if ((rightRef == null) != (alternateOperands == null))
		{
			throw new ArgumentException(StringTable.xjd(-301986166));
		}
		resultType = ComputeResultType(formula);
		this.formula = formula;
		this.leftRef = leftRef ?? throw new ArgumentNullException(StringTable.xjd(-301986095));
		this.rightRef = rightRef;
		this.operands = operands ?? throw new ArgumentNullException(StringTable.xjd(-301986098));
		this.name = name ?? throw new ArgumentNullException(StringTable.xjd(-301986245));
		this.alternateOperands = alternateOperands;
		this.location = location ?? throw new ArgumentNullException(StringTable.xjd(-301986256));
		this.extraOperands = extraOperands;
	}

	/// <summary>
	/// Null gives null, an existing FormulaRecord2 is returned as it is, and any other value is
	/// parsed as a collection.
	/// </summary>
	public static FormulaRecord2 FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		if (value is FormulaRecord2 result)
		{
			return result;
		}
		return new FormulaRecord2(Asn1Collection.FromObject(value));
	}

	public static FormulaRecord2 FromToken(CellRangeExpression expression, bool isExplicit)
	{
		return new FormulaRecord2(Asn1Collection.FromStream(expression, isExplicit));
	}

	public static FormulaRecord2 FromTokenChecked(CellRangeExpression expression, bool isExplicit)
	{
		return new FormulaRecord2(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public Asn1Integer GetResultType()
	{
		return resultType;
	}

	public PairExpression GetFormula()
	{
		return formula;
	}

	public Chain GetOperands()
	{
		return operands;
	}

	public FunctionWrapper GetLeftRef()
	{
		return leftRef;
	}

	public FunctionWrapper GetRightRef()
	{
		return rightRef;
	}

	public SequenceWrapper3 GetName()
	{
		return name;
	}

	public Chain GetAlternateOperands()
	{
		return alternateOperands;
	}

	public BodyBlock GetLocation()
	{
		return location;
	}

	public Chain GetExtraOperands()
	{
		return extraOperands;
	}

	public override BinaryObject Open()
	{
		// The four optional parts go through the tagged overload with tags 0 to 3, so a null
		// optional part still keeps its tag position in the call order.
		Asn1Vector vector = new Asn1Vector(9);
		vector.aguv(resultType);
		vector.aguv(false, 0, formula);
		vector.aguv(operands, leftRef);
		vector.aguv(false, 1, rightRef);
		vector.aguv(name);
		vector.aguv(false, 2, alternateOperands);
		vector.aguv(location);
		vector.aguv(false, 3, extraOperands);
		return new CompositeComponent(vector);
	}

	/// <summary>
	/// Gives the numeric code via axfx without building a record.
	/// </summary>
	public static int GetResultCode(PairExpression formula)
	{
		return ComputeResultType(formula).axfx();
	}

	/// <summary>
	/// A right item matching column 1 gives axfo. Among the left items, column 3 gives axfo at
	/// once, and otherwise any column 2 match gives axfm. Everything else, including a null
	/// formula, gives axfl. Items that FromSourceStrict cannot convert are skipped. Example: left
	/// items matching 2 and then 3 give axfo.
	/// </summary>
	private static Asn1Integer ComputeResultType(PairExpression formula)
	{
		bool flag;
		if (formula != null)
		{
			Chain rightItems = formula.GetRight();
			if (rightItems != null)
			{
				foreach (WritableContent item in rightItems)
				{
					CellRangeExpression expression = CellRangeExpression.FromSourceStrict(item);
					if (expression != null && expression.MatchesColumn(1))
					{
						return Asn1Integer.axfo;
					}
				}
			}
			Chain leftItems = formula.GetLeft();
			if (leftItems != null)
			{
				flag = false;
				foreach (WritableContent item2 in leftItems)
				{
					CellRangeExpression expression2 = CellRangeExpression.FromSourceStrict(item2);
					if (expression2 == null)
					{
						continue;
					}
					if (expression2.MatchesColumn(3))
					{
						return Asn1Integer.axfo;
					}
					flag = flag || expression2.MatchesColumn(2);
				}
				if (flag)
				{
					return Asn1Integer.axfm;
				}
			}
		}
		return Asn1Integer.axfl;
	}
}
