/// <summary>
/// Number-format section made of condition/format pairs plus an optional fallback format. A value
/// is tested against each ComparisonOperand in order and formatted with the FormatEntry at the same
/// index, or with the fallback when none matches. The constructor works out in advance, for each
/// condition and for the fallback, whether a negative number keeps its sign, and FormatDouble
/// strips the sign where that flag is false. Dates are turned into a double by bbrx before
/// matching, and strings and booleans can go straight to the fallback. Category, scaling and
/// acceptance queries are answered from the entries and the fallback.
/// </summary>
internal sealed class ConditionalToken : CharSkipper
{
    /// <summary>
    /// entries[i] pairs with operands[i]. Every lookup loops over entries.Length while indexing
    /// operands, so operands must be at least as long as entries.
    /// </summary>
    private readonly FormatEntry[] entries;
    private readonly ComparisonOperand[] operands;
    private readonly FormatEntry fallback;
    /// <summary>
    /// Holds one flag per condition plus a final slot for the fallback; when a flag is false,
    /// FormatDouble negates a negative value before formatting it.
    /// </summary>
    private readonly FlagSet2 keepSign;

    internal ConditionalToken(FormatContext2 owner, FormatEntry[] styles, ComparisonOperand[] validators, FormatEntry defstyle)
        : base(owner)
    {
        entries = styles;
        operands = validators;
        fallback = defstyle;
        keepSign = FlagSet2.ajss(validators.Length + 1);

        // A single condition with OperatorType.None keeps the sign for its own section, leaves the
        // fallback slot false and skips the analysis below.
        if (validators.Length == 1 && validators[0].bjeg() == Aspose.Cells.OperatorType.None)
        {
            keepSign[0] = true;
            return;
        }

        // exist counts the comparison conditions seen before the scan stops. positive records
        // whether an Equal or NotEqual appeared, or a GreaterThan/GreaterOrEqual with bjeh() above
        // zero. Together they decide the None slot and the fallback slot.
        int exist = 0;
        bool positive = false;
        bool done = false;
        for (int i = 0; i < validators.Length && !done; i++)
        {
            switch (validators[i].bjeg())
            {
                case Aspose.Cells.OperatorType.Equal:
                    exist++;
                    positive = true;
                    break;

                case Aspose.Cells.OperatorType.NotEqual:
                    exist++;
                    positive = true;
                    keepSign[i] = true;
                    break;

                // Greater-than conditions always keep the sign.
                case Aspose.Cells.OperatorType.GreaterThan:
                case Aspose.Cells.OperatorType.GreaterOrEqual:
                    exist++;
                    keepSign[i] = true;
                    if (validators[i].bjeh() > 0)
                        positive = true;
                    break;

                // Less-than conditions keep the sign only when bjeh() is above zero (for
                // LessOrEqual, at or above zero). For example, a single LessThan with bjeh() of 0
                // leaves keepSign[0] false, so -5 is formatted as 5.
                case Aspose.Cells.OperatorType.LessThan:
                    exist++;
                    if (validators[i].bjeh() > 0)
                        keepSign[i] = true;
                    break;

                case Aspose.Cells.OperatorType.LessOrEqual:
                    exist++;
                    if (validators[i].bjeh() >= 0)
                        keepSign[i] = true;
                    break;
                // A None operator ends the scan; its section keeps the sign only when positive was
                // set or more than one comparison came before it.
                case Aspose.Cells.OperatorType.None:
                    if (positive || exist > 1)
                        keepSign[i] = true;
                    done = true;
                    break;
                // Any other operator also ends the scan, leaving all later slots false.
                default:
                    done = true;
                    break;
            }
        }
        // The fallback slot follows the same rule. For example, a lone Equal condition sets
        // positive, so a negative value that falls to the fallback keeps its sign, while a lone
        // LessThan 0 leaves that slot false.
        if (positive || exist > 1)
            keepSign[validators.Length] = true;
    }

    internal ComparisonOperand[] GetCriteria()
    {
        return operands;
    }
    internal FormatEntry[] GetResults()
    {
        return entries;
    }
    internal FormatEntry GetFallback()
    {
        return fallback;
    }

