/*
 * A recursive-descent parser that turns a tokenized formula into an IBlendResult. ParseAll calls
 * ParseAdditive, which calls ParseMultiplicative, then ParseUnary, then ParsePrimary, so each
 * level binds tighter than the one before it. Primaries are literals, numbers with a percentage or
 * unit, colours, bracketed expressions and function calls. A call looks up the shared function
 * table, pushes the function as a frame on the render context, parses a fixed or variable argument
 * list and evaluates it against that context. Each step reads TokenType and TokenText from
 * Tokenizer2 and advances with NextToken.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

internal sealed class FormulaParser2 : Tokenizer2
{
    /// <summary>
    /// Resolves percentages, units, colours and default argument values, and holds the frames of
    /// the function calls being evaluated.
    /// </summary>
    private RenderContext5 context;

    /// <summary>
    /// A unit suffix equal to this string multiplies the number by the context's root node instead
    /// of building a PointLength.
    /// </summary>
    private static string rootUnit;

    /// <summary>
    /// Static, so every parser shares it. It is filled once in the static constructor, and
    /// Dictionary.Add would throw during type initialization if two lookups gave the same name.
    /// </summary>
    private static Dictionary<string, IDataPipe> functions;

    static FormulaParser2()
    {
        rootUnit = StringTable5.Lookup(-844740187);
        functions = new Dictionary<string, IDataPipe>();
        functions.Add(StringTable5.Lookup(-845032276), new FormulaFunctionOne());
        functions.Add(StringTable5.Lookup(-845029361), new FormulaFunctionTwo());
        functions.Add(StringTable5.Lookup(-844990739), new FormulaFunctionThree());
        functions.Add(StringTable5.Lookup(-844665912), new FormulaFunctionFour());
        functions.Add(StringTable5.Lookup(-844951348), new FormulaFunctionFive());
        functions.Add(StringTable5.Lookup(-844875808), new FormulaFunctionSix());
        functions.Add(StringTable5.Lookup(-844953451), new FormulaFunctionSeven());
        functions.Add(StringTable5.Lookup(-843835419), new ExpressionFunction());
        functions.Add(StringTable5.Lookup(-843835406), new FormulaFunctionNine());
        functions.Add(StringTable5.Lookup(-843835510), new FormulaFunctionTen());
        functions.Add(StringTable5.Lookup(-843835477), new FormulaFunctionEleven());
        functions.Add(StringTable5.Lookup(-843835463), new FormulaFunctionTwelve());
        functions.Add(StringTable5.Lookup(-843837338), new ToDoubleFunction());
        functions.Add(StringTable5.Lookup(-843837434), new FormulaFunctionFourteen());
        functions.Add(StringTable5.Lookup(-843837418), new IndentLayoutCalculator());
        functions.Add(StringTable5.Lookup(-843837403), new RgbColorFunction());
        functions.Add(StringTable5.Lookup(-843837385), new FormulaFunctionSeventeen());
        functions.Add(StringTable5.Lookup(-843837247), new ColorFunction());
        functions.Add(StringTable5.Lookup(-844912847), new StringConcatFunction());
        functions.Add(StringTable5.Lookup(-844991376), new FormulaFunctionTwenty());
    }

    /// <summary>
    /// Private, so instances are created only through Parse.
    /// </summary>
    private FormulaParser2(string exp, RenderContext5 navigator)
        : base(exp)
    {
        context = navigator;
    }

    /// <summary>
    /// An EvaluationException gets the navigator attached before it is rethrown, so the error
    /// carries the context in which it failed. Any other exception propagates unchanged.
    /// </summary>
    public static IBlendResult Parse(string exp, RenderContext5 navigator)
    {
        try
        {
            return new FormulaParser2(exp, navigator).ParseAll();
        }
        catch (EvaluationException expr)
        {
            expr.SetContext(navigator);
            throw expr;
        }
		catch (Exception)
        {
            throw;
        }
	}

	/// <summary>
	/// An expression with no tokens gives empty text. Expressions that follow each other with no
	/// operator between them are collected in order into a CommandBase2, so three of them give a
	/// list of three. A single expression is returned on its own.
	/// </summary>
	private IBlendResult ParseAll()
	{
		NextToken();
		if (TokenType == 0)
		{
			return IGlyphSource2.CreateText(string.Empty);
		}
		CommandBase2 list = null;
		while (true)
		{
			IBlendResult result = ParseAdditive();
			if (TokenType == 0)
			{
				if (list != null)
				{
					list.Add(result);
					return list;
				}
				return result;
			}
			if (list == null)
			{
				list = new CommandBase2(result);
			}
			else
			{
				list.Add(result);
			}
		}
	}

	/// <summary>
	/// Token 8 adds and token 9 subtracts, and the loop makes both left-associative: 5 - 2 - 1
	/// becomes (5 - 2) - 1 = 2.
	/// </summary>
	private IBlendResult ParseAdditive()
	{
		IBlendResult result = ParseMultiplicative();
		bool flag = false;
		while (!flag)
		{
			switch (TokenType)
			{
				case 8:
					NextToken();
					result = Add(result.AsNumeric(), ParseMultiplicative().AsNumeric());
					continue;
				case 9:
					NextToken();
					result = Subtract(result.AsNumeric(), ParseMultiplicative().AsNumeric());
					continue;
			}
			flag = true;
		}
		return result;
	}

	private IBlendResult ParseMultiplicative()
	{
		IBlendResult result = ParseUnary();
		bool flag = false;
		while (!flag)
		{
			int num = TokenType;
			if (num != 2)
			{
				switch (num)
				{
					case 11:
						NextToken();
						result = Divide(result.AsNumeric(), ParseUnary().AsNumeric());
						continue;
					case 10:
						NextToken();
						result = Modulo(Convert.ToDouble(result.GetValue()), Convert.ToDouble(ParseUnary().GetValue()));
						continue;
				}
			}
			else
			{
				NextToken();
				result = Multiply(result.AsNumeric(), ParseUnary().AsNumeric());
				continue;
			}
			flag = true;
		}
		return result;
	}

	/// <summary>
	/// The recursion lets negations stack, so two leading minus tokens before 3 give 3.
	/// </summary>
	private IBlendResult ParseUnary()
	{
		if (TokenType == 9)
		{
			NextToken();
			return Negate(ParseUnary().AsNumeric());
		}
		return ParsePrimary();
	}

	/// <summary>
	/// Advances past the closing token, so the caller continues with the next token.
	/// </summary>
	private void ExpectClosingParenthesis()
	{
		if (TokenType != 4)
		{
			throw new EvaluationException(StringTable5.Lookup(-843837219));
		}
		NextToken();
	}

	private IBlendResult ParsePrimary()
	{
		// A token 13, which also separates arguments, is skipped once before the primary.
		if (TokenType == 13)
		{
			NextToken();
		}
		IBlendResult result;
		switch (TokenType)
		{
			// Returns at once because ExpectClosingParenthesis has already advanced. The literal
			// cases below instead share the NextToken at the end of the method.
			case 3:
				NextToken();
				result = ParseAdditive();
				ExpectClosingParenthesis();
				return result;
			case 5:
				result = IGlyphSource2.CreateText(TokenText);
				break;
			case 1:
				result = new TextLiteral(TokenText);
				break;
			case 16:
				// Token 16 is parsed with the culture provider's number format, while token 17
				// uses the current culture that double.Parse uses by default.
				result = IOutlineSource.FromNumber(double.Parse(TokenText, NumberStyles.Any, CultureProvider.GetInstance().GetNumberFormat()));
				break;
			case 17:
				result = IOutlineSource.FromNumber(double.Parse(TokenText));
				break;
			case 14:
			{
				// Drops the token's last character and divides by 100, so "50%" gives 0.5. With no
				// current measurable this stays a plain 0.5. A Number measurable scales it by
				// Ratio(). A Length ValueSelector gives zero, or 0.5 times the offset of an
				// enabled resolver. Any other Length result becomes a ScaledFactor, and any other
				// kind throws.
				double num = double.Parse(StringHelper.Substring(TokenText, 0, TokenText.Length - 1), NumberStyles.Any, CultureProvider.GetInstance().GetNumberFormat()) / 100.0;
				IMeasurable measurable = context.ResolveCurrent();
				if (measurable != null)
				{
					if (measurable.Width() == MeasureKind.Number)
					{
						result = IOutlineSource.FromNumber(num * measurable.Ratio());
						break;
					}
					if (measurable.Width() == MeasureKind.Length)
					{
						if (measurable is ValueSelector)
						{
							if (num == 0.0)
							{
								result = PointLength.Zero;
								break;
							}
							CellBox cell = ((ValueSelector)measurable).GetResolver();
							if (cell != null && cell.IsEnabled())
							{
								result = PointLength.Create(num * ((INumericValue2)cell).Offset());
								break;
							}
						}
						result = new ScaledFactor(num, measurable);
						break;
					}
					throw new EvaluationException(StringTable5.Lookup(-843837204));
				}
				result = IOutlineSource.FromNumber(num);
				break;
			}
			case 12:
			{
				// The last TokenLength characters form the unit suffix: "12ab" with TokenLength 2
				// gives the number 12 and the unit "ab".
				int length = TokenText.Length - TokenLength;
				string text = TokenText.Substring(length);
				double num = double.Parse(StringHelper.Substring(TokenText, 0, length), NumberStyles.Any, CultureProvider.GetInstance().GetNumberFormat());
				if (rootUnit.Equals(text))
				{
					result = OperatorFactory.Multiply(IOutlineSource.FromNumber(num), context.GetRootNode());
				}
				else if (StringTable5.Lookup(-844740180).Equals(text))
				{
					// This branch and the one at 291 get font metrics from the first rule that the
					// current layout state builds. One uses the font height and the other the
					// width of '0'.
					TableLayoutState layout = context.GetDocument().GetLayoutState();
					DocumentHandle handle = context.GetDocument().GetOwner().GetWorkbook().GetHandle();
					CacheKey3[] array = layout.BuildRules(handle);
					ConstantTable metrics = handle.GetFontMetrics(array[0], ((INumericValue2)layout.Formatting).Offset(), layout.GetColumnIndex());
					result = PointLength.Create(num * metrics.GetHeight(), StringTable5.Lookup(-843835841));
				}
				else if (StringTable5.Lookup(-843837290).Equals(text))
				{
					result = OperatorFactory.Multiply(IOutlineSource.FromNumber(num), ((RegionPropertyList)context.GetScope().ResolveRootArea()).FloatArea());
				}
				else if (StringTable5.Lookup(-844661839).Equals(text))
				{
					TableLayoutState layout2 = context.GetDocument().GetLayoutState();
					DocumentHandle handle2 = context.GetDocument().GetOwner().GetWorkbook().GetHandle();
					CacheKey3[] array = layout2.BuildRules(handle2);
					ConstantTable metrics = handle2.GetFontMetrics(array[0], ((INumericValue2)layout2.Formatting).Offset(), layout2.GetColumnIndex());
					result = PointLength.Create(num * metrics.GetCharWidth('0'), StringTable5.Lookup(-843835841));
				}
				else if (StringTable5.Lookup(-844740173).Equals(text))
				{
					// The number is scaled by 72 over the settings resolution, so a resolution of
					// 96 gives a factor of 0.75.
					float num2 = context.GetDocument().GetOwner().GetSettings().GetResolution();
					result = PointLength.Create(num, text, 72f / num2);
				}
				else
				{
					// Other suffixes are passed to PointLength.Create as they are.
					result = PointLength.Create(num, text);
				}
				break;
			}
			case 15:
				result = ThemeColor.Create(context.GetPageInfo(), TokenText);
				break;
			case 7:
			{
				IDataPipe value;
				// An unknown name throws with the name appended. After NextToken, argument parsing
				// expects either a closing token or a first argument.
				if (!functions.TryGetValue(TokenText, out value))
				{
					throw new EvaluationException(StringTable5.Lookup(-843837284) + TokenText);
				}
				NextToken();
				// The frame is pushed before the arguments are parsed, so calls nested in the
				// arguments are evaluated inside it. A negative GetCount marks a variable argument
				// list.
				context.PushFrame(value);
				if (value.GetCount() < 0)
				{
					result = value.Evaluate(ParseVariableArguments(value), context);
				}
				else
				{
					result = value.Evaluate(ParseFixedArguments(value), context);
				}
				context.PopFrame();
				return result;
			}
			// An operator or separator where a value should be throws.
			default:
			case 2:
			case 4:
			case 6:
			case 8:
			case 9:
			case 10:
			case 11:
			case 13:
                throw new EvaluationException(StringTable5.Lookup(-843837261));
		}
		NextToken();
		return result;
	}

	/// <summary>
	/// Arguments beyond the declared count are parsed but not stored. If exactly one is missing and
	/// HasNext() is true, the context provider's default value fills the last slot, so a count of 3
	/// with 2 given still passes. Any other mismatch throws with the expected and actual counts.
	/// </summary>
	private IBlendResult[] ParseFixedArguments(IDataPipe func)
	{
		int num = func.GetCount();
		IBlendResult[] array = new IBlendResult[num];
		int num2 = 0;
		if (TokenType == 4)
		{
			NextToken();
		}
		else
		{
			while (true)
			{
				IBlendResult result = ParseAdditive();
				if (num2 < num)
				{
					array[num2++] = result;
				}
				if (TokenType != 13)
				{
					break;
				}
				NextToken();
			}
			ExpectClosingParenthesis();
		}
		if (num2 == num - 1 && func.HasNext())
		{
			array[num2++] = IGlyphSource2.CreateText(context.GetProvider().GetDefaultValue());
		}
		if (num != num2)
		{
			throw new EvaluationException(StringTable5.Lookup(-843837120) + num + StringTable5.Lookup(-843837104) + num2 + StringTable5.Lookup(-843837073));
		}
		return array;
	}

	private IBlendResult[] ParseVariableArguments(IDataPipe func)
	{
		// The negated count is a minimum: GetCount of -2 requires at least two arguments, and
		// there is no upper limit.
		int num = -func.GetCount();
        List<IBlendResult> list = new List<IBlendResult>();
        if (TokenType == 4)
		{
			NextToken();
		}
		else
		{
			while (true)
			{
				IBlendResult item = ParseAdditive();
				list.Add(item);
				if (TokenType != 13)
				{
					break;
				}
				NextToken();
			}
			ExpectClosingParenthesis();
		}
		if (num > list.Count)
		{
			throw new EvaluationException(StringTable5.Lookup(-843837178) + num + StringTable5.Lookup(-843837104) + list.Count + StringTable5.Lookup(-843837073));
		}
		IBlendResult[] result = list.ToArray();
        return result;
	}

	/// <summary>
	/// AsNumeric gives null for a value that is not numeric. This helper and the ones below throw
	/// an operation-specific error in that case, and otherwise defer to OperatorFactory.
	/// </summary>
	private static IBlendResult Add(INumericValue2 value1, INumericValue2 value2)
	{
		if (value1 == null || value2 == null)
		{
			throw new EvaluationException(StringTable5.Lookup(-843837155));
		}
		return OperatorFactory.Add(value1, value2);
	}

	private static IBlendResult Subtract(INumericValue2 value1, INumericValue2 value2)
	{
		if (value1 == null || value2 == null)
		{
			throw new EvaluationException(StringTable5.Lookup(-843836985));
		}
		return OperatorFactory.Subtract(value1, value2);
	}

	private static IBlendResult Negate(INumericValue2 value1)
	{
		if (value1 == null)
		{
			throw new EvaluationException(StringTable5.Lookup(-843836946));
		}
		return OperatorFactory.Negate(value1);
	}

	private static IBlendResult Multiply(INumericValue2 value1, INumericValue2 value2)
	{
		if (value1 == null || value2 == null)
		{
			throw new EvaluationException(StringTable5.Lookup(-843837035));
		}
		return OperatorFactory.Multiply(value1, value2);
	}

	private static IBlendResult Divide(INumericValue2 value1, INumericValue2 value2)
	{
		if (value1 == null || value2 == null)
		{
			throw new EvaluationException(StringTable5.Lookup(-843836999));
		}
		return OperatorFactory.Divide(value1, value2);
	}

	/// <summary>
	/// Uses the C# remainder, whose sign follows the dividend: -7 and 3 give -1, and a divisor of 0
	/// gives NaN.
	/// </summary>
	private static IBlendResult Modulo(double value1, double value2)
	{
		return IOutlineSource.FromNumber(value1 % value2);
	}
}
