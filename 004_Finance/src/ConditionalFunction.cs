/*
 * Formats a value by picking one of several sections, each guarded by a threshold condition, with
 * an optional default section when none matches. m_rules and m_borders are read as parallel
 * arrays: the section at index i is chosen when the condition at index i accepts the value, and
 * m_dr is the fallback. BindTyped sends integers and doubles to FormatNumber and dates to
 * FormatDate, which compares them as serial numbers. Other values go through SelectBranchByValue,
 * and the chosen section writes into the shared output result. ChooseNumber separately applies the
 * scale of the positive or negative section to a number.
 */
using System;

internal sealed class ConditionalFunction : FormatterBase
{
    /// <summary>
    /// Sections are tested in order. Entry i is paired with m_borders[i], so m_borders must have at
    /// least as many entries as this array, or the selection loops index past its end.
    /// </summary>
    private IObjectBinder[] m_rules;
    private ThresholdCondition[] m_borders;
    /// <summary>
    /// Fallback section used when no condition matches. It may be null; the formatting paths then
    /// return an empty text result, and the selection methods return null.
    /// </summary>
    private IObjectBinder m_dr;

    /// <summary>Initializes a new instance of the ConditionalFunction class.</summary>
    internal ConditionalFunction(ColorParser tokenEnum, IObjectBinder[] rules, ThresholdCondition[] borders, IObjectBinder defaultRule)
      : base(tokenEnum, string.Empty)
    {
        this.m_rules = rules;
        this.m_borders = borders;
        this.m_dr = defaultRule;
    }

    protected override void ProcessChars(char[] numArray, int startIndex, int lengh)
    {
    }

    internal double ChooseNumber(double value)
    {
        // Zero is returned unchanged before any section is consulted, so no scale is ever applied
        // to it.
        if (value == 0.0)
            return 0.0;
        // With two or more sections, the first is used for positive values and the second for
        // negative ones, whatever the thresholds say; for example -2.5 uses m_rules[1]. Only
        // Number, Fraction and Scientific sections scale the value. Any other kind, or fewer than
        // two sections, returns the value as it is.
        if (this.m_rules.Length >= 2)
        {
            IObjectBinder rule = value > 0.0 ? this.m_rules[0] : this.m_rules[1];
            switch (rule.GetSourceName())
            {
                case CellFormatCategory.Number:
                case CellFormatCategory.Fraction:
                case CellFormatCategory.Scientific:
                    return ((ScaledFormatter)rule).ApplyScale(value);
            }
        }
        return value;
    }    
    
    /// <summary>
    /// Checks the generic conditions.
    /// </summary>
    /// <param name="l"></param>
    /// <param name="typeCode"></param>
    /// <param name="o"></param>
    /// <returns></returns>
    public override FormatResult BindTyped(SectionMarkerSettings l, TypeCode typeCode, object o)
    {
        // A string that ReferenceTypeParser.IsExtendedKey accepts is written back as plain text
        // without choosing any section. Other strings, and every type not listed here, fall
        // through to the selection below.
        switch (typeCode)
        {
            case TypeCode.Int32:
                return this.FormatNumber(l, (double)(int)o);
            case TypeCode.Double:
                return this.FormatNumber(l, (double)o);
            case TypeCode.DateTime:
                return this.FormatDate(l, (DateTime)o);
            case TypeCode.String:
                if (ReferenceTypeParser.IsExtendedKey((string)o))
                {
                    this.output.bxl();
                    this.output.bxl(CellFormatCategory.Text, o.ToString());
                    return this.output;
                }
                break;
        }
        IObjectBinder r = this.SelectBranchByValue(l, typeCode, o);
        if (r != null)
        {
            // When there are exactly three sections plus a default and the chosen section is a
            // text section, it is formatted through FormatPattern.FormatValue with the flag set,
            // not through its own BindTyped.
            if (this.m_rules.Length == 3 && this.m_dr != null && r.GetSourceName() == CellFormatCategory.Text)
                return ((FormatPattern)r).FormatValue(l, typeCode, o, true);
            return r.BindTyped(l, typeCode, o);
        }
        else
        {
            return this.CreateEmptyResult();
        }
    }

    /// <summary>
    /// Returns the first section whose condition accepts the value, so order decides the winner
    /// when conditions overlap. With no match it returns m_dr, which may be null.
    /// </summary>
    internal IObjectBinder SelectBranch(SectionMarkerSettings looker, double value)
    {
        for (int index = 0; index < this.m_rules.Length; ++index)
        {
            if (this.m_borders[index].Evaluate(value))
                return this.m_rules[index];
        }
        return this.m_dr;
    }

