/*
 * Evaluates cell formulas against a prepared map of shape attribute values, producing either a
 * number (ResolveNumber, EvaluateExpression) or text (ResolveText, GetCalculationResult).
 * ResolveNumber and ResolveText first normalise the raw formula with GetUnitFormula. The formula
 * then goes through a fixed sequence of attempts: a direct attribute lookup, then a negated
 * lookup, then a call that spans the whole formula, and finally a left-to-right scan that splits
 * the text into operands and operators, recursing into bracketed groups and embedded calls.
 * Numeric token lists are reduced by Calculate in operator-priority order through OperatorsKeeper,
 * and named functions are computed by FunctionsKeeper. Failures in the public resolvers fall back
 * to the caller's initial value or an empty string.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Diagram;
using Aspose.Diagram.Manipulation;

#pragma warning disable CS1591

/// <summary>
/// Represents a unit of formula in Visio.
/// </summary>
internal sealed class FormulaEvaluator2
{
    /// <summary>
    /// The collected shape attributes.
    /// </summary>
    private ShapeAttributeCollector attributes;

    /// <summary>
    /// The functions keeper.
    /// </summary>
    private FunctionsKeeper functions;

    /// <summary>
    /// The operator keeper.
    /// </summary>
    private OperatorsKeeper operators;

    /// <summary>
    /// Initializes a new instance of the <see cref="FormulaEvaluator2"/> class.
    /// </summary>
    /// <param name="prepared">The collected shape attributes.</param>
    public FormulaEvaluator2(ShapeAttributeCollector prepared)
    {
        // The collector is only read in this class, through HasKey and GetValues, at almost every
        // step of both evaluation paths.
        this.attributes = prepared;
        this.functions = new FunctionsKeeper();
        this.operators = new OperatorsKeeper();
    }

    /// <summary>
    /// Calculates the value of unit formula using default.
    /// </summary>
    /// <param name="ufe">The unit formula error details.</param>
    /// <param name="initial">The initial value.</param>
    /// <returns>double.</returns>
    public double ResolveNumber(UnitFormulaErr ufe, double initial)
    {
        // val starts as NaN, so an evaluation that produces no usable number falls through to the
        // caller's initial value below.
        double val = double.NaN;
        string formula = this.GetUnitFormula(ufe);
        // An empty formula, or one equal to either of two table strings, has nothing to evaluate,
        // so the caller's value is returned unchanged.
        if (formula.Length == 0 || formula == StringTable.GetString2(-231421910) || formula == StringTable.GetString2(-231420791))
        {
            return initial;
        }

        // Any exception raised while parsing or evaluating is treated as "no result". Examples are
        // a stored attribute unboxed to the wrong type, or a bad substring index from unbalanced
        // brackets.
        try
        {
            val = this.EvaluateExpression(formula);
        }
        catch (System.Exception)
        {
            return initial;
        }

        // NaN is this evaluator's signal for an unresolved expression: a failed operand, an
        // infinite intermediate result, or a token list of the wrong shape. In all those cases the
        // initial value wins.
        if (!double.IsNaN(val))
        {
            return val;
        }

        return initial;
    }

    /// <summary>
    /// Returns the Return Value to Given UnitFormulaErr object.
    /// </summary>
    /// <param name="sp">Used for the shape.</param>
    /// <param name="ufe">Used for the Unit formula.</param>
    /// <returns>Returns the calculated result of unit formula.</returns>
    public string ResolveText(Shape sp, UnitFormulaErr ufe)
    {
        string calc = string.Empty;
        string formula = this.GetUnitFormula(ufe);
        // This is the same guard as in ResolveNumber, but here the fallback is an empty string
        // instead of a caller-supplied value.
        if (formula.Length == 0 || formula == StringTable.GetString2(-231421910) || formula == StringTable.GetString2(-231420791))
        {
            return calc;
        }

        // Exceptions also map to an empty string, so callers cannot tell a failed evaluation from
        // a formula that legitimately yields empty text.
        try
        {
            calc = this.GetCalculationResult(sp, formula);
        }
        catch (System.Exception)
        {
            return string.Empty;
        }

        return calc;
    }

    /// <summary>
    /// Returns the Calculated result of given Measure Const.
    /// </summary>
    /// <param name="sp">Used for the shape.</param>
    /// <param name="formula">Used for the Unit Formula.</param>
    /// <param name="ind">Used for the Index value.</param>
    /// <returns>Returns the MeasureConst type.</returns>
    private MeasureConst CalculatedResMeasureConst(Shape sp, string formula, int ind)
    {
        MeasureConst mea = MeasureConst.Undefined;
        // ind is the position of the separator found by CalMea. The text before it selects the
        // Props or Users collection by comparing it with two table strings, and the text after it
        // is the row name to look up.
        string left = formula.Substring(0, ind);
        string pn = formula.Substring(ind + 1);
        // If the prefix matches neither string, or the collection or named row is missing, the
        // result stays Undefined.
        if (left == StringTable.GetString2(-231413195))
        {
            if (sp.Props != null)
            {
                Prop pr = sp.Props.GetPropWithName(pn);
                if (pr != null)
                {
                    // The unit is taken from the row's stored value object; the row's own formula
                    // is not evaluated again.
                    mea = pr.Value.Ufev.Unit;
                }
            }
        }
        else if (left == StringTable.GetString2(-231413214))
        {
            if (sp.Users != null)
            {
                User ur = sp.Users.GetUserWithName(pn);
                if (ur != null)
                {
                    mea = ur.Value.Ufev.Unit;
                }
            }
        }

        return mea;
    }

    /// <summary>
    /// Returns the calculated Measure Const based on the specified index value and Shape.
    /// </summary>
    /// <param name="sp">Used for the shape.</param>
    /// <param name="formula">Used for the Unit Formula.</param>
    /// <returns>Returns the Calculated result of Measure Const.</returns>
    private MeasureConst CalMea(Shape sp, string formula)
    {
        MeasureConst pmc = MeasureConst.Undefined;

        // A qualified reference has a shape name before the dot; its unit is read from the named
        // shape, which has to exist on the same page.
        int indOfDot = formula.IndexOf(StringTable.GetString2(-231362135));
        // Both indexes are taken on the full formula before any shape-name prefix is cut off. The
        // separator therefore has to occur somewhere in the text for the qualified branch to
        // produce a unit.
        int indOfExcl = formula.IndexOf(StringTable.GetString2(-231416409));
        if (indOfDot != -1)
        {
            string shapeName = formula.Substring(0, indOfDot);
            if (sp.Page != null)
            {
                Shape sp1 = sp.Page.Shapes.GetShape(shapeName);
                // A missing page, an unknown shape name or an absent separator leaves the result
                // Undefined. Otherwise the rest after the first dot is resolved on the named
                // shape, and a second dot in that rest is again taken as a shape name.
                if (indOfExcl != -1 && sp1 != null)
                {
                    pmc = this.CalMea(sp1, formula.Substring(indOfDot + 1));
                }
            }
        }
        else if (indOfExcl != -1)
        {
            // An unqualified reference is resolved against the current shape itself.
            pmc = this.CalculatedResMeasureConst(sp, formula, indOfExcl);
        }

        return pmc;
    }

    /// <summary>
    /// Returns the Calculated result of Unit Formula.
    /// </summary>
    /// <param name="sp">Used for the shape.</param>
    /// <param name="formula">Used for the Unit Formula.</param>
    /// <returns>Returns the Calculated result of Unit Formula.</returns>
    private string GetCalculationResult(Shape sp, string formula)
    {
        int i;
        string res = string.Empty;
        // On a direct attribute hit, a BOOL becomes one of two table strings and numeric types
        // become invariant-culture text. Any other object is cast to string, which throws if it is
        // not one; ResolveText catches that.
        if (this.attributes.HasKey(formula))
        {
            object refObj = this.attributes.GetValues()[formula];
            if (refObj is BOOL)
            {
                if ((BOOL)refObj == BOOL.True)
                {
                    return StringTable.GetString2(-231363636);
                }

                return StringTable.GetString2(-231363592);
            }

            if (refObj is double || refObj is long || refObj is int)
            {
                return DataConversionHelper.DoubleToInvariantString(Convert.ToDouble(refObj));
            }

            return (string)refObj;
        }

        // A leading minus on a known key returns the key's value negated; string values are
        // returned as they are.
        if (formula.StartsWith(StringTable.GetString2(-231454292)))
        {
            if (this.attributes.HasKey(formula.TrimStart('-')))
            {
                object refobj = this.attributes.GetValues()
                    [formula.TrimStart('-')];
                // TrimStart removes every leading '-', so a key written with two minus signs still
                // finds the plain key and is negated only once.
                if (refobj is string)
                {
                    return (string)refobj;
                }

                return DataConversionHelper.DoubleToInvariantString(-Convert.ToDouble(refobj));
            }
        }

        // chk is the known function name the formula begins with, or empty. ParseFunction also
        // requires the formula to end at the first occurrence of a table string, so the whole text
        // must be a single call.
        string chk = this.functions.GetKnownFunction(formula);
        if (this.ParseFunction(formula))
        {
            MeasureConst mc = MeasureConst.Undefined;
            // RemoveKeyWord strips the function name and its outer brackets, leaving the raw
            // argument list, which is first split naively at every comma.
            string replay = this.RemoveKeyWord(formula, chk);
            string[] args = replay.Split(',');

            // For one particular function the arguments are rebuilt as three items. They are the
            // reference before the first comma, the remainder with its double quotes trimmed, and
            // the formatted unit CalMea finds for that reference. Without a comma all three stay
            // null.
            if (chk == StringTable.GetString2(-231454651))
            {
                args = new string[3];
                int ind = replay.IndexOf(',');

                if (ind != -1)
                {
                    args[0] = replay.Substring(0, ind);
                    mc = this.CalMea(sp, args[0]);
                    args[1] = replay.Substring(ind + 1).Trim('"');
                    args[2] = DiagramValueConverter.FormatMeasureConst(mc);
                }
            }

            // When brackets are present, pieces that the comma split cut through nested brackets
            // are joined back by ReturnPrepArgs until each argument's brackets balance.
            if (formula.IndexOf('(') != -1)
            {
                args = this.ReturnPrepArgs(formula, args);
            }

            // PrepareArgs replaces attribute names with their text values and strips double quotes
            // before the strings reach FunctionsKeeper.
            string[] objArray = this.PrepareArgs(args);

            return this.functions.CalculateString(chk, objArray);
        }

        // The scan below uses the same tokenizer as EvaluateExpression. The returned text, though,
        // comes only from res, which is set by the inline conditional or by the concatenation step
        // after the loop.
        ArrayList list = new ArrayList();
        StringBuilder sb = new StringBuilder();

        for (i = 0; i < formula.Length; i++)
        {
            // FindClosingParen gives the index of the bracket matching the one at i. The inner
            // text is evaluated numerically and i jumps to the closing bracket; for "(2+3)*4" at i
            // = 0, ind is 4 and f is "2+3".
            if (formula[i] == '(')
            {
                int ind = FindClosingParen(formula, i);
                string f = formula.Substring(i + 1, ind - i - 1);
                i = ind;
                list.Add(this.EvaluateExpression(f));
            }
            else
            {
                if (i > 0)
                {
                    // An operator character ends the current operand only if the previous
                    // character is not an operator, '(' or 'E'. This keeps a sign after an
                    // operator (as in "3*-2", giving operand "-2") and an exponent sign (as in
                    // "1E-5") inside the operand.
                    if (this.operators.IsOperator(formula[i].ToString()))
                    {
                        if (!this.operators.IsOperator(formula[i - 1].ToString()) && formula[i - 1] != '('
                            && formula[i - 1] != 'E')
                        {
                            if (sb.Length > 0)
                            {
                                list.Add(sb.ToString());
                            }

                            list.Add(formula[i].ToString());
                            sb.Remove(0, sb.Length);
                            continue;
                        }
                    }
                }

                sb.Append(formula[i]);
            }

            // After each character the operand text so far is checked against the known functions.
            // For "ABC(x,y)" with a matching name at i = 2, index1 is 7 and f is rebuilt as
            // "ABC(x,y)".
            chk = this.functions.GetKnownFunction(sb.ToString());
            if (chk.Length > 0)
            {
                int index1 = FindClosingParen(
                    formula,
                    i + 1);
                string f = chk + formula.Substring(
                                   i + 1,
                                   index1 - i);
                string replay = this.RemoveKeyWord(f, chk);
                string[] args = replay.Split(',');
                if (replay.IndexOf('(') != -1)
                {
                    args = this.ReturnPrepArgs(replay, args);
                }

                string[] prepArgs = this.PrepareArgs(args);
                i = index1;
                // One particular three-argument function is handled inline as a conditional. A
                // first argument parsing to at least 1 selects the second argument, otherwise the
                // third is chosen, and scanning continues after the call. Any other function
                // returns its string result at once, and the rest of the formula is not looked at.
                if (chk == StringTable.GetString2(-231453837) && prepArgs.Length == 3)
                {
                    if (DataConversionHelper.ParseInvariantDouble(prepArgs[0]) >= 1)
                    {
                        res = prepArgs[1];
                    }
                    else
                    {
                        res = prepArgs[2];
                    }
                }
                else
                {
                    return this.functions.CalculateString(chk, prepArgs);
                }
            }
        }

        if (sb.Length > 0)
        {
            // One table string is removed everywhere from the leftover operand. If a second table
            // string still occurs, the text is split on '&' and '"', and each piece is resolved by
            // GFormula and appended to res in order. For example, x&"y" splits into "x", "", "y"
            // and "".
            string str = sb.ToString().Replace(StringTable.GetString2(-231363641), string.Empty);

            int fd2 = str.LastIndexOf(StringTable.GetString2(-231363667));
            if (fd2 != -1)
            {
                string[] splitRes = str.Split('&', '"');
                string[] prepRes = this.GFormula(splitRes);
                foreach (string strRow in prepRes)
                {
                    res += strRow;
                }
            }

            list.Add(sb.ToString());
        }

        // Text that is neither a conditional nor contains the second marker string leaves res
        // empty, so an empty string is returned.
        return res;
    }

    /// <summary>
    /// Verify the given formula.
    /// </summary>
    /// <param name="formula">Used for the unit formula.</param>
    /// <returns>Returns the Result.</returns>
    public static bool IsUnresolvable(string formula)
    {
        // An empty formula counts as unresolvable at once.
        bool bValue = false;
        if (formula.Length == 0)
        {
            return true;
        }

        // The last two characters are cut off before testing, so "12ab" is tested as "12". A
        // formula of fewer than two characters makes Substring throw.
        string f = formula.Substring(
            0,
            formula.Length - 2);
        // A numeric remainder, or one that contains a particular table string, is reported as
        // unresolvable. Everything else returns false.
        if (DataConversionHelper.IsNumericString(f))
        {
            return true;
        }

        if (f.IndexOf(StringTable.GetString2(-231413214)) != -1)
        {
            return true;
        }

        return bValue;
    }

    /// <summary>
    /// Converts a length given in feet, inches or points to inches.
    /// </summary>
    /// <param name="str">Used for the Input string.</param>
    /// <returns>Returns the result to double value.</returns>
    public static double ParseLength(string str)
    {
        double val = 0;

        string[] strArr;
        // The text is split on single spaces only, so an extra space changes the part count and
        // the result falls through to 0.
        strArr = str.Split(' ');

        if (strArr.Length == 4)
        {
            // Four parts are read as number, unit, number, unit. When the units match the first
            // two table strings, the first number is scaled by 12 and the second added: 5 and 3
            // give 5 × 12 + 3 = 63.
            if (strArr[1] == StringTable.GetString2(-231363674) && strArr[3] == StringTable.GetString2(-231470058))
            {
                val = DataConversionHelper.ParseInvariantDouble(strArr[0]) * 12 + DataConversionHelper.ParseInvariantDouble(strArr[2]);
            }
        }
        else if (strArr.Length == 2)
        {
            // Two parts are read as number and unit, scaled by 12, 1 or 1/72 depending on which of
            // three table strings the unit matches; 144 with the third gives 2. Unrecognised units
            // return 0.
            if (strArr[1] == StringTable.GetString2(-231363674))
            {
                val = DataConversionHelper.ParseInvariantDouble(strArr[0]) * 12;
            }
            else if (strArr[1] == StringTable.GetString2(-231470058))
            {
                val = DataConversionHelper.ParseInvariantDouble(strArr[0]);
            }
            else if (strArr[1] == StringTable.GetString2(-231470051))
            {
                val = DataConversionHelper.ParseInvariantDouble(strArr[0]) / 72;
            }
        }

        return val;
    }

    /// <summary>
    /// Returns the Normalized results of Unit Formula.
    /// </summary>
    /// <param name="u">Used for the Unit formula error.</param>
    /// <returns>Returns the string.</returns>
    private string GetUnitFormula(UnitFormulaErr u)
    {
        // The leading '=' signs are removed, and the unit starts as the text of the error record's
        // Unit value; it may be overridden below.
        string f = u.F.TrimStart('=');
        string unit = u.Unit.ToString();
        // A particular keyword is stripped from the front together with its outer brackets. If it
        // still occurs later, five characters are cut out at its first occurrence.
        f = this.RemoveKeyWord(f, StringTable.GetString2(-231447534));
        int ind = f.IndexOf(StringTable.GetString2(-231447534));
        if (ind != -1)
        {
            f = f.Substring(0, ind) + f.Substring(ind + 5);
        }

        ind = f.IndexOf(StringTable.GetString2(-231453533));
        // ind > 0 guarantees a preceding character exists. When a particular unit string follows a
        // digit, it replaces the record's unit for the steps below.
        if (ind > 0)
        {
            string s = f.Substring(ind - 1, 1);
            if (DataConversionHelper.IsNumericString(s))
            {
                unit = StringTable.GetString2(-231453533);
            }
        }

        if (DataConversionHelper.ContainsText(f, unit, false))
        {
            // For one unit, the number before it is converted with MillimetersToInches and written
            // back in invariant form ahead of the text that follows the unit. A non-numeric prefix
            // returns f with only the final replacement applied.
            if (unit == StringTable.GetString2(-231453516))
            {
                string len = f.Substring(0, f.IndexOf(unit));
                string value = f.Substring(f.IndexOf(unit) + unit.Length);

                double retVal;
                if (DataConversionHelper.TryParseDouble(len, out retVal))
                {
                    retVal = UnitConverter3.MillimetersToInches(retVal); // to convert to inches.
                }
                else
                {
                    return f.Replace(StringTable.GetString2(-231438978), StringTable.GetString2(-231418275));
                }

                f = DataConversionHelper.DoubleToInvariantString(retVal) + value;
            }
            else
            {
                // For certain combinations of formula content and unit, f is returned without
                // removing anything. Otherwise only the first occurrence of the unit text is cut
                // out.
                if (((f.ToUpper().IndexOf(StringTable.GetString2(-231448004)) != -1) && (unit.ToUpper() == StringTable.GetString2(-231453533))) || unit.ToUpper() == StringTable.GetString2(-231363649))
                {
                    return f.Replace(StringTable.GetString2(-231438978), StringTable.GetString2(-231418275));
                }
                else
                {
                    f = f.Remove(f.IndexOf(unit), unit.Length);
                }
            }
        }

        // Every return path in this method applies this same replacement of one table string by
        // another.
        return f.Replace(StringTable.GetString2(-231438978), StringTable.GetString2(-231418275));
    }

    /// <summary>
    /// Returns the removed keyword from a given string. For example from "TEXTFLOAT(Width/2)"
    /// function TEXTFLOAT will be removed.
    /// </summary>
    /// <param name="word">Used for the string.</param>
    /// <param name="theRemove">Used for the keyWords.</param>
    /// <returns>returns the string removed keyword.</returns>
    private string RemoveKeyWord(string word, string theRemove)
    {
        // With an empty keyword, which is what GetKnownFunction yields for no match, StartsWith is
        // true, so RemovePar still runs on the word.
        if (word.StartsWith(theRemove))
        {
            word = word.Remove(0, theRemove.Length);
            word = this.RemovePar(word);
        }

        return word;
    }

    /// <summary>
    /// Returns the word obtained from word which' parentheses are unneccessary.
    /// </summary>
    /// <param name="word">Used for a given string.</param>
    /// <returns>Returns a string that will be a simplified word.</returns>
    private string RemovePar(string word)
    {
        int br = 0;
        int ind = 0;
        string wrd = string.Empty;

        // The scan runs only when the word starts and ends with two table strings. It counts '('
        // and ')' and stops where the depth first returns to zero.
        if (word.StartsWith(StringTable.GetString2(-231417474)) && word.EndsWith(StringTable.GetString2(-231417482)))
        {
            for (int i = 0; i < word.Length; i++)
            {
                char ch = word[i];
                if (ch == '(')
                {
                    br++;
                }
                else if (ch == ')')
                {
                    br--;
                }

                if (br == 0)
                {
                    // The text between the first character and the bracket that closes it is kept,
                    // and everything after that bracket is appended. "(x)" becomes "x", while
                    // "(a)+(b)" becomes "a+(b)" because only the first group is unwrapped.
                    wrd = word.Substring(1, i - 1);
                    ind = i;
                    break;
                }
            }
        }

        word = wrd + word.Substring(ind + 1);
        return word;
    }

    /// <summary>
    /// Parse a given formula.
    /// </summary>
    /// <param name="formula">Used for the Input string.</param>
    /// <returns>Returns a Result.</returns>
    private bool ParseFunction(string formula)
    {
        string str = this.functions.GetKnownFunction(formula);
        if (str.Length > 0)
        {
            // The first occurrence of the table string must sit at the very last index. A formula
            // in which it also appears earlier fails, and such formulas go to the token scan
            // instead.
            if (formula.IndexOf(StringTable.GetString2(-231417482)) == formula.Length - 1)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the index of the parenthesis that closes the one at the given index.
    /// </summary>
    /// <param name="formula">Used for a formula.</param>
    /// <param name="ind">Used for an index of char.</param>
    /// <returns>Returns a value of index.</returns>
    internal static int FindClosingParen(string formula, int ind)
    {
        // Counting starts at ind itself, so ind should point at an opening bracket; otherwise
        // depth is already zero there and ind is returned. For "(a(b))" from 0 the result is 5,
        // and with no match 0 is returned.
        int val = 0;
        int lr = 0;
        for (int i = ind; i < formula.Length; i++)
        {
            if (formula[i] == '(')
            {
                lr++;
            }

            if (formula[i] == ')')
            {
                lr--;
            }

            if (lr == 0)
            {
                val = i;
                break;
            }
        }

        return val;
    }

    /// <summary>
    /// This method evaluates the given formula.
    /// </summary>
    /// <param name="formula">Used for a given formula.</param>
    /// <returns>Result after evaluation.</returns>
    public double EvaluateExpression(string formula)
    {
        // A plain number short-circuits everything else; BOOL attribute values become 1 or 0,
        // int and long values are converted, and other non-double stored values throw.
        if (DataConversionHelper.TryParseDouble(formula, out double b))
        {
            return b;
        }

        if (this.attributes.HasKey(formula))
        {
            object refObj = this.attributes.GetValues()[formula];
            if (refObj is BOOL)
            {
                return (BOOL)refObj == BOOL.True ? 1 : 0;
            }

            if (refObj is long || refObj is int)
            {
                return Convert.ToDouble(refObj);
            }

            return (double)refObj;
        }

        // In this numeric path the negated stored value is unboxed as double, so a BOOL, int or
        // long value stored under that key throws here.
        if (formula.StartsWith(StringTable.GetString2(-231454292)))
        {
            if (this.attributes.HasKey(formula.TrimStart('-')))
            {
                return -(double)this.attributes.GetValues()
                    [
                    formula.TrimStart('-')];
            }
        }

        string chk = this.functions.GetKnownFunction(formula);

        if (this.ParseFunction(formula))
        {
            string replay = this.RemoveKeyWord(formula, chk);
            string[] args = replay.Split(',');

            if (formula.IndexOf('(') != -1)
            {
                args = this.ReturnPrepArgs(formula, args);
            }

            // Two specific functions receive their arguments as strings. All others get doubles
            // from PrepareDbArr, which evaluates each argument recursively.
            if (chk == StringTable.GetString2(-231447631) || chk == StringTable.GetString2(-231448408))
            {
                string[] preArg = this.PrepareArgs(args);

                return this.functions.Calculate(chk, preArg);
            }
            else
            {
                double[] prepareArg = this.PrepareDbArr(args);

                // A NaN argument makes the whole call NaN, except for the conditional function
                // that GetCalculationResult also handles inline; that one still receives NaN
                // arguments.
                foreach (double pre in prepareArg)
                {
                    double obj = pre;
                    if (double.IsNaN(obj))
                    {
                        if (chk != StringTable.GetString2(-231453837))
                        {
                            return double.NaN;
                        }
                    }
                }

                return this.functions.Calculate(chk, prepareArg);
            }
        }

        // list collects numbers from bracketed groups and embedded calls, and trimmed strings for
        // operands and operators. Calculate then reduces it; for example, "2*(3+1)" becomes "2",
        // "*" and the group's evaluated number.
        ArrayList list = new ArrayList();
        StringBuilder sb = new StringBuilder();
        int i;

        for (i = 0; i < formula.Length; i++)
        {
            if (formula[i] == '(')
            {
                int ind = FindClosingParen(
                    formula,
                    i);
                string f = formula.Substring(
                    i + 1,
                    ind - i - 1);
                i = ind;
                list.Add(this.EvaluateExpression(f));
            }
            else
            {
                if (i > 0)
                {
                    if (this.operators.IsOperator(formula[i].ToString()))
                    {
                        if (!this.operators.IsOperator(formula[i - 1].ToString()) && formula[i - 1] != '('
                            && formula[i - 1] != 'E')
                        {
                            if (sb.Length > 0)
                            {
                                list.Add(sb.ToString().Trim());
                            }

                            list.Add(formula[i].ToString().Trim());
                            sb.Remove(0, sb.Length);
                            continue;
                        }
                    }
                }

                sb.Append(formula[i]);
            }

            chk = this.functions.GetKnownFunction(sb.ToString());
            if (chk.Length > 0)
            {
                int index1 = FindClosingParen(
                    formula,
                    i + 1);
                string f = chk + formula.Substring(
                                   i + 1,
                                   index1 - i);

                string replay = this.RemoveKeyWord(f, chk);
                string[] args = replay.Split(',');
                if (replay.IndexOf('(') != -1)
                {
                    args = this.ReturnPrepArgs(replay, args);
                }

                // Inside the scan only one function takes string arguments, whereas the
                // whole-formula path above allows two.
                if (chk == StringTable.GetString2(-231447631))
                {
                    string[] prepArgs = this.PrepareArgs(args);
                    i = index1;

                    list.Add(this.functions.Calculate(chk, prepArgs));
                }
                else
                {
                    double[] prepareArgs = this.PrepareDbArr(args);
                    i = index1;
                    list.Add(this.functions.Calculate(chk, prepareArgs));
                }

                // The operand buffer is cleared after a call, so the function name does not leak
                // into the next token.
                sb.Remove(0, sb.Length);
            }
        }

        if (sb.Length > 0)
        {
            // The trailing operand still in the buffer becomes the last token.
            list.Add(sb.ToString().Trim());
        }

        return this.Calculate(list);
    }

    /// <summary>
    /// Joins split arguments again whose parentheses are not balanced.
    /// </summary>
    /// <param name="replay">Used for the remove string.</param>
    /// <param name="args">Used for the split arguments.</param>
    /// <returns>Returns the joined arguments.</returns>
    private string[] ReturnPrepArgs(string replay, string[] args)
    {
        string s;
        int i;
        int j;
        ArrayList list;
        int br = 0;
        s = string.Empty;
        list = new ArrayList();

        for (i = 0; i < args.Length; i++)
        {
            // br is the running bracket balance across the pieces. Pieces are joined with their
            // commas restored until it returns to zero, so ["F(a", "b)", "c"] becomes ["F(a,b)",
            // "c"]. Pieces left over while the balance never closes are not returned.
            br = br + this.GetBrac(args[i]);
            if (br == 0)
            {
                s += args[i];
                list.Add(s);
                s = string.Empty;
            }
            else
            {
                s = s + args[i] + ',';
            }
        }

        string[] fargs = new string[list.Count];
        for (j = 0; j < list.Count; j++)
        {
            fargs[j] = (string)list[j];
        }

        return fargs;
    }

    /// <summary>
    /// GetBrac method gets the value.
    /// </summary>
    /// <param name="args">Used for input string.</param>
    /// <returns>returns a brackets value.</returns>
    private int GetBrac(string args)
    {
        // Returns the net count of '(' minus ')', for example 1 for "f(g(x)".
        int brVal = 0;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == '(')
            {
                brVal++;
            }
            else if (args[i] == ')')
            {
                brVal--;
            }
        }

        return brVal;
    }

    /// <summary>
    /// GFormula method evaluates the string and returns a new string.
    /// </summary>
    /// <param name="args">Used for the argument.</param>
    /// <returns>Returns a new evaluated string.</returns>
    private string[] GFormula(string[] args)
    {
        int i;
        string[] argsNew = new string[args.Length];
        // The output stays index-aligned with the input. Each piece tries, in order, a direct
        // attribute, the attribute named with a table suffix appended, a known function call, a
        // piece containing that suffix, and finally plain text with another table string removed.
        for (i = 0; i < args.Length; i++)
        {
            if (this.attributes.HasKey(args[i]))
            {
                object d = this.attributes.GetValues()[args[i]];
                if (d is BOOL)
                {
                    // BOOL values map to the same two table strings as in PrepareArgs, numbers
                    // become invariant text, and other values are cast to string.
                    argsNew[i] = ((BOOL)d) == BOOL.True
                        ? StringTable.GetString2(-231419467)
                        : StringTable.GetString2(-231417702);
                }
                else if (d is double || d is long || d is int)
                {
                    argsNew[i] = DataConversionHelper.DoubleToInvariantString(Convert.ToDouble(d));
                }
                else
                {
                    argsNew[i] = (string)d;
                }
            }
            else if (this.attributes.HasKey(args[i] + StringTable.GetString2(-231363641)))
            {
                object d = this.attributes.GetValues()[args[i] + StringTable.GetString2(-231363641)];
                if (d is BOOL)
                {
                    argsNew[i] = ((BOOL)d) == BOOL.True
                        ? StringTable.GetString2(-231419467)
                        : StringTable.GetString2(-231417702);
                }
                else if (d is double || d is long || d is int)
                {
                    argsNew[i] = DataConversionHelper.DoubleToInvariantString(Convert.ToDouble(d));
                }
                else
                {
                    argsNew[i] = (string)d;
                }
            }
            else if (this.ParseFunction(args[i]))
            {
                string replay = args[i].Replace(StringTable.GetString2(-231363641), string.Empty);
                string chk = this.functions.GetKnownFunction(replay);
                // Each comma-separated argument that names an attribute is replaced by its text
                // value. The function is then evaluated by FunctionsKeeper.Refresh and its numeric
                // result formatted as invariant text.
                string[] le = this.RemoveKeyWord(replay, chk).Split(',');
                for (int j = 0; j < le.Length; j++)
                {
                    if (this.attributes.HasKey(le[j]))
                    {
                        object d = this.attributes.GetValues()[le[j]];
                        if (d is BOOL)
                        {
                            le[j] = ((BOOL)d) == BOOL.True
                                ? StringTable.GetString2(-231419467)
                                : StringTable.GetString2(-231417702);
                        }
                        else if (d is double || d is long || d is int)
                        {
                            le[j] = DataConversionHelper.DoubleToInvariantString(Convert.ToDouble(d));
                        }
                        else
                        {
                            le[j] = (string)d;
                        }
                    }
                }

                argsNew[i] = DataConversionHelper.DoubleToInvariantString(this.functions.Refresh(
                    chk,
                    le));
            }
            else if (args[i].IndexOf(StringTable.GetString2(-231363641)) != -1)
            {
                string lf = args[i].Replace(
                    StringTable.GetString2(-231363641),
                    string.Empty);
                if (this.attributes.HasKey(lf))
                {
                    object d = this.attributes.GetValues()[lf];
                    if (d is BOOL)
                    {
                        argsNew[i] = ((BOOL)d) == BOOL.True
                            ? StringTable.GetString2(-231419467)
                            : StringTable.GetString2(-231417702);
                    }
                    else if (d is double || d is long || d is int)
                    {
                        argsNew[i] = DataConversionHelper.DoubleToInvariantString(Convert.ToDouble(d));
                    }
                    else
                    {
                        argsNew[i] = (string)d;
                    }
                }
                else
                {
                    // If the name without the suffix is unknown, the piece is kept as it came,
                    // suffix included.
                    argsNew[i] = args[i];
                }
            }
            else
            {
                argsNew[i] = args[i].Replace(
                    StringTable.GetString2(-231433990),
                    string.Empty);
            }
        }

        return argsNew;
    }

    /// <summary>
    /// Method prepareArgs to prepare a string array.
    /// </summary>
    /// <param name="prepareArgs">Used for the argument array.</param>
    /// <returns>Returns the result.</returns>
    private string[] PrepareArgs(string[] prepareArgs)
    {
        string[] args = new string[prepareArgs.Length];
        for (int j = 0; j < prepareArgs.Length; j++)
        {
            // Attribute names become their text values, and any other argument has surrounding
            // double quotes trimmed, so "abc" in quotes becomes abc.
            if (this.attributes.HasKey(prepareArgs[j]))
            {
                object d = this.attributes.GetValues()[prepareArgs[j]];
                if (d is BOOL)
                {
                    args[j] = ((BOOL)d) == BOOL.True
                        ? StringTable.GetString2(-231419467)
                        : StringTable.GetString2(-231417702);
                }
                else if (d is double || d is long || d is int)
                {
                    args[j] = DataConversionHelper.DoubleToInvariantString(Convert.ToDouble(d));
                }
                else
                {
                    args[j] = (string)d;
                }
            }
            else
            {
                args[j] = prepareArgs[j].Trim(
                    '"');
            }
        }

        return args;
    }

    /// <summary>
    /// Method to prepare a double array.
    /// </summary>
    /// <param name="prepareDbArr">Used for the double argument array.</param>
    /// <returns>Returns the result</returns>
    private double[] PrepareDbArr(string[] prepareDbArr)
    {
        double[] args = new double[prepareDbArr.Length];
        for (int j = 0; j < prepareDbArr.Length; j++)
        {
            double nVal = 0d;
            // Arguments are resolved in order: a plain number first, then an attribute (BOOL as 1
            // or 0, anything else unboxed as double), and otherwise a recursive
            // EvaluateExpression. The recursion is what gives expressions such as "a+1" inside
            // arguments their values.
            if (DataConversionHelper.TryParseDouble(
                prepareDbArr[j],
                out nVal))
            {
                args[j] = nVal;
            }
            else if (this.attributes.HasKey(prepareDbArr[j]))
            {
                if (this.attributes.GetValues()[prepareDbArr[j]] is BOOL)
                {
                    args[j] = ((BOOL)this.attributes.GetValues()[prepareDbArr[j]]) == BOOL.True
                        ? 1
                        : 0;
                }
                else
                {
                    args[j] = (double)this.attributes.GetValues()[
                        prepareDbArr[j]];
                }
            }
            else
            {
                args[j] = this.EvaluateExpression(
                    prepareDbArr[j]);
            }
        }

        return args;
    }

    /// <summary>
    /// Method "Calculate" evaluates the given ArrayList according to priority operations and returns result.
    /// </summary>
    /// <param name="s">Used for the ArrayList.</param>
    /// <returns>Returns the result.</returns>
    private double Calculate(ArrayList s)
    {
        int i;
        double a;
        double b;
        string str;
        bool flag = false;
        // A single token is resolved directly by the index overload.
        if (s.Count == 1)
        {
            return this.Calculate(
                s,
                0);
        }

        // A well-formed list of the form operand, operator, operand has an odd count of at least
        // three. Each pass recomputes the highest remaining priority and reduces the first
        // operator with it; if '*' ranks above '+', ["2","+","3","*","4"] becomes ["2","+",12] and
        // then [14].
        if (s.Count >= 3 && DataConversionHelper.IsOddValue(s.Count))
        {
            while (s.Count > 1)
            {
                for (i = 0; i < s.Count; i++)
                {
                    int priorityMax = this.operators.GetMaxPriority(s.ToArray());

                    if (this.operators.IsOperator(s[i].ToString()) && this.operators.GetPriority(s[i].ToString()) == priorityMax)
                    {
                        flag = false;
                        if (s[i].ToString() == StringTable.GetString2(-231419428))
                        {
                            str = s[i + 1].ToString();
                            // A millimetre suffix on the right operand is stripped, and the result
                            // is divided by 25.4 to give inches. The flag is reset for each
                            // operation, so the conversion applies only to this one.
                            if (str.EndsWith(StringTable.GetString2(-231453516)))
                            {
                                flag = true;
                                s[i + 1] = str.Substring(
                                    0,
                                    str.Length - 2);
                            }
                        }

                        a = this.Calculate(
                            s,
                            i - 1);
                        // double.MinValue from an operand is treated as a failure, just like NaN.
                        if (double.IsNaN(a) || a == double.MinValue)
                        {
                            return double.NaN;
                        }

                        b = this.Calculate(
                            s,
                            i + 1);

                        // This check tests b for MinValue.
                        if (double.IsNaN(b) || b == double.MinValue)
                        {
                            return double.NaN;
                        }

                        double c = this.operators.Calculate(s[i].ToString(), a, b);
                        if (flag)
                        {
                            c = c / 25.4;
                        }

                        // An infinite result, for instance from dividing by zero, is turned into
                        // NaN so callers see it as unresolved.
                        if (double.IsInfinity(c))
                        {
                            return double.NaN;
                        }

                        // The result is inserted after the right operand, and removing index i−1
                        // three times then drops the left operand, operator and right operand.
                        // This leaves the result where the left operand was.
                        s.Insert(
                            i + 2,
                            c);
                        s.RemoveAt(i - 1);
                        s.RemoveAt(i - 1);
                        s.RemoveAt(i - 1);
                    }
                    else if (s[i] is double && double.IsNaN((double)s[i]))
                    {
                        return double.NaN;
                    }
                }
            }

            return (double)s[0];
        }
        else
        {
            // A two-item list is accepted only when its second token equals one of two table
            // strings. The first returns the leading number as is, and the second, the same string
            // as the leading-minus check, returns it negated; every other even-sized list gives
            // NaN.
            if (s.Count == 2 && (string)s[1] == StringTable.GetString2(-231448513))
            {
                return (double)s[0];
            }
            else if (s.Count == 2 && (string)s[1] == StringTable.GetString2(-231454292))
            {
                return -(double)s[0];
            }
            else
            {
                return double.NaN;
            }
        }
    }

    /// <summary>
    /// Method "Calculate" calculates the string value into double.
    /// </summary>
    /// <param name="s">Used for the arraylist value.</param>
    /// <param name="i">Used for the index.</param>
    /// <returns>Returns the double value.</returns>
    private double Calculate(ArrayList s, int i)
    {
        double d;
        // Attribute hits are unboxed as double. Other tokens are matched against three suffixes
        // and two whole-word strings, compared on the upper-cased text.
        if (this.attributes.HasKey(s[i].ToString()))
        {
            d = (double)this.attributes.GetValues()[s[i].ToString()];
        }
        else
        {
            string f = s[i].ToString();
            // The number before this suffix is divided by 25.4, so 50.8 followed by the suffix
            // gives 2.
            if (f.ToUpper().IndexOf(StringTable.GetString2(-231453516)) != -1)
            {
                f = f.Substring(0, f.ToUpper().IndexOf(StringTable.GetString2(-231453516)));
                DataConversionHelper.TryParseDouble(f, out d);
                return d / 25.4;
            }

            if (f.ToUpper().IndexOf(StringTable.GetString2(-231453533)) != -1)
            {
                f = f.Substring(0, f.ToUpper().IndexOf(StringTable.GetString2(-231453533)));
                DataConversionHelper.TryParseDouble(f, out d);
                return d;
            }

            // The number before this suffix is passed through UnitConverter3.ToRadians.
            if (f.ToUpper().IndexOf(StringTable.GetString2(-231434008)) != -1)
            {
                f = f.Substring(0, f.ToUpper().IndexOf(StringTable.GetString2(-231434008)));
                DataConversionHelper.TryParseDouble(f, out d);
                return UnitConverter3.ToRadians(d);
            }

            if (f.ToUpper() == StringTable.GetString2(-231453494))
            {
                return 1;
            }

            if (f.ToUpper() == StringTable.GetString2(-231453475))
            {
                return 0;
            }

            // Tokens with no suffix are parsed as plain numbers, and the parse success flag is not
            // checked.
            DataConversionHelper.TryParseDouble(f, out d);
        }

        return d;
    }
}
