/*
 * Checks cell values against data validation rules and decodes the constants stored in validation
 * formulas. ResolveValue turns a rule's token bytes into a typed value through ReadConstant, or
 * into list entries from GetListValues for list rules. IsValueValid finds the cell record when
 * none is given and settles empty cells through IgnoreBlank. It hands list and custom rules to
 * IsInList and EvaluateCustom, and otherwise compares a number (the cell value or its text length)
 * with one or two evaluated operands. The rule's cilr flag is cleared before each formula
 * evaluation and read right after it.
 */
using Aspose.Cells;
using Aspose.Cells.Pivot;
using System;
using System.Collections;

internal sealed class ValidationEvaluator
{
	public ValidationEvaluator()
	{
	}

	internal static object ResolveValue(Validation c, byte[] e, int g, int i)
	{
		switch (c.Type)
		{
			case ValidationType.List:
				{
					// List rules ignore the byte array and evaluate at row g, column i instead.
					return GetListValues(c, null, g, i);
				}
			case ValidationType.Date:
			case ValidationType.Time:
				{
					object obj = ReadFormulaValue(c, e);
					if (obj == null)
					{
						return null;
					}
					if (obj is int)
					{
						// Date and time numbers become DateTime values using the workbook's
						// Date1904 setting. Other constants are returned unchanged.
						return CellsHelper.GetDateTimeFromDouble((int)obj, c.cilv.cimr().Workbook.Settings.Date1904);
					}
					if (obj is double)
					{
						return CellsHelper.GetDateTimeFromDouble((double)obj, c.cilv.cimr().Workbook.Settings.Date1904);
					}
					return obj;
				}
			case ValidationType.WholeNumber:
			case ValidationType.TextLength:
				{
					object obj1 = ReadFormulaValue(c, e);
					if (obj1 == null)
					{
						return null;
					}
					if (obj1 is int)
					{
						return (int)obj1;
					}
					if (obj1 is double)
					{
						double num = (double)obj1;
						// A double outside the int range comes back as a long, so 3e9 gives
						// 3000000000. A double inside the range is truncated, so 12.7 gives 12.
						if (num > 2147483647 || num < -2147483648)
						{
							return (long)num;
						}
						return (int)num;
					}
					return obj1;
				}
			default:
				{
					return ReadFormulaValue(c, e);
				}
		}
	}

	private static object ReadFormulaValue(Validation c, byte[] e)
	{
		FormulaTokenReader alys = c.cilv.cimr().Workbook.cita();
		// Loads the workbook's token reader from cita() with the whole of e, starting at 0, before
		// reading a single constant.
		alys.WriteBytes(e, 0, -1);
		return ReadConstant(alys);
	}

	/// <summary>
	/// Accepts a formula that is exactly one constant. Token 23 is read through FormatBool(false)
	/// as a string, token 31 as a double, and token 30 as an integer that may be followed by token
	/// 19, which negates it. So 30 with value 5 followed by 19 gives -5. Any other first token, or
	/// any token left over, gives null.
	/// </summary>
	internal static object ReadConstant(FormulaTokenReader c)
	{
		byte num = c.PeekToken();
		if (num == 23)
		{
			c.AdvanceTokenBy(1);
			string str = c.FormatBool(false);
			if (!c.HasMoreTokens())
			{
				return str;
			}
			return null;
		}
		if (num == 30)
		{
			int num1 = c.ReadUInt16Token();
			if (!c.HasMoreTokens())
			{
				return num1;
			}
			if (c.PeekToken() != 19)
			{
				return null;
			}
			c.AdvanceTokenBy(1);
			if (c.HasMoreTokens())
			{
				return null;
			}
			return -num1;
		}
		if (num != 31)
		{
			return null;
		}
		double num2 = c.ReadDouble();
		if (c.HasMoreTokens())
		{
			return null;
		}
		return num2;
	}

	private static bool EvaluateCustom(Validation c, EvalContext3 e)
	{
		c.cilr = false;
		FormulaValue2 value = FormulaParser.tqz(e, c.cilt, 0, -1);
		// A formula that yields nothing passes. When IgnoreBlank is set and cilr was set during
		// evaluation, the cell also passes. A result that cannot be cast to a boolean fails.
		if (value == null)
		{
			return true;
		}
		value = value.nql(e);
		if (c.IgnoreBlank && c.cilr)
		{
			return true;
		}
		BoolValue result = value.CastTo(e);
		if (result == null)
		{
			return false;
		}
		return result.IsTrue();
	}

