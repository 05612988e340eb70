/*
 * Evaluates a formula string by recursive descent over the tokens from Tokenizer5. Evaluate builds
 * a parser and calls ParseList, which hands down through ParseAdditive, ParseMultiplicative,
 * ParseUnary and ParsePrimary in falling order of precedence. Each level reads TokenKind and
 * TokenText and calls Next, so each method starts on its first token and stops on the token after
 * what it consumed. Operators are built through ExpressionBuilder2, except modulo, and the
 * ScopeContext supplies percentages, units, variables and the function-call frames.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Parses an expression made of numbers, dimensions, percentages, strings, variables,
/// arithmetic operators and function calls, and builds the value it denotes.
/// </summary>
internal sealed class FormulaParser : Tokenizer5
{
    /// <summary>
    /// These codes are compared with base.TokenKind, so they must match the kinds the tokenizer
    /// produces, or tokens fall to the default branches.
    /// </summary>
    private const int TokenEnd = 0;
    private const int TokenName = 1;
    private const int TokenMultiply = 2;
    private const int TokenOpenParenthesis = 3;
    private const int TokenCloseParenthesis = 4;
    private const int TokenString = 5;
    private const int TokenFunction = 7;
    private const int TokenPlus = 8;
    private const int TokenMinus = 9;
    private const int TokenModulo = 10;
    private const int TokenDivide = 11;
    private const int TokenDimension = 12;
    private const int TokenSeparator = 13;
    private const int TokenPercentage = 14;
    private const int TokenVariable = 15;
    private const int TokenFloat = 16;
    private const int TokenInteger = 17;

    /// <summary>
    /// Evaluation context used for percentage references, unit conversions, variable lookup and the
    /// frame pushed around each function call.
    /// </summary>
    private ScopeContext scope;

    /// <summary>
    /// Unit suffix decoded once and shared by all parsers; a dimension with this unit is multiplied
    /// by the scope's root entry.
    /// </summary>
    private static string rootUnit = StringDecoder2.GetString(1580722358);

    /// <summary>
    /// Function name to implementation map.
    /// </summary>
    private static Dictionary<string, IFilterChain> functions = new Dictionary<string, IFilterChain>();

    /// <summary>
    /// Fills the shared table once per type initialization; Dictionary.Add throws if two decoded
    /// names collide, and that would fail the type initializer.
    /// </summary>
    static FormulaParser()
    {
        functions.Add(StringDecoder2.GetString(1580233511), new CeilingFunction());
        functions.Add(StringDecoder2.GetString(1580223626), new FloorOperator());
        functions.Add(StringDecoder2.GetString(1580454572), new RoundFunction());
        functions.Add(StringDecoder2.GetString(1580650873), new BinaryOperation2());
        functions.Add(StringDecoder2.GetString(1580383375), new DivideOperator2());
        functions.Add(StringDecoder2.GetString(1580572017), new TypeOfFunction());
        functions.Add(StringDecoder2.GetString(1580382020), new ConcatFunction());
        functions.Add(StringDecoder2.GetString(1579523034), new FormulaResolver());
        functions.Add(StringDecoder2.GetString(1579523047), new CellValueFunction());
        functions.Add(StringDecoder2.GetString(1579522959), new ColumnIndexFunction());
        functions.Add(StringDecoder2.GetString(1579522988), new NamedFunctionCall());
        functions.Add(StringDecoder2.GetString(1579523006), new ByNameFunction());
        functions.Add(StringDecoder2.GetString(1579522651), new ToDoubleFunction());
        functions.Add(StringDecoder2.GetString(1579522683), new IndentOperator());
        functions.Add(StringDecoder2.GetString(1579522571), new IndentationResolver());
        functions.Add(StringDecoder2.GetString(1579522586), new RgbFunction());
        functions.Add(StringDecoder2.GetString(1579522600), new ColorFunction());
        functions.Add(StringDecoder2.GetString(1579522614), new LabColorFunction());
        functions.Add(StringDecoder2.GetString(1580338656), new ConcatenatingNode());
        functions.Add(StringDecoder2.GetString(1580453923), new FourInputOperator());
    }

    /// <summary>
    /// Private, so a parser is only built through Evaluate, which starts parsing at once.
    /// </summary>
    private FormulaParser(string parserString, ScopeContext evaluator)
        : base(parserString)
    {
        this.scope = evaluator;
    }

    /// <summary>
    /// Parses the whole string in one pass; a LabelledItem raised at any depth gets the evaluator's
    /// context through AssignFrom and is rethrown with its stack trace kept.
    /// </summary>
    public static Value2 Evaluate(string parserString, ScopeContext evaluator)
    {
        Value2 result;
        try
        {
            result = new FormulaParser(parserString, evaluator).ParseList();
        }
        catch (LabelledItem ex)
        {
            ex.AssignFrom(evaluator);
            throw;
        }
        catch (Exception)
        {
            throw;
        }
        return result;
    }

    private Value2 ParseList()
    {
        // A list is a sequence of expressions; a single expression is returned as it is.
        base.Next();

        // An empty formula yields the interned empty text value, not an error.
        if (base.TokenKind == TokenEnd)
        {
            return TextValue5.Intern(string.Empty);
        }

        HandlerChain result = null;

        // Each pass parses one additive expression; the loop always advances because ParsePrimary
        // either consumes a token or throws.
        while (true)
        {
            Value2 item = this.ParseAdditive();

            if (base.TokenKind == TokenEnd)
            {
                if (result != null)
                {
                    result.__neef47a7b33e130ef1202d9b9(item);
                    return result;
                }
                else
                {
                    return item;
                }
            }

            // A second expression turns the result into a HandlerChain seeded with the first, so
            // three expressions end up as a chain of three in order; a single expression never
            // creates a chain.
            if (result == null)
            {
                result = new HandlerChain(item);
            }
            else
            {
                result.__neef47a7b33e130ef1202d9b9(item);
            }
        }
    }

    /// <summary>
    /// Left-associative: for 10 - 4 - 3 the loop builds (10 - 4) first and then subtracts 3, not 10
    /// - (4 - 3).
    /// </summary>
    private Value2 ParseAdditive()
    {
        Value2 calculator = this.ParseMultiplicative();

        bool isBreak = false;

        while (!isBreak)
        {
            switch (base.TokenKind)
            {
                case TokenPlus:
                    base.Next();
                    calculator = Add(calculator.AsValue(), this.ParseMultiplicative().AsValue());
                    break;

                case TokenMinus:
                    base.Next();
                    calculator = Subtract(calculator.AsValue(), this.ParseMultiplicative().AsValue());
                    break;

                default:
                    isBreak = true;
                    break;
            }
        }
        return calculator;
    }

    /// <summary>
    /// Binds tighter than addition because ParseAdditive gets its operands from here, so 2 + 3 * 4
    /// groups as 2 + (3 * 4).
    /// </summary>
    private Value2 ParseMultiplicative()
    {
        Value2 calculator = this.ParseUnary();
        bool isBreak = false;

        while (!isBreak)
        {
            switch (base.TokenKind)
            {
                case TokenMultiply:
                    base.Next();
                    calculator = Multiply(calculator.AsValue(), this.ParseUnary().AsValue());
                    break;

                case TokenModulo:
                    base.Next();
                    // Converts both sides' raw values to double and applies C# %, where the sign
                    // follows the left operand, e.g. -7 % 3 gives -1 and x % 0 gives NaN.
                    calculator = Modulo(Convert.ToDouble(calculator.GetRawValue()), Convert.ToDouble(this.ParseUnary().GetRawValue()));
                    break;

                case TokenDivide:
                    base.Next();
                    calculator = Divide(calculator.AsValue(), this.ParseUnary().AsValue());
                    break;

                default:
                    isBreak = true;
                    break;
            }
        }
        return calculator;
    }

    /// <summary>
    /// Recurses once for each leading minus, so --5 becomes the negation of the negation of 5; a
    /// minus after a primary is left to ParseAdditive.
    /// </summary>
    private Value2 ParseUnary()
    {
        if (base.TokenKind == TokenMinus)
        {
            base.Next();
            return Negate(this.ParseUnary().AsValue());
        }
        else
        {
            return this.ParsePrimary();
        }
    }

    /// <summary>
    /// Consumes the closing parenthesis itself, so callers need not advance past it; any other
    /// token raises a labelled error.
    /// </summary>
    private void ExpectClosingParenthesis()
    {
        if (base.TokenKind != TokenCloseParenthesis)
        {
            throw new LabelledItem(StringDecoder2.GetString(1579522754));
        }
        base.Next();
    }

    private Value2 ParsePrimary()
    {
        // A single leading separator is skipped, which lets ParseList move from one list item to
        // the next across a separator.
        if (base.TokenKind == TokenSeparator)
        {
            base.Next();
        }

        Value2 result;

        switch (base.TokenKind)
        {
            // Returns early because ExpectClosingParenthesis already consumed the last token;
            // falling through to the shared Next would skip one more token.
            case TokenOpenParenthesis:
                base.Next();
                result = this.ParseAdditive();
                this.ExpectClosingParenthesis();
                return result;

            case TokenString:
                result = TextValue5.Intern(base.TokenText);
                break;

            // A bare name becomes a NamedColorResolver2 holding the text; nothing is looked up
            // here.
            case TokenName:
                result = new NamedColorResolver2(base.TokenText);
                break;

            // Floats are parsed with the CurrencyCulture culture, whereas integer tokens use
            // double.Parse with the thread's current culture.
            case TokenFloat:
                result = NumberFactory.dedz(double.Parse(base.TokenText, NumberStyles.Any, CurrencyCulture.GetInstance().GetCulture()));
                break;

            case TokenInteger:
                result = NumberFactory.dedz(double.Parse(base.TokenText));
                break;

            case TokenPercentage:
            {
                // Drops the token's last character and divides by 100, so a token whose text
                // before that character is 50 gives 0.5.
                double per = double.Parse(StringSlicer.Slice(base.TokenText, 0, base.TokenText.Length - 1),
                    NumberStyles.Any, CurrencyCulture.GetInstance().GetCulture()) / 100d;

                // With no reference the result is the bare fraction; width 0 scales the
                // reference's ratio, e.g. 0.5 with ratio 200 gives 100; width 1 gives a resolved
                // or weighted value; any other width is an error.
                IMeasurable2 reference = this.scope.ResolveCurrent();
                if (reference != null)
                {
                    if (reference.GetWidth() == 0)
                    {
                        result = NumberFactory.dedz(per * reference.GetRatio());
                    }
                    else if (reference.GetWidth() == 1)
                    {
                        // For a binding target, zero yields Defaults.bdsm and a ready inner block
                        // gives the fraction times its slot at once; otherwise a WeightedValue
                        // keeps the fraction and reference.
                        if (reference is BindingTarget)
                        {
                            if (per == 0d)
                            {
                                result = Defaults.bdsm;
                                break;
                            }
                            BlockValue inner = ((BindingTarget)reference).GetInner();
                            if (inner != null && inner.IsReady())
                            {
                                result = Defaults.bdso(per * ((ITimingValues)inner).GetSlot());
                                break;
                            }
                        }
                        result = new WeightedValue(per, reference);
                    }
                    else
                    {
                        throw new LabelledItem(StringDecoder2.GetString(1579522797));
                    }
                }
                else
                {
                    result = NumberFactory.dedz(per);
                }
                break;
            }

            case TokenDimension:
            {
                // NumberLength counts the trailing characters taken as the unit, e.g. a
                // six-character token with NumberLength 2 splits into a four-character number and
                // a two-character unit.
                int numberEnd = base.TokenText.Length - base.NumberLength;
                string unit = base.TokenText.Substring(numberEnd);
                double number = double.Parse(StringSlicer.Slice(base.TokenText, 0, numberEnd), NumberStyles.Any, CurrencyCulture.GetInstance().GetCulture());

                // Units are matched by exact, case-sensitive equality; a unit matching no branch
                // falls to the last one and keeps its own text.
                if (rootUnit.Equals(unit))
                {
                    result = (Value2)ExpressionBuilder2.BuildProduct(NumberFactory.dedz(number), this.scope.GetRootEntry());
                }
                else if (StringDecoder2.GetString(1580723017).Equals(unit))
                {
                    // Resolves glyph metrics for the first style symbol at the cell format's size
                    // and span count, then scales the number by the cap height;
                    // BuildStyleProperties must return at least one symbol.
                    CellFormatKey cellFormat = this.scope.GetSource().albt();
                    FontRegistry3 fonts = this.scope.GetSource().alap().__n9b823cb2a60f4f427c8a53f5().__n8be2c5c3938c756d4decd1d3();
                    SymbolInfo[] symbols = cellFormat.BuildStyleProperties(fonts);
                    GlyphMetrics metrics = fonts.GetInstance(symbols[0], ((ITimingValues)cellFormat.gegu).GetSlot(), cellFormat.GetSpanCount());
                    result = Defaults.bdso(number * metrics.GetCapHeight(), StringDecoder2.GetString(1579522080));
                }
                else if (StringDecoder2.GetString(1579522699).Equals(unit))
                {
                    // Multiplies by the value from the cursor's box model; the cast means the
                    // cursor must return a BoxModel.
                    result = (Value2)ExpressionBuilder2.BuildProduct(NumberFactory.dedz(number), ((BoxModel)this.scope.GetCursor().__n26dfbd1294fd2d3b34a2634a()).ecia());
                }
                else if (StringDecoder2.GetString(1580605910).Equals(unit))
                {
                    // Same metric lookup as the branch above, but scaled by the measured width of
                    // the character '0'.
                    CellFormatKey cellFormat = this.scope.GetSource().albt();
                    FontRegistry3 fonts = this.scope.GetSource().alap().__n9b823cb2a60f4f427c8a53f5().__n8be2c5c3938c756d4decd1d3();
                    SymbolInfo[] symbols = cellFormat.BuildStyleProperties(fonts);
                    GlyphMetrics metrics = fonts.GetInstance(symbols[0], ((ITimingValues)cellFormat.gegu).GetSlot(), cellFormat.GetSpanCount());
                    result = Defaults.bdso(number * metrics.MeasureChar('0'), StringDecoder2.GetString(1579522080));
                }
                else if (StringDecoder2.GetString(1580723008).Equals(unit))
                {
                    // Passes 72 divided by the source's resolution as a factor, e.g. a resolution
                    // of 96 gives 0.75 and 144 gives 0.5.
                    float resolution = this.scope.GetSource().alap().ajwn().fbvh();
                    result = Defaults.bdso(number, unit, 72f / resolution);
                }
                else
                {
                    result = Defaults.bdso(number, unit);
                }
                break;
            }

            // Variables are created against the scope's active scope at parse time.
            case TokenVariable:
                result = ValueFactory.Create(this.scope.GetActiveScope(), base.TokenText);
                break;

            case TokenFunction:
            {
                IFilterChain function;
                // Names are matched with the dictionary's default, case-sensitive comparer; an
                // unknown name fails with the name appended to the message.
                if (!functions.TryGetValue(base.TokenText, out function))
                {
                    throw new LabelledItem(string.Concat(StringDecoder2.GetString(1579522717), base.TokenText));
                }
                // After the function token the arguments or the closing parenthesis follow
                // directly, so no separate open-parenthesis token is consumed here.
                base.Next();
                // The frame stays pushed while the arguments are parsed and the function runs, so
                // a nested call pushes its own frame on top.
                this.scope.PushFrame(function);
                // A negative size marks a variadic function whose minimum argument count is that
                // size negated.
                if (function.GetSize() < 0)
                {
                    result = function.__nd0d7b404abbf63b4c5e09b78(this.ParseVariableArguments(function), this.scope);
                }
                else
                {
                    result = function.__nd0d7b404abbf63b4c5e09b78(this.ParseFixedArguments(function), this.scope);
                }
                this.scope.PopFrame();
                // Returns early because the argument parsers already consumed the closing
                // parenthesis.
                return result;
            }

            // Any other token, including the end of input where an operand is expected, is a
            // labelled error.
            default:
                throw new LabelledItem(StringDecoder2.GetString(1579522724));
        }

        // Single-token literals are consumed here, so the caller sees the token that follows.
        base.Next();
        return result;
    }

    private Value2[] ParseFixedArguments(IFilterChain function)
    {
        int functionParamsCount = function.GetSize();
        Value2[] parameters = new Value2[functionParamsCount];

        int paramCount = 0;

        // An immediate closing parenthesis means no arguments; otherwise arguments are parsed
        // until no separator follows.
        if (base.TokenKind == TokenCloseParenthesis)
        {
            base.Next();
        }
        else
        {
            while (true)
            {
                Value2 parameter = this.ParseAdditive();

                // Arguments past the declared count are still parsed and counted but not stored,
                // so the count check below reports them.
                if (paramCount < functionParamsCount)
                {
                    parameters[paramCount] = parameter;
                }
                paramCount++;

                if (base.TokenKind != TokenSeparator)
                {
                    break;
                }
                base.Next();
            }
            this.ExpectClosingParenthesis();
        }

        // When exactly one argument is missing and the function's flag allows it, the owner's caer
        // text fills the last slot, e.g. size 3 with two arguments becomes three.
        if (paramCount == functionParamsCount - 1 && function.__n390dca853351ceab0265ef5e())
        {
            parameters[paramCount++] = TextValue5.Intern(this.scope.GetOwner().caer());
        }

        // Any other mismatch, too few or too many, throws with the expected and actual counts in
        // the message.
        if (functionParamsCount != paramCount)
        {
            throw new LabelledItem(StringDecoder2.GetString(1579522737) + functionParamsCount.ToString() + StringDecoder2.GetString(1579541825) + paramCount.ToString() + StringDecoder2.GetString(1579541840));
        }

        return parameters;
    }

    private Value2[] ParseVariableArguments(IFilterChain function)
    {
        // A size of -3 means at least three arguments; there is no upper bound.
        int minimumCount = -function.GetSize();
        List<Value2> parameters = new List<Value2>();

        if (base.TokenKind == TokenCloseParenthesis)
        {
            base.Next();
        }
        else
        {
            while (true)
            {
                Value2 parameter = this.ParseAdditive();
                parameters.Add(parameter);

                if (base.TokenKind != TokenSeparator)
                {
                    break;
                }
                base.Next();
            }
            this.ExpectClosingParenthesis();
        }

        if (minimumCount > parameters.Count)
        {
            throw new LabelledItem(StringDecoder2.GetString(1579541883) + minimumCount.ToString() + StringDecoder2.GetString(1579541825) + parameters.Count.ToString() + StringDecoder2.GetString(1579541840));
        }

        return parameters.ToArray();
    }

    /// <summary>
    /// Operands come from AsValue; a null on either side raises this operation's own labelled error
    /// instead of reaching ExpressionBuilder2.
    /// </summary>
    private static Value2 Add(ITimingValues left, ITimingValues right)
    {
        if (left == null || right == null)
        {
            throw new LabelledItem(StringDecoder2.GetString(1579541762));
        }
        return (Value2)ExpressionBuilder2.BuildSum(left, right);
    }

    private static Value2 Subtract(ITimingValues left, ITimingValues right)
    {
        if (left == null || right == null)
        {
            throw new LabelledItem(StringDecoder2.GetString(1579541816));
        }
        return (Value2)ExpressionBuilder2.BuildDifference(left, right);
    }

    private static Value2 Negate(ITimingValues operand)
    {
        if (operand == null)
        {
            throw new LabelledItem(StringDecoder2.GetString(1579541971));
        }
        return (Value2)ExpressionBuilder2.BuildNegation(operand);
    }

    private static Value2 Multiply(ITimingValues left, ITimingValues right)
    {
        if (left == null || right == null)
        {
            throw new LabelledItem(StringDecoder2.GetString(1579541898));
        }
        return (Value2)ExpressionBuilder2.BuildProduct(left, right);
    }

    private static Value2 Divide(ITimingValues left, ITimingValues right)
    {
        if (left == null || right == null)
        {
            throw new LabelledItem(StringDecoder2.GetString(1579541950));
        }
        return (Value2)ExpressionBuilder2.BuildQuotient(left, right);
    }

    /// <summary>
    /// Computed eagerly on doubles, unlike the other operators, which build expressions.
    /// </summary>
    private static Value2 Modulo(double notification, double eventName)
    {
        return NumberFactory.dedz(notification % eventName);
    }
}
