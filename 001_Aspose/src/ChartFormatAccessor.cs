/*
 * Keeps up to thirty FormatSource objects for one chart. Each is created only when first asked for
 * through its getter, and is bound to the chart given to the constructor. Once created, a slot
 * keeps its instance, so later calls return the same object and changes made through it stay in
 * this accessor. CopyFrom merges another accessor into this one slot by slot. A slot filled in the
 * source is created here if needed and told to copy the source's object with the given options. A
 * slot that is empty in the source leaves this one untouched rather than cleared.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Aspose.Cells;
using Aspose.Cells.Charts;

/// <summary>
/// Slots are independent of each other: nothing here links one slot to another, and each getter
/// touches only its own field.
/// </summary>
internal sealed class ChartFormatAccessor
    {
    [FieldFlag]
    private Chart chart;
    /// <summary>
    /// Each partNN field stays null until its GetPartNN getter or CopyFrom needs it, so null means
    /// nothing was set for that slot.
    /// </summary>
    private FormatSource part01;
    private FormatSource part02;
    private FormatSource part03;
    private FormatSource part04;
    private FormatSource part05;
    private FormatSource part06;
    private FormatSource part07;
    private FormatSource part08;
    private FormatSource part09;
    private FormatSource part10;
    private FormatSource part11;
    private FormatSource part12;
    private FormatSource part13;
    private FormatSource part14;
    private FormatSource part15;
    private FormatSource part16;
    private FormatSource part17;
    private FormatSource part18;
    private FormatSource part19;
    private FormatSource part20;
    private FormatSource part21;
    private FormatSource part22;
    private FormatSource part23;
    private FormatSource part24;
    private FormatSource part25;
    private FormatSource part26;
    private FormatSource part27;
    private FormatSource part28;
    private FormatSource part29;
    private FormatSource part30;
    /// <summary>
    /// Creates no slots; a new accessor starts with all thirty empty.
    /// </summary>
    public ChartFormatAccessor(Chart chart)
        {
        this.chart = chart;
        }
    /// <summary>
    /// Reads the source's fields directly rather than its getters, so copying never creates empty
    /// slots on the source side. The source must not be null, because its fields are read at once.
    /// </summary>
    internal void CopyFrom(ChartFormatAccessor source, CopyOptions options)
        {
        // Skipping a null source slot keeps this slot as it is. For example, if the source has
        // only part01 and part05 set, only those two target slots are created or updated.
        if (source.part01 != null)
            {
            // The target slot is obtained through its getter, so a slot that is new here is bound
            // to this accessor's chart, not the source's chart, before the copy runs.
            GetPart01().CopyFrom(source.part01, options);
            }
        if (source.part02 != null)
            {
            GetPart02().CopyFrom(source.part02, options);
            }
        if (source.part03 != null)
            {
            GetPart03().CopyFrom(source.part03, options);
            }
        if (source.part04 != null)
            {
            GetPart04().CopyFrom(source.part04, options);
            }
        if (source.part05 != null)
            {
            GetPart05().CopyFrom(source.part05, options);
            }
        if (source.part06 != null)
            {
            GetPart06().CopyFrom(source.part06, options);
            }
        if (source.part07 != null)
            {
            GetPart07().CopyFrom(source.part07, options);
            }
        if (source.part08 != null)
            {
            GetPart08().CopyFrom(source.part08, options);
            }
        if (source.part09 != null)
            {
            GetPart09().CopyFrom(source.part09, options);
            }
        // The same check-then-copy step repeats for every remaining slot; no step reads the result
        // of another, so their order does not change the outcome.
        if (source.part10 != null)
            {
            GetPart10().CopyFrom(source.part10, options);
            }
        if (source.part11 != null)
            {
            GetPart11().CopyFrom(source.part11, options);
            }
        if (source.part12 != null)
            {
            GetPart12().CopyFrom(source.part12, options);
            }
        if (source.part13 != null)
            {
            GetPart13().CopyFrom(source.part13, options);
            }
        if (source.part14 != null)
            {
            GetPart14().CopyFrom(source.part14, options);
            }
        if (source.part15 != null)
            {
            GetPart15().CopyFrom(source.part15, options);
            }
        if (source.part16 != null)
            {
            GetPart16().CopyFrom(source.part16, options);
            }
        if (source.part17 != null)
            {
            GetPart17().CopyFrom(source.part17, options);
            }
        if (source.part18 != null)
            {
            GetPart18().CopyFrom(source.part18, options);
            }
        if (source.part19 != null)
            {
            GetPart19().CopyFrom(source.part19, options);
            }
        if (source.part20 != null)
            {
            GetPart20().CopyFrom(source.part20, options);
            }
        if (source.part21 != null)
            {
            GetPart21().CopyFrom(source.part21, options);
            }
        if (source.part22 != null)
            {
            GetPart22().CopyFrom(source.part22, options);
            }
        if (source.part23 != null)
            {
            GetPart23().CopyFrom(source.part23, options);
            }
        if (source.part24 != null)
            {
            GetPart24().CopyFrom(source.part24, options);
            }
        if (source.part25 != null)
            {
            GetPart25().CopyFrom(source.part25, options);
            }
        if (source.part26 != null)
            {
            GetPart26().CopyFrom(source.part26, options);
            }
        if (source.part27 != null)
            {
            GetPart27().CopyFrom(source.part27, options);
            }
        if (source.part28 != null)
            {
            GetPart28().CopyFrom(source.part28, options);
            }
        if (source.part29 != null)
            {
            GetPart29().CopyFrom(source.part29, options);
            }
        if (source.part30 != null)
            {
            // Last of the thirty slots; a slot added to the class needs its own step here, or it
            // is not copied.
            GetPart30().CopyFrom(source.part30, options);
            }
        }

    /// <summary>
    /// Lazy getter: the first call builds a FormatSource for the chart and stores it, and every
    /// later call returns that stored instance.
    /// </summary>
    public FormatSource GetPart06()
        {
        if (this.part06 == null)
            {
            this.part06 = new FormatSource(this.chart);
            }
        return this.part06;
        }
    /// <summary>
    /// Same lazy pattern for slot 03; getters are declared out of slot order, so find them by name,
    /// not by position.
    /// </summary>
    public FormatSource GetPart03()
        {
        if (this.part03 == null)
            {
            this.part03 = new FormatSource(this.chart);
            }
        return this.part03;
        }
    /// <summary>
    /// Slot 20 getter; CopyFrom also goes through it, so copying into an empty slot 20 first
    /// creates that slot here.
    /// </summary>
    public FormatSource GetPart20()
        {
        if (this.part20 == null)
            {
            this.part20 = new FormatSource(this.chart);
            }
        return this.part20;
        }
    /// <summary>
    /// Called by CopyFrom for slot 01 as well as by outside callers; both get the one stored
    /// instance.
    /// </summary>
    public FormatSource GetPart01()
        {
        if (this.part01 == null)
            {
            this.part01 = new FormatSource(this.chart);
            }
        return this.part01;
        }
    /// <summary>
    /// Returns the stored slot 02 object, creating it on the first call only.
    /// </summary>
    public FormatSource GetPart02()
        {
        if (this.part02 == null)
            {
            this.part02 = new FormatSource(this.chart);
            }
        return this.part02;
        }
    public FormatSource GetPart04()
        {
        if (this.part04 == null)
            {
            this.part04 = new FormatSource(this.chart);
            }
        return this.part04;
        }
    /// <summary>
    /// Asking for slot 05 is enough to create it, even if nothing is then set on it, so the slot
    /// stops being null for CopyFrom.
    /// </summary>
    public FormatSource GetPart05()
        {
        if (this.part05 == null)
            {
            this.part05 = new FormatSource(this.chart);
            }
        return this.part05;
        }
    public FormatSource GetPart07()
        {
        if (this.part07 == null)
            {
            this.part07 = new FormatSource(this.chart);
            }
        return this.part07;
        }
    /// <summary>
    /// Slot 08 follows the same create-once rule; the null check is the only guard before
    /// construction.
    /// </summary>
    public FormatSource GetPart08()
        {
        if (this.part08 == null)
            {
            this.part08 = new FormatSource(this.chart);
            }
        return this.part08;
        }
    public FormatSource GetPart09()
        {
        if (this.part09 == null)
            {
            this.part09 = new FormatSource(this.chart);
            }
        return this.part09;
        }
    /// <summary>
    /// Each call after the first returns the same slot 10 object, so callers may keep and reuse the
    /// reference.
    /// </summary>
    public FormatSource GetPart10()
        {
        if (this.part10 == null)
            {
            this.part10 = new FormatSource(this.chart);
            }
        return this.part10;
        }
    public FormatSource GetPart11()
        {
        if (this.part11 == null)
            {
            this.part11 = new FormatSource(this.chart);
            }
        return this.part11;
        }
    /// <summary>
    /// Slot 12 is built with this accessor's chart no matter which accessor's data is later copied
    /// into it.
    /// </summary>
    public FormatSource GetPart12()
        {
        if (this.part12 == null)
            {
            this.part12 = new FormatSource(this.chart);
            }
        return this.part12;
        }
    public FormatSource GetPart13()
        {
        if (this.part13 == null)
            {
            this.part13 = new FormatSource(this.chart);
            }
        return this.part13;
        }
    /// <summary>
    /// Lazily creates and returns slot 14.
    /// </summary>
    public FormatSource GetPart14()
        {
        if (this.part14 == null)
            {
            this.part14 = new FormatSource(this.chart);
            }
        return this.part14;
        }
    public FormatSource GetPart15()
        {
        if (this.part15 == null)
            {
            this.part15 = new FormatSource(this.chart);
            }
        return this.part15;
        }
    /// <summary>
    /// Slot 16: the object is created once and then kept for the life of the accessor.
    /// </summary>
    public FormatSource GetPart16()
        {
        if (this.part16 == null)
            {
            this.part16 = new FormatSource(this.chart);
            }
        return this.part16;
        }
    public FormatSource GetPart17()
        {
        if (this.part17 == null)
            {
            this.part17 = new FormatSource(this.chart);
            }
        return this.part17;
        }
    /// <summary>
    /// Slot 18 getter; CopyFrom on a filled source slot 18 goes through here.
    /// </summary>
    public FormatSource GetPart18()
        {
        if (this.part18 == null)
            {
            this.part18 = new FormatSource(this.chart);
            }
        return this.part18;
        }
    public FormatSource GetPart19()
        {
        if (this.part19 == null)
            {
            this.part19 = new FormatSource(this.chart);
            }
        return this.part19;
        }
    /// <summary>
    /// Slot 21 getter, declared after slot 19 because slot 20's getter appears earlier in the
    /// class.
    /// </summary>
    public FormatSource GetPart21()
        {
        if (this.part21 == null)
            {
            this.part21 = new FormatSource(this.chart);
            }
        return this.part21;
        }
    public FormatSource GetPart22()
        {
        if (this.part22 == null)
            {
            this.part22 = new FormatSource(this.chart);
            }
        return this.part22;
        }
    /// <summary>
    /// Returns slot 23, building it with the chart on the first call.
    /// </summary>
    public FormatSource GetPart23()
        {
        if (this.part23 == null)
            {
            this.part23 = new FormatSource(this.chart);
            }
        return this.part23;
        }
    public FormatSource GetPart24()
        {
        if (this.part24 == null)
            {
            this.part24 = new FormatSource(this.chart);
            }
        return this.part24;
        }
    /// <summary>
    /// Slot 25 follows the same lazy pattern as the others.
    /// </summary>
    public FormatSource GetPart25()
        {
        if (this.part25 == null)
            {
            this.part25 = new FormatSource(this.chart);
            }
        return this.part25;
        }
    public FormatSource GetPart26()
        {
        if (this.part26 == null)
            {
            this.part26 = new FormatSource(this.chart);
            }
        return this.part26;
        }
    /// <summary>
    /// Slot 27: a null field triggers creation, and a stored object is returned unchanged.
    /// </summary>
    public FormatSource GetPart27()
        {
        if (this.part27 == null)
            {
            this.part27 = new FormatSource(this.chart);
            }
        return this.part27;
        }
    public FormatSource GetPart28()
        {
        if (this.part28 == null)
            {
            this.part28 = new FormatSource(this.chart);
            }
        return this.part28;
        }
    /// <summary>
    /// Slot 29 getter, used by CopyFrom and by outside callers alike.
    /// </summary>
    public FormatSource GetPart29()
        {
        if (this.part29 == null)
            {
            this.part29 = new FormatSource(this.chart);
            }
        return this.part29;
        }
    /// <summary>
    /// Last slot getter; like the others, it creates slot 30 on the first request and returns the
    /// stored object afterwards.
    /// </summary>
    public FormatSource GetPart30()
        {
        if (this.part30 == null)
            {
            this.part30 = new FormatSource(this.chart);
            }
        return this.part30;
        }
    }
