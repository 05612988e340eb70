/// <summary>
/// Builds, parses and formats script date values held as Timestamp3 objects, whose numeric value
/// converts back to a DateTime through SerialToDateTime. The constructor names the object and
/// registers one read-only entry and three hidden function entries. Bind(IRenderContext3) later
/// fills this object's value node, which is used as the prototype, with more hidden function
/// entries. A call goes through Bind(CallInfo, …), where CreateFromArguments chooses how to build
/// the date from the argument count. Bind then returns either the Timestamp3 itself or, for a plain
/// call, its string form from FormatResult. The only mutable state is checkThreadOverride, which
/// later zero-argument calls read.
/// </summary>
[System.Serializable]
internal sealed class DateFunction : DescriptorBase {
    /// <summary>
    /// Starts true and is cleared the first time a zero-argument call finds no DateTime in the
    /// named thread data slot; from then on this instance never reads the slot again and always
    /// uses the clock.
    /// </summary>
    private bool checkThreadOverride = true;

    protected DateFunction(IRenderContext3 context, bool flag) : base(context) {
        SetName(StringDecoder2.GetString(1580676530));
        // This entry is read-only, hidden and undeletable; every other entry added in this class
        // is only marked DontEnum.
        AddWithFlags(PropertySpec.cfty, (Operand)context.GetNamespaces().frgq((PropertySpec)this), Descriptor.ReadOnly | Descriptor.DontEnum | Descriptor.DontDelete);
        // Each entry uses one string both as its key and as the lot name. These three are bound to
        // the value node from the context call and are added again, with the same names and
        // binding, on the prototype in Bind.
        AddWithFlags(StringDecoder2.GetString(1580888909), new lot(context, StringDecoder2.GetString(1580888909), context.__n8f66053aaba4c8de5e2f9200().GetValueNode()), Descriptor.DontEnum);
        AddWithFlags(StringDecoder2.GetString(1580888897), new lot(context, StringDecoder2.GetString(1580888897), context.__n8f66053aaba4c8de5e2f9200().GetValueNode()), Descriptor.DontEnum);
        AddWithFlags(StringDecoder2.GetString(1580888915), new lot(context, StringDecoder2.GetString(1580888915), context.__n8f66053aaba4c8de5e2f9200().GetValueNode()), Descriptor.DontEnum);
    }