    internal IObjectBinder SelectDateBranch(SectionMarkerSettings looker, DateTime value)
    {
        // Dates are turned into serial numbers first, so the same numeric thresholds apply to
        // dates and numbers.
        double serialNumber = this.ToSerialNumber(value);
        for (int index = 0; index < this.m_rules.Length; ++index)
        {
            if (this.m_borders[index].Evaluate(serialNumber))
                return this.m_rules[index];
        }
        return this.m_dr;
    }

    internal IObjectBinder SelectBranchByValue(SectionMarkerSettings looker, TypeCode typeCode, object o)
    {
        switch (typeCode)
        {
            case TypeCode.Int32:
                return this.SelectBranch(looker, (double)(int)o);
            case TypeCode.Double:
                return this.SelectBranch(looker, (double)o);
            case TypeCode.DateTime:
                return this.SelectDateBranch(looker, (DateTime)o);
            case TypeCode.Boolean:
            case TypeCode.String:
                // For booleans and strings, a default section wins outright. The conditions are
                // tested only when there is no default, and if none of them accepts, null is
                // returned.
                if (this.m_dr != null)
                    return this.m_dr;
                for (int index = 0; index < this.m_rules.Length; ++index)
                {
                    // Typed evaluation is told whether the host uses the system culture, and it
                    // receives the raw object and its type code.
                    if (this.m_borders[index].EvaluateTyped(typeCode, o, this.source.GetHost().GetUseSystemCulture()))
                        return this.m_rules[index];
                }
                return this.m_dr;
            default:
                for (int index = 0; index < this.m_rules.Length; ++index)
                {
                    if (this.m_borders[index].EvaluateTyped(typeCode, o, this.source.GetHost().GetUseSystemCulture()))
                        return this.m_rules[index];
                }
                return this.m_dr;
        }
    }

    private FormatResult FormatWithRule(IObjectBinder rule, SectionMarkerSettings looker, TypeCode typeCode, object o)
    {
        // Text sections go through FormatPattern.FormatValue with the flag set; every other kind
        // uses its own BindTyped.
        if (rule.GetSourceName() == CellFormatCategory.Text)
            return ((FormatPattern)rule).FormatValue(looker, typeCode, o, true);
        return rule.BindTyped(looker, typeCode, o);
    }

    private FormatResult FormatDate(SectionMarkerSettings looker, DateTime dateTime)
    {
        double serialNumber = this.ToSerialNumber(dateTime);
        IObjectBinder rule = this.SelectBranch(looker, serialNumber);
        if (rule != null)
        {
            // A date-time section receives both the original DateTime and its serial number. Any
            // other section formats only the serial number, as a Double.
            if (rule.GetSourceName() == CellFormatCategory.DateTime)
                return ((DateFormatBase)rule).ConvertDateTime(looker, dateTime, serialNumber, true);
            return this.FormatWithRule(rule, looker, TypeCode.Double, (object)serialNumber);
        }
        else
        {
            return this.CreateEmptyResult();
        }
    }

    private FormatResult FormatNumber(SectionMarkerSettings looker, double value)
    {
        for (int index = 0; index < this.m_rules.Length; ++index)
        {
            // A matched section receives the absolute value; for example -5 matched at index 1 is
            // passed as 5. The default section below receives the value with its sign intact. This
            // loop repeats the test done in SelectBranch so that it can apply that sign rule.
            if (this.m_borders[index].Evaluate(value))
                return this.FormatWithRule(this.m_rules[index], looker, TypeCode.Double, (object)(value < 0.0 ? -value : value));
        }
        if (this.m_dr != null)
            return this.FormatWithRule(this.m_dr, looker, TypeCode.Double, (object)value);
        return this.CreateEmptyResult();
    }

    /// <summary>
    /// Builds an empty text entry in the shared output; it is used whenever no section applies.
    /// </summary>
    private FormatResult CreateEmptyResult()
    {
        this.output.bxl();
        this.output.bxl(CellFormatCategory.Text, string.Empty);
        return this.output;
    }

    /// <summary>Gets the <see cref="CellFormatCategory" />.</summary>
    /// <value>The <see cref="CellFormatCategory" />.</value>
    public override CellFormatCategory GetSourceName()
    {
        return CellFormatCategory.Conditional;
    }

    /// <summary>
    /// Releases the rules with the given settings.
    /// </summary>
    /// <param name="xbrlDoc">The settings.</param>
    public override void Release(FormatSettings xbrlDoc)
    {
        // Every section is released, then the default section when there is one.
        foreach (IObjectBinder am in this.m_rules)
            am.Release(xbrlDoc);
        if (this.m_dr == null)
            return;
        this.m_dr.Release(xbrlDoc);
    }
}