	internal static bool IsValueValid(Validation c, EvalContext3 e, TreeNode g, CellRecord4 i)
	{
		bool flag;
		int num;
		double num1;
		double num2;
		NumberValue cyp;
		if (c.Type == ValidationType.AnyValue)
		{
			return true;
		}
		if (c.cilt == null)
		{
			return true;
		}
		// With no record given, the cell is found through g, or through the row tree when g is
		// null. An index of -1 means there is no cell, which is treated as empty.
		if (i == null)
		{
			if (g == null)
			{
				num = e.alwh.cbnh().LocateIndex(e.adrq);
				if (num > -1)
				{
					g = e.alwh.cbnh().ong(num, true);
					num = g.LocateIndex(e.adrr);
				}
			}
			else
			{
				num = g.LocateIndex(e.adrr);
			}
			if (num <= -1)
			{
				flag = true;
			}
			else
			{
				CellRecord4 record = g.ReadValueAt(num, new CellRecord4(), 7);
				i = record;
				flag = record.bwah();
			}
		}
		else
		{
			flag = i.bwah();
		}
		if (flag && c.IgnoreBlank)
		{
			return true;
		}
		if (c.Type == ValidationType.List)
		{
			return IsInList(c, e, g, i);
		}
		if (c.Type == ValidationType.Custom)
		{
			return EvaluateCustom(c, e);
		}
		num1 = 0;
		if (c.Type != ValidationType.TextLength)
		{
			// For non-length rules, an empty or non-numeric cell fails at once unless IgnoreBlank
			// is set. Under IgnoreBlank, evaluation continues so that empty operands can still
			// accept the cell before the check at flag.
			if (flag || !i.bwam())
			{
				if (!c.IgnoreBlank)
				{
					return false;
				}
				flag = true;
			}
			else
			{
				num1 = i.bwal();
				ValidationType type = c.Type;
				switch (type)
				{
					case ValidationType.Date:
						{
							// Dates must not be negative. Times must lie in [0, 1), so 0.5 passes
							// and 1.25 fails.
							if (num1 < 0)
							{
								return false;
							}
							break;
						}
					case ValidationType.Time:
						{
							if (num1 < 0 || num1 >= 1)
							{
								return false;
							}
							break;
						}
					case ValidationType.WholeNumber:
						{
							// A fraction fails: 3.5 differs from (long)3.5 = 3. Values outside the
							// long range skip this check.
							if (num1 < (double)long.MaxValue && num1 > (double)long.MinValue && !DoubleMath.AlmostEqual(num1, (double)((long)num1)))
							{
								return false;
							}
							break;
						}
				}
			}
		}
		else
		{
			// Text length is the length of the cell's formatted text, or 0 for an empty cell.
			num1 = (flag ? 0 : Cell.cbjx(e.alwh, g, i).Length);
		}
		c.cilr = false;
		FormulaValue2 value = FormulaParser.tqz(e, c.cilt, 0, -1);
		if (value == null)
		{
			return true;
		}
		value = value.nql(e);
		// Under IgnoreBlank, an operand that is empty, or that set cilr, accepts the cell.
		if (c.IgnoreBlank && (c.cilr || value.nqk()))
		{
			return true;
		}
		FormulaValue2 value1 = null;
		if (c.Operator == OperatorType.Between || c.Operator == OperatorType.NotBetween)
		{
			value1 = FormulaParser.tqz(e, c.cilu, 0, -1);
			if (value1 == null)
			{
				return true;
			}
			value1 = value1.nql(e);
			if (c.IgnoreBlank && (c.cilr || value1.nqk()))
			{
				return true;
			}
		}
		// A cell without a usable value gets here only under IgnoreBlank with non-empty operands,
		// and it fails.
		if (flag)
		{
			return false;
		}
		num2 = 0;
		double num3 = 0;
		ValidationType type1 = c.Type;
		if (type1 == ValidationType.Date || type1 == ValidationType.Time || type1 == ValidationType.TextLength || type1 == ValidationType.WholeNumber || type1 == ValidationType.Decimal)
		{
			// Operands are converted with VAL. If a conversion fails, the cell passes.
			cyp = value.nqj(e, ConversionMode.VAL);
			if (cyp == null)
			{
				return true;
			}
			num2 = cyp.aiuj();
			if (value1 != null)
			{
				cyp = value1.nqj(e, ConversionMode.VAL);
				if (cyp == null)
				{
					return true;
				}
				num3 = cyp.aiuj();
			}
		}
		// Every comparison allows the tolerance of AlmostEqual. Between is inclusive at both ends,
		// so a range of 1 to 10 accepts 10 and rejects 10.5. NotBetween needs the value to lie
		// clearly outside the range. Any other operator passes.
		switch (c.Operator)
		{
			case OperatorType.Equal:
				{
					return DoubleMath.AlmostEqual(num1, num2);
				}
			case OperatorType.NotEqual:
				{
					return !DoubleMath.AlmostEqual(num1, num2);
				}
			case OperatorType.GreaterThan:
				{
					if (!(num1 > num2))
					{
						return false;
					}
					return !DoubleMath.AlmostEqual(num1, num2);
				}
			case OperatorType.GreaterOrEqual:
				{
					return (num1 > num2 ? true : DoubleMath.AlmostEqual(num1, num2));
				}
			case OperatorType.LessThan:
				{
					if (!(num1 < num2))
					{
						return false;
					}
					return !DoubleMath.AlmostEqual(num1, num2);
				}
			case OperatorType.LessOrEqual:
				{
					return (num1 < num2 ? true : DoubleMath.AlmostEqual(num1, num2));
				}
			case OperatorType.Between:
				{
					if (num1 >= num2 && num1 <= num3)
					{
						return true;
					}
					if (DoubleMath.AlmostEqual(num1, num2))
					{
						return true;
					}
					return DoubleMath.AlmostEqual(num1, num3);
				}
			case OperatorType.NotBetween:
				{
					if (num1 < num2 && !DoubleMath.AlmostEqual(num1, num2))
					{
						return true;
					}
					return num1 > num3 && !DoubleMath.AlmostEqual(num1, num3);
				}
			default:
				{
					return true;
				}
		}
	}