    /// <summary>
    /// Returns 0 whenever DoubleFormatter.stu accepts the value. Otherwise, with two or more
    /// entries, a positive value looks at entries[0] and zero or a negative value at entries[1].
    /// Only percent, scientific and fraction entries rescale; every other case returns the value
    /// unchanged.
    /// </summary>
    internal override double Scale(double value)
    {
        if (DoubleFormatter.stu(value))
        {
            return 0;
        }

        if (entries.Length >= 2)
        {
            FormatEntry jh = value > 0 ? entries[0] : entries[1];
            switch (jh.GetKind())
            {
                case FormatFlags.PercentStyle:
                case FormatFlags.ScientificStyle:
                case FormatFlags.FractionStyle:
                    return ((NumberFormatBase)jh).ToScaledDouble(value);
            }
        }
        return value;
    }

    /// <summary>
    /// Int32 and Double go through FormatDouble, so sign handling applies, and DateTime goes
    /// through FormatDate. Every other type picks its entry with SelectResult and formats the raw
    /// object.
    /// </summary>
    public override ConvertedValue FormatValue(FormatContext pm, System.TypeCode t, object o, FormatFlags kind)
    {
        switch (t)
        {
            case System.TypeCode.Int32:
                return FormatDouble(pm, (int)o, kind);

            case System.TypeCode.Double:
                return FormatDouble(pm, (double)o, kind);

            case System.TypeCode.DateTime:
                return FormatDate(pm, (System.DateTime)o, kind);
            default:
                FormatEntry jh = SelectResult(pm, t, o);
                if (jh != null)
                {
                    // With exactly three entries plus a fallback, a number-style match is
                    // formatted through FormatByTypeCode with its flag set to true; any other
                    // match uses the entry's own FormatValue, and no match yields
                    // ConvertedValue.brti(kind, 0).
                    if (entries.Length == 3 && fallback != null && jh.GetKind() == FormatFlags.NumberStyle) {
                        return ((NumberFormatSection)jh).FormatByTypeCode(pm, t, o, kind, true);
                    } else {
                        return jh.FormatValue(pm, t, o, kind);
                    }
                }
                else
                {
                    return ConvertedValue.brti(kind, 0);
                }
        }
    }

    /// <summary>
    /// 获取校验成功的样式值
    /// </summary>
    internal FormatEntry SelectResult(object o)
    {
        // A null value selects nothing. Otherwise the runtime type code of the value drives the
        // typed overload, with no format context.
        if (o == null)
        {
            return null;
        }

        return SelectResult(null, System.Type.GetTypeCode(o.GetType()), o);
    }

    internal FormatEntry SelectResult(FormatContext pm, double value)
    {
        // The first matching condition wins, so order matters; with no match the fallback is
        // returned, which may be null.
        for (int i = 0; i < entries.Length; i++)
        {
            if (operands[i].bjeg(value))
            {
                return entries[i];
            }
        }
        return fallback;
    }

    internal FormatEntry SelectResult(FormatContext pm, System.DateTime value)
    {
        // The date is converted to a double by bbrx and then matched exactly like a number.
        double dt = this.bbrx(value);
        for (int i = 0; i < entries.Length; i++)
        {
            if (operands[i].bjeg(dt))
            {
                return entries[i];
            }
        }
        return fallback;
    }

    internal FormatEntry SelectResult(FormatContext pm, System.TypeCode t, object o)
    {
        switch (t)
        {
            case System.TypeCode.Int32:
                return SelectResult(pm, (double)(int)o);

            case System.TypeCode.Double:
                return SelectResult(pm, (double)o);

            case System.TypeCode.DateTime:
                return SelectResult(pm, (System.DateTime)o);

            case System.TypeCode.Boolean:
            case System.TypeCode.String:
                // For booleans and strings, a present fallback is returned without testing any
                // condition. Only when there is no fallback are the conditions tried, through the
                // type-aware bjeg overload.
                if (fallback != null)
                {
                    return fallback;
                }
                int i;
                for (i = 0; i < entries.Length; i++)
                {
                    if (operands[i].bjeg(t, o, FormatInfo.alkr().xos()))
                    {
                        return entries[i];
                    }
                }
                return fallback;
            default:
                // Other type codes test every condition with the same type-aware overload and then
                // fall back.
                for (int j = 0; j < entries.Length; j++)
                {
                    if (operands[j].bjeg(t, o, FormatInfo.alkr().xos()))
                    {
                        return entries[j];
                    }
                }
                return fallback;
        }
    }

