/// <summary>
/// Script-visible state object with public fields for a scale, two bounds, a label, two flags and
/// an extra value. The MemberAccessor overrides route reads, writes and method calls by integer id
/// through switch statements. Ids they do not handle fall through to the base class. The
/// constructor applies fixed defaults. ReadFrom fills the label, both flags and the scale from a
/// source object, then keeps that object in extra.
/// </summary>
internal sealed class SaveState : MemberAccessor
{
    public double scale;
    public string label;
    public bool primaryFlag;
    public bool secondaryFlag;
    public double lowerBound;
    public double upperBound;
    public object extra;

    public SaveState()
    {
        // Fields start at scale 0.5, both bounds -1.0, flags false and extra null.
        SaveState.ResetDefaults(this);
    }

    /// <summary>
    /// Protected and static, so code that can reach it can restore the same defaults on an existing
    /// instance.
    /// </summary>
    protected static void ResetDefaults(SaveState state)
    {
        state.scale = 0.5;
        state.lowerBound = -1.0;
        state.upperBound = -1.0;
        state.primaryFlag = false;
        state.secondaryFlag = false;
        state.extra = null;
        state.label = StringTable5.Lookup(-843728387);
    }

    /// <summary>
    /// Compares only lowerBound, scale and label. upperBound, the flags and extra are ignored. A
    /// null argument throws NullReferenceException.
    /// </summary>
    public bool MatchesState(SaveState other)
    {
        if (this.lowerBound == other.lowerBound && this.scale == other.scale)
        {
            return other.label == this.label;
        }
        return false;
    }

    /// <summary>
    /// True when the label equals either of two table strings. The first of them is the one
    /// ResetDefaults assigns, so a fresh instance returns true.
    /// </summary>
    public bool HasDefaultLabel()
    {
        if (this.label != StringTable5.Lookup(-843728387))
        {
            return this.label == StringTable5.Lookup(-843728498);
        }
        return true;
    }

    /// <summary>
    /// Passes the label, the value 2 and a default Tolerance&lt;int&gt; to TextHelper.Substring and
    /// returns its result.
    /// </summary>
    public string FormatLabel()
    {
        return TextHelper.Substring(this.label, 2, default(Tolerance<int>));
    }

    /// <summary>
    /// Each value is looked up by a table name plus an id. The scale uses 858822994, the same id
    /// the accessor switches use for scale. The bounds are not read here.
    /// </summary>
    public void ReadFrom(object source)
    {
        this.label = ValueConverter2.cpzx(ValueConverter2.cpzc(source, StringTable5.Lookup(-844749415), 1247572323, true));
        this.primaryFlag = ValueConverter2.cqac(ValueConverter2.cpzc(source, StringTable5.Lookup(-843730293), 188008091, true));
        this.scale = ValueConverter2.cpzd(source, StringTable5.Lookup(-844355515), 858822994, true);
        this.secondaryFlag = ValueConverter2.cqac(ValueConverter2.cpzc(source, StringTable5.Lookup(-843730276), 1585596047, true));
        // Assigned last, so extra points at the source object itself after the call.
        this.extra = source;
    }

    /// <summary>
    /// Numeric setter path. It handles only the two bounds, scale and extra, and stores extra as a
    /// boxed double.
    /// </summary>
    public override double SetNumberField(string name, int id, double value, bool flag)
    {
        switch (id)
        {
            case 88:
                this.lowerBound = value;
                return value;
            case 89:
                this.upperBound = value;
                return value;
            case 858822994:
                this.scale = value;
                return value;
            case 848053268:
                this.extra = value;
                return value;
        }
        return base.SetNumberField(name, id, value, flag);
    }