	private static object[] GetListValues(Validation c, EvalContext3 e, int g, int i)
	{
		int num;
		object[] obj;
		int length;
		int length1;
		int num1;
		int num2;
		// An explicit list string is split on NUL if one is present, otherwise on commas. With
		// neither, it becomes a single item.
		string str = c.cimk(true);
		if (str != null)
		{
			if (str.IndexOf('\0') != -1)
			{
				// new char[1] holds the default char '\0', so this splits on NUL.
				obj = str.Split(new char[1]);
			}
			else if (str.IndexOf(',') == -1)
			{
				obj = new string[] { str };
			}
			else
			{
				obj = str.Split(new char[] { ',' });
			}
			object[] objArray = new object[(int)obj.Length];
			for (num2 = 0; num2 < (int)objArray.Length; num2++)
			{
				objArray[num2] = obj[num2];
			}
			return objArray;
		}
		bool flag = false;
		// Without a caller context, a temporary one is created for this rule and disposed on both
		// return paths below.
		if (e == null)
		{
			e = StyleMerger.CreateCalculationContext(c.cilv.cimr(), CalcTarget.cfkh);
			e.adry(c);
			c.cimk(e);
			flag = true;
		}
		// These are the row and column fields that IsValueValid also uses to locate the cell.
		e.adrq = g;
		e.adrr = (short)i;
		FormulaValue2 value = FormulaParser.tqz(e, c.cilt, 0, -1);
		if (value == null)
		{
			if (flag)
			{
				e.Dispose();
			}
			// A formula that yields nothing gives one StringTable entry.
			return new object[] { StringTable.xjd(-301372023) };
		}
		object[][] objArray1 = ArrayFormulaHelpers.bqoc(value.nql(e, ArrayFormulaHelpers.bqoc(ValueKind6.cmozh)), e, null, null);
		length = (int)objArray1.Length;
		length1 = (int)objArray1[0].Length;
		// The Hashtable maps each value to the order in which it was first seen, so A, B, A, C
		// gives A, B, C. The column count comes from row 0 only.
		Hashtable table = new Hashtable();
		num1 = 0;
		for (num = 0; num < length; num++)
		{
			if (objArray1[num] != null)
			{
				for (num2 = 0; num2 < length1; num2++)
				{
					if (objArray1[num][num2] != null && table[objArray1[num][num2]] == null)
					{
						table[objArray1[num][num2]] = num1;
						num1++;
					}
				}
			}
		}
		object[] objArray2 = new object[table.Count];
		foreach (object obj1 in table.Keys)
		{
			num1 = (int)table[obj1];
			objArray2[num1] = obj1;
		}
		if (flag)
		{
			e.Dispose();
		}
		return objArray2;
	}