    internal Aspose.Cells.NumberCategoryType GetCategory(object o)
    {
        // Null values and values that match no entry report the General category.
        if (o == null)
        {
            return Aspose.Cells.NumberCategoryType.General;
        }
        FormatEntry jh = SelectResult(null, System.Type.GetTypeCode(o.GetType()), o);
        if (jh == null)
        {
            return Aspose.Cells.NumberCategoryType.General;
        }
        return jh.Category();
    }

    internal Aspose.Cells.NumberCategoryType SelectResult(System.TypeCode c, object o)
    {
        // Here a null value returns the section's overall category from GetCategory() instead of
        // General.
        if (o == null)
        {
            return this.GetCategory();
        }

        FormatEntry jh = SelectResult(null, c, o);
        if (jh == null)
        {
            return Aspose.Cells.NumberCategoryType.General;
        }
        return jh.Category();
    }

    private ConvertedValue FormatWith(FormatEntry _jh, FormatContext pm, System.TypeCode t, object o, FormatFlags kind)
    {
        // Number-style entries always go through FormatByTypeCode with the flag set to true; other
        // kinds use their own FormatValue.
        if (_jh.GetKind() == FormatFlags.NumberStyle) {
            return ((NumberFormatSection)_jh).FormatByTypeCode(pm, t, o, kind, true);
        } else {
            return _jh.FormatValue(pm, t, o, kind);
        }
    }

    private ConvertedValue FormatDate(FormatContext pm, System.DateTime value, FormatFlags kind)
    {
        double dt = this.bbrx(value);
        // The entry is chosen from the converted double. Date-time entries receive both the
        // original DateTime and that double, while other entries format the double. No sign
        // stripping happens on this path.
        FormatEntry _jh = SelectResult(pm, dt);
        if (_jh != null)
        {
            if (_jh.GetKind() == FormatFlags.DateTimeStyle)
            {
                return ((CellRecord)_jh).yzd(pm, value, dt, true, kind);
            }
            else
            {
                return FormatWith(_jh, pm, System.TypeCode.Double, dt, kind);
            }
        }
        return ConvertedValue.brti(kind, 0);
    }

    private ConvertedValue FormatDouble(FormatContext pm, double value, FormatFlags kind)
    {
        // Uses the same first-match order as SelectResult, but a negative value is negated before
        // formatting when keepSign is false for the matching slot. The fallback uses the last
        // slot, index operands.Length.
        for (int i = 0; i < entries.Length; i++)
        {
            if (operands[i].bjeg(value))
            {
                return FormatWith(entries[i], pm, System.TypeCode.Double, value < 0 && !keepSign[i] ? -value : value, kind);
            }
        }
        if (fallback != null)
        {
            return FormatWith(fallback, pm, System.TypeCode.Double, value < 0 && !keepSign[operands.Length] ? -value : value, kind);
        }
        // With no match and no fallback, the result is ConvertedValue.brti(kind, 0).
        return ConvertedValue.brti(kind, 0);
    }

    public override FormatFlags GetKind()
    {
        return FormatFlags.PreferedStyle;
    }

    /// <summary>
    /// The first entry of percent, date-time, scientific or fraction kind decides the category. If
    /// there is none, the fallback is checked with the same test, and otherwise entries[0] decides.
    /// An empty entries array makes that last step throw.
    /// </summary>
    public override Aspose.Cells.NumberCategoryType GetCategory()
    {
        FormatFlags hns;
        foreach (FormatEntry jh in entries)
        {
            hns = jh.GetKind();
            if (hns == FormatFlags.PercentStyle ||
                hns == FormatFlags.DateTimeStyle ||
                hns == FormatFlags.ScientificStyle ||
                hns == FormatFlags.FractionStyle)
                return jh.Category();
        }
        if (fallback != null)
        {
            hns = fallback.GetKind();
            if (hns == FormatFlags.PercentStyle ||
                hns == FormatFlags.DateTimeStyle ||
                hns == FormatFlags.ScientificStyle ||
                hns == FormatFlags.FractionStyle)
                return this.fallback.Category();
        }
        return entries[0].Category();
    }

    /// <summary>
    /// Returns true only when every entry, and the fallback if present, accepts the context; the
    /// first refusal returns false.
    /// </summary>
    public override bool Accepts(ChartFormat context)
    {
        foreach (FormatEntry jh in entries)
        {
            if (!jh.Accepts(context))
            {
                return false;
            }
        }
        if (fallback != null)
        {
            if (!this.fallback.Accepts(context))
            {
                return false;
            }
        }
        return true;
    }
}