    /// <summary>
    /// Object setter path. It converts the value per field and returns the original value unchanged
    /// to the caller.
    /// </summary>
    public override object __nccbf0bf152ed9c36c4ffae95(string name, int id, object value, bool flag)
    {
        switch (id)
        {
            case 88:
                this.lowerBound = (double)ValueConverter2.cpzk(value);
                return value;
            case 89:
                this.upperBound = (double)ValueConverter2.cpzk(value);
                return value;
            case 320256687:
                this.secondaryFlag = ValueConverter2.cqac(value);
                return value;
            case 848053268:
                this.extra = value;
                return value;
            case 858822994:
                this.scale = (double)ValueConverter2.cpzk(value);
                return value;
            case 1569317187:
                this.label = ValueConverter2.cpzx(value);
                return value;
            case 1692828347:
                this.primaryFlag = ValueConverter2.cqac(value);
                return value;
        }
        return base.__nccbf0bf152ed9c36c4ffae95(name, id, value, flag);
    }

    /// <summary>
    /// The ids 252212074, 616759660, 803375136 and 1119197257 match the ones InvokeMethod handles.
    /// For them this returns a PropertyAccessor built from this object, a table name and that id,
    /// not a field value.
    /// </summary>
    public override object GetField(string name, int id, bool option1, bool option2, bool option3)
    {
        switch (id)
        {
            case 88:
                return this.lowerBound;
            case 89:
                return this.upperBound;
            case 252212074:
                return new PropertyAccessor(this, StringTable5.Lookup(-843742685), 252212074);
            case 320256687:
                return this.secondaryFlag;
            case 516464981:
                // Id 516464981 evaluates HasDefaultLabel immediately instead of returning an
                // accessor.
                return this.HasDefaultLabel();
            case 616759660:
                return new PropertyAccessor(this, StringTable5.Lookup(-843728315), 616759660);
            case 803375136:
                return new PropertyAccessor(this, StringTable5.Lookup(-843728457), 803375136);
            case 848053268:
                return this.extra;
            case 858822994:
                return this.scale;
            case 1119197257:
                return new PropertyAccessor(this, StringTable5.Lookup(-843728481), 1119197257);
            case 1569317187:
                return this.label;
            case 1692828347:
                return this.primaryFlag;
        }
        return base.GetField(name, id, option1, option2, option3);
    }

    public override double GetNumberField(string name, int id, bool option1, bool option2)
    {
        switch (id)
        {
            case 88:
                return this.lowerBound;
            case 89:
                return this.upperBound;
            case 858822994:
                return this.scale;
            case 848053268:
                // extra may hold a source object from ReadFrom rather than a number; it is passed
                // through ValueConverter2.cpzk before the cast.
                return (double)ValueConverter2.cpzk(this.extra);
        }
        return base.GetNumberField(name, id, option1, option2);
    }

    /// <summary>
    /// args[0] must be present for MatchesState and ReadFrom. MatchesState also requires a
    /// SaveState there, otherwise the cast throws InvalidCastException.
    /// </summary>
    public override object InvokeMethod(string name, int id, object[] args)
    {
        switch (id)
        {
            case 252212074:
                return this.MatchesState((SaveState)args[0]);
            case 616759660:
                return this.HasDefaultLabel();
            case 803375136:
                return this.FormatLabel();
            case 1119197257:
                this.ReadFrom(args[0]);
                // ReadFrom has no result, so callers receive null.
                return null;
        }
        return base.InvokeMethod(name, id, args);
    }

    /// <summary>
    /// Adds eight names from the string table before the base class appends its own, so these come
    /// first in the list.
    /// </summary>
    public override void ListProperties(ElementList3<string> names)
    {
        names.Add(StringTable5.Lookup(-844767433));
        names.Add(StringTable5.Lookup(-844883955));
        names.Add(StringTable5.Lookup(-844883963));
        names.Add(StringTable5.Lookup(-843728301));
        names.Add(StringTable5.Lookup(-843728282));
        names.Add(StringTable5.Lookup(-843728265));
        names.Add(StringTable5.Lookup(-844739952));
        names.Add(StringTable5.Lookup(-844355515));
        base.ListProperties(names);
    }
}