	private static bool IsInList(Validation c, EvalContext3 e, TreeNode g, CellRecord4 i)
	{
		string[] strArrays;
		string str = c.cimk(true);
		if (str == null)
		{
			CellAccumulator criteria;
			// With no explicit list, the criterion is built from the cell's kind: empty, number or
			// text, each created with 11. The evaluated formula is then scanned for an element
			// that matches.
			if (i == null || i.bwah())
			{
				criteria = new BoolCriterionBase(11);
			}
			else if (i.bwam())
			{
				criteria = new NumberBase(11, i.bwal());
			}
			else
			{
				criteria = new CellCriteria(11, Cell.cbjx(e.alwh, g, i), 0, e.alwv.aayk);
			}
			FormulaValue2 value = FormulaParser.tqz(e, c.cilt, 0, -1);
			if (value == null)
			{
				return false;
			}
			Cursor2 cursor = new CachedCellView(ValueKind6.cmozh, ValueKind4.Operator, value.nql(e, ArrayFormulaHelpers.bqoc(ValueKind6.cmozh)), new RangeRuleCondition(e, criteria, 0, 0, false), e);
			cursor.Reset();
			while (cursor.MoveNext())
			{
				// This compares by reference against the shared TrueInstance.
				if ((object)cursor.CurrentElement() != (object)BoolValue.TrueInstance)
				{
					continue;
				}
				((ArgumentBase)cursor).IsReversed(true);
				return true;
			}
			((ArgumentBase)cursor).IsReversed(true);
			return false;
		}
		// With an explicit list, an empty cell never matches.
		if (i == null || i.bwah())
		{
			return false;
		}
		strArrays = null;
		if (str.IndexOf('\0') != -1)
		{
			strArrays = str.Split(new char[1]);
		}
		else if (str.IndexOf(',') != -1)
		{
			strArrays = str.Split(new char[] { ',' });
		}
		string str1 = TrimSpaces(Cell.cbjx(e.alwh, g, i));
		// Boolean and error cells, including formula cells whose result is boolean or error, are
		// compared through StringHelper.bfha. Other cells must match exactly.
		if (i.bwad == ValueKind5.BOOL || i.bwad == ValueKind5.ERROR || i.bwad == ValueKind5.NUM && (((FormulaCell)i.bwae).avcz == ValueKind5.BOOL || ((FormulaCell)i.bwae).avcz == ValueKind5.ERROR))
		{
			if (strArrays == null)
			{
				return StringHelper.bfha(str, str1);
			}
			for (int i1 = 0; i1 < (int)strArrays.Length; i1++)
			{
				if (StringHelper.bfha(TrimSpaces(strArrays[i1]), str1))
				{
					return true;
				}
			}
			return false;
		}
		if (strArrays == null)
		{
			// With a single item, the untrimmed list string is compared with the trimmed cell
			// text.
			return str.Equals(str1);
		}
		for (int i2 = 0; i2 < (int)strArrays.Length; i2++)
		{
			if (TrimSpaces(strArrays[i2]).Equals(str1))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Strips only leading and trailing ' ' characters, so "  ab " becomes "ab" and "   " becomes
	/// an empty string.
	/// </summary>
	private static string TrimSpaces(string c)
	{
		if ((int)c.Length < 1)
		{
			return c;
		}
		if (c[(int)c.Length - 1] != ' ')
		{
			if (c[0] != ' ')
			{
				return c;
			}
			int num = 1;
			// No bounds check is needed, because the last character is known not to be a space.
			while (c[num] == ' ')
			{
				num++;
			}
			return c.Substring(num);
		}
		// num1 ends on the last non-space character, or at -1 when every character is a space.
		int num1 = (int)c.Length - 2;
		while (num1 > -1 && c[num1] == ' ')
		{
			num1--;
		}
		if (num1 < 0)
		{
			return string.Empty;
		}
		if (c[0] != ' ')
		{
			return c.Substring(0, num1 + 1);
		}
		// The scan stops by num1 at the latest, since that character is not a space. For "  ab "
		// the start is 2 and the length is 2.
		int num2 = 1;
		while (c[num2] == ' ')
		{
			num2++;
		}
		return c.Substring(num2, num1 + 1 - num2);
	}
}