    public override void Bind(IRenderContext3 context) {
        // The prototype is this object's own value node. Apart from the first three, which repeat
        // the constructor's entries, every entry here is a lot bound to this same node.
        ScriptValue prototype = GetValueNode();
        prototype.AddWithFlags(StringDecoder2.GetString(1580888915), new lot(context, StringDecoder2.GetString(1580888915), context.__n8f66053aaba4c8de5e2f9200().GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888909), new lot(context, StringDecoder2.GetString(1580888909), context.__n8f66053aaba4c8de5e2f9200().GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888897), new lot(context, StringDecoder2.GetString(1580888897), context.__n8f66053aaba4c8de5e2f9200().GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888417), new lot(context, StringDecoder2.GetString(1580888417), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888933), new lot(context, StringDecoder2.GetString(1580888933), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888950), new lot(context, StringDecoder2.GetString(1580888950), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888438), new lot(context, StringDecoder2.GetString(1580888438), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888835), new lot(context, StringDecoder2.GetString(1580888835), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888874), new lot(context, StringDecoder2.GetString(1580888874), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580889037), new lot(context, StringDecoder2.GetString(1580889037), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580889027), new lot(context, StringDecoder2.GetString(1580889027), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580889041), new lot(context, StringDecoder2.GetString(1580889041), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580889059), new lot(context, StringDecoder2.GetString(1580889059), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888974), new lot(context, StringDecoder2.GetString(1580888974), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888991), new lot(context, StringDecoder2.GetString(1580888991), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580889001), new lot(context, StringDecoder2.GetString(1580889001), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580889023), new lot(context, StringDecoder2.GetString(1580889023), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888654), new lot(context, StringDecoder2.GetString(1580888654), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888669), new lot(context, StringDecoder2.GetString(1580888669), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888685), new lot(context, StringDecoder2.GetString(1580888685), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888674), new lot(context, StringDecoder2.GetString(1580888674), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888588), new lot(context, StringDecoder2.GetString(1580888588), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888607), new lot(context, StringDecoder2.GetString(1580888607), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888619), new lot(context, StringDecoder2.GetString(1580888619), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888634), new lot(context, StringDecoder2.GetString(1580888634), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888774), new lot(context, StringDecoder2.GetString(1580888774), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888812), new lot(context, StringDecoder2.GetString(1580888812), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888823), new lot(context, StringDecoder2.GetString(1580888823), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888735), new lot(context, StringDecoder2.GetString(1580888735), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888749), new lot(context, StringDecoder2.GetString(1580888749), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888763), new lot(context, StringDecoder2.GetString(1580888763), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580891458), new lot(context, StringDecoder2.GetString(1580891458), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580891501), new lot(context, StringDecoder2.GetString(1580891501), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580891513), new lot(context, StringDecoder2.GetString(1580891513), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580891400), new lot(context, StringDecoder2.GetString(1580891400), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580891412), new lot(context, StringDecoder2.GetString(1580891412), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580891429), new lot(context, StringDecoder2.GetString(1580891429), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580891447), new lot(context, StringDecoder2.GetString(1580891447), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580891589), new lot(context, StringDecoder2.GetString(1580891589), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580891604), new lot(context, StringDecoder2.GetString(1580891604), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580891621), new lot(context, StringDecoder2.GetString(1580891621), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580891639), new lot(context, StringDecoder2.GetString(1580891639), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580891521), new lot(context, StringDecoder2.GetString(1580891521), GetValueNode()), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580891564), new lot(context, StringDecoder2.GetString(1580891564), GetValueNode()), Descriptor.DontEnum);
    }

    /// <summary>
    /// Every overload but the last passes this object's value node, the one Bind fills, as the
    /// prototype.
    /// </summary>
    public Timestamp3 CreateDate() {
        return new Timestamp3(GetValueNode());
    }

    /// <summary>
    /// The double is the numeric form that AsDouble returns and SerialToDateTime turns back into a
    /// DateTime; NaN is passed through, and FormatResult prints such a date as the text of
    /// double.NaN.
    /// </summary>
    public Timestamp3 CreateDate(double value) {
        return new Timestamp3(value, GetValueNode());
    }

    public Timestamp3 CreateDate(System.DateTime value) {
        return new Timestamp3(value, GetValueNode());
    }

    public Timestamp3 CreateDate(System.DateTime value, ScriptValue prototype) {
        return new Timestamp3(value, prototype);
    }

    /// <summary>
    /// Chooses by argument count: one argument is a number or text to parse, two or more are
    /// calendar components, and none gives the current time.
    /// </summary>
    public Timestamp3 CreateFromArguments(Operand[] args) {
        Timestamp3 result = null;
        System.DateTime date;

        int year;
        object fixedNow;
        if (args.Length == 1) {
            // For either of these two labels, a NaN value short-circuits to a NaN date before any
            // parsing.
            if (args[0].GetLabel() == StringDecoder2.GetString(1580387614) || args[0].GetLabel() == StringDecoder2.GetString(1580727742)) {
                if (double.IsNaN(args[0].AsDouble())) {
                    return CreateDate(double.NaN);
                }
            }

            // Only the first label is used directly as a number; any other argument, including a
            // non-NaN one with the second label, is turned into text and parsed.
            if (args[0].GetLabel() == StringDecoder2.GetString(1580387614)) {
                result = CreateDate(args[0].AsDouble());
            } else {
                double parsed;
                // Invariant culture is tried before the current culture, so text in the invariant
                // layout parses the same on every machine; if both fail, the date falls back to 0
                // rather than NaN.
                if (TryParseDate(args[0].ToString(), System.Globalization.CultureInfo.InvariantCulture, out parsed)) {
                    result = CreateDate(parsed);
                } else if (TryParseDate(args[0].ToString(), System.Globalization.CultureInfo.CurrentCulture, out parsed)) {
                    result = CreateDate(parsed);
                } else {
                    result = CreateDate(0d);
                }
            }
        } else if (args.Length > 1) {
            // The base is tick 0, midnight on 1 January of year 1, and each supplied component is
            // added to it as an offset.
            date = new System.DateTime(0L, System.DateTimeKind.Local);
            if (args.Length != 0) {
                // One is subtracted because the base is already year 1; a given year below 100 adds
                // 1900, e.g. 99 gives year 1999, and 2024 gives 2023 years added.
                year = (int)args[0].AsDouble() - 1;
                if ((int)args[0].AsDouble() < 100) {
                    year += 1900;
                }

                date = date.AddYears(year);
            }

            if (args.Length > 1) {
                // Months are zero-based, so 0 keeps January. Worked example with 2024, 1, 15: the
                // years give 2024-01-01, one month gives 2024-02-01, and 14 days give 2024-02-15.
                date = date.AddMonths((int)args[1].AsDouble());
            }

            if (args.Length > 2) {
                date = date.AddDays((int)args[2].AsDouble() - 1);
            }

            if (args.Length > 3) {
                // Each component is truncated to int and added as an offset, so out-of-range
                // values carry over; for example, 25 hours moves to 01:00 the next day. A result
                // outside DateTime's range throws ArgumentOutOfRangeException.
                date = date.AddHours((int)args[3].AsDouble());
            }

            if (args.Length > 4) {
                date = date.AddMinutes((int)args[4].AsDouble());
            }

            if (args.Length > 5) {
                date = date.AddSeconds((int)args[5].AsDouble());
            }

            if (args.Length > 6) {
                date = date.AddMilliseconds((int)args[6].AsDouble());
            }

            result = CreateDate(date);
        } else {
            if (checkThreadOverride) {
                // A DateTime stored in this named thread data slot pins the current time for the
                // thread, and it is returned without clearing checkThreadOverride.
                fixedNow = System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(StringDecoder2.GetString(1580891582)));
                if (fixedNow != null && fixedNow is System.DateTime) {
                    return CreateDate((System.DateTime)fixedNow);
                }
            }
            checkThreadOverride = false;
            // The clock is read as UTC here, while the component path above builds a Local-kind
            // DateTime.
            result = CreateDate(System.DateTime.UtcNow);
        }

        return result;
    }

    /// <summary>
    /// When there is no scope, or the scope is the call's own context object, the result is the
    /// formatted string rather than the date object.
    /// </summary>
    public override Operand Bind(CallInfo call, VariableScope scope, Operand[] args) {
        Timestamp3 date = CreateFromArguments(args);
        if (scope == null || ReferenceEquals(scope as IRenderContext3, call.__n3d10cfcd31aeb7b96c559e3f())) {
            return call.__nd2a6476ea86c7374ef07e1ce(FormatResult(date, Operand.crob));
        }

        return date;
    }

    /// <summary>
    /// Tries three ways in turn: general parsing, then the exact format that FormatResult writes,
    /// then the secondary and tertiary formats, whose tick counts are summed onto a zero base.
    /// </summary>
    private bool TryParseDate(string text, System.IFormatProvider provider, out double value) {
        // After a failed TryParse or TryParseExact, the out value is DateTime.MinValue, tick 0, so
        // the later additions start from zero whatever this initial value is.
        System.DateTime date = new System.DateTime(0L, System.DateTimeKind.Utc);
        value = 0d;
        if (System.DateTime.TryParse(text, provider, System.Globalization.DateTimeStyles.None, out date)) {
            value = CreateDate(date).AsDouble();
            return true;
        }

        if (System.DateTime.TryParseExact(text, Timestamp3.ddla, provider, System.Globalization.DateTimeStyles.None, out date)) {
            value = CreateDate(date).AsDouble();
            return true;
        }

        System.DateTime part;
        if (System.DateTime.TryParseExact(text, Timestamp3.SecondaryFormat, provider, System.Globalization.DateTimeStyles.None, out part)) {
            date = date.AddTicks(part.Ticks);
        }

        if (System.DateTime.TryParseExact(text, Timestamp3.TertiaryFormat, provider, System.Globalization.DateTimeStyles.None, out part)) {
            date = date.AddTicks(part.Ticks);
        }

        // A sum of exactly zero ticks counts as failure, so text that parses only to midnight on 1
        // January of year 1 is rejected.
        if (date.Ticks > 0L) {
            value = CreateDate(date).AsDouble();
            return true;
        }

        return false;
    }

    internal static System.DateTime SerialToDateTime(double value) {
        // Scales the value by TicksPerMillisecond, adds EpochTicks and truncates to long, so 0
        // gives exactly EpochTicks; a tick count outside DateTime's range makes the constructor
        // throw.
        return new System.DateTime((long)(value * Timestamp3.TicksPerMillisecond + Timestamp3.EpochTicks), System.DateTimeKind.Utc);
    }

    public Operand FormatResult(VariableScope value, Operand[] args) {
        // NaN gives the text of double.NaN. Any other value becomes a UTC DateTime, is moved to
        // local time and is written with invariant culture in the same exact format that
        // TryParseDate tries second.
        if (double.IsNaN(value.AsDouble())) {
            StringLibrary nanStrings = GetSource().GetDomImplementation();
            double nan = double.NaN;
            return nanStrings.WrapString(nan.ToString());
        }

        StringLibrary strings = GetSource().GetDomImplementation();
        System.DateTime date = SerialToDateTime(value.AsDouble());
        date = date.ToLocalTime();
        return strings.WrapString(date.ToString(Timestamp3.ddla, System.Globalization.CultureInfo.InvariantCulture));
    }
}
