/// <summary>
/// Carries the state of one glyph: either its own text and byte data or, when HasSource is set, a
/// SceneLayer provider in their place, plus grid position, offsets, scale, weight and margins.
/// Fields are reached by integer ids through a dispatch layer: GetDoubleWithFlag and the object
/// setter write them, GetFlags and GetNumberWithFlags read them, and Invoke runs the methods whose
/// ids GetFlags exposes as TargetMethodBinding objects. Each dispatch method falls back to the base
/// class for ids it does not handle, so an id must name the same member in all of them.
/// </summary>
internal sealed class Glyph2 : IntervalNode {
    public bool IsActive;

    public bool IsVisible4;

    public bool HasSource;

    /// <summary>
    /// Initialize sets this only for a glyph with a source and clears it otherwise.
    /// </summary>
    public SceneLayer Provider;

    public bool IsHovered;

    public bool IsPressed;

    public ChainNode Style;

    public double OffsetX;

    public double OffsetY;

    public bool HasOrigin;

    /// <summary>
    /// Row and Column start at -1 from Initialize and keep that value until set through the
    /// dispatch setters.
    /// </summary>
    public int Row;

    public int Column;

    public WordBox Brush;

    public PageLayout5 Outline;

    public double Weight;

    public string Text;

    public ByteBuffer Data;

    public double ScaleX;

    public double ScaleY;

    public double MarginLeft;

    public double MarginTop;

    public double MarginRight;

    public double MarginBottom;

    /// <summary>
    /// The base receives a default Handle3; the real setup happens in Initialize, which also runs
    /// the base node setup first.
    /// </summary>
    public Glyph2(ByteBuffer data, string text, bool hasSource, SceneLayer provider) : base(default(Handle3)) {
        Initialize(this, data, text, hasSource, provider);
    }

    /// <summary>
    /// Text and Data are kept only without a source and Provider only with one, so the unused side
    /// is null after this runs. Scales start at 1, margins at 0, and HasOrigin at false so that the
    /// first UpdateBounds call seeds the offsets.
    /// </summary>
    protected static void Initialize(Glyph2 glyph, ByteBuffer data, string text, bool hasSource, SceneLayer provider) {
        IntervalNode.InitializeNode(glyph);
        if (!hasSource) {
            glyph.Text = text;
            glyph.Data = data;
            glyph.Provider = null;
        } else {
            glyph.Text = null;
            glyph.Data = null;
            glyph.Provider = provider;
        }
        glyph.IsActive = false;
        glyph.IsVisible4 = true;
        glyph.IsHovered = false;
        glyph.IsPressed = false;
        glyph.Row = -1;
        glyph.Column = -1;
        glyph.HasOrigin = false;
        glyph.ScaleX = 1;
        glyph.ScaleY = 1;
        glyph.Weight = -1;
        glyph.HasSource = hasSource;
        glyph.MarginLeft = 0;
        glyph.MarginTop = 0;
        glyph.MarginRight = 0;
        glyph.MarginBottom = 0;
    }

    /// <summary>
    /// Returns a ColorMatchOption only when dmov, dmow, dmox and dmoy are all non-null and share
    /// one fdbg value; if any is null or any fdbg differs, for example three matching and one not,
    /// the result is null.
    /// </summary>
    public ColorMatchOption GetIdentity() {
        if (dmov != null && dmow != null && dmox != null && dmoy != null && dmov.fdbg == dmow.fdbg && dmov.fdbg == dmox.fdbg && dmov.fdbg == dmoy.fdbg) {
            return new ColorMatchOption(dmov.fdbg, default(OptionalValue<int>));
        }
        return null;
    }

    /// <summary>
    /// GetLength, ReadByte and Matches read Data directly, so they need a glyph built without a
    /// source or one given Data through the setter.
    /// </summary>
    public int GetLength() {
        return Data.gumn;
    }

    public int ReadByte(int index) {
        return Data.gumo[index];
    }

    /// <summary>
    /// Data is compared only after PixelMath.AreApproximatelyEqual accepts the two Primary values
    /// with an option holding 1; the glyphs match when Data.Compare also returns 0.
    /// </summary>
    public bool Matches(Glyph2 other) {
        if (PixelMath.AreApproximatelyEqual(Primary, other.Primary, new OptionalValue<double>(1d, true))) {
            return Data.Compare(other.Data) == 0;
        }
        return false;
    }

    public bool IsHoveredOrPressed() {
        if (IsHovered) {
            return true;
        }

        return IsPressed;
    }

    /// <summary>
    /// Keeps OffsetX and OffsetY as running maxima of x - Primary and dmot - y. With Primary 10 and
    /// dmot 50, calling (15, 40) gives 5 and 10, then (12, 30) gives max(5, 2) = 5 and max(10, 20)
    /// = 20. Clearing HasOrigin restarts the maxima from the next call.
    /// </summary>
    public void UpdateBounds(double x, double y) {
        if (!HasOrigin) {
            OffsetX = x - Primary;
            OffsetY = dmot - y;
            HasOrigin = true;
        } else {
            OffsetX = System.Math.Max(OffsetX, x - Primary);
            OffsetY = System.Math.Max(OffsetY, dmot - y);
        }
    }

    /// <summary>
    /// True when any of the four margins is non-zero; a NaN margin also counts, since NaN == 0 is
    /// false.
    /// </summary>
    public bool HasMargins() {
        if (MarginRight == 0 && MarginBottom == 0 && MarginLeft == 0) {
            return !(MarginTop == 0);
        } else {
            return true;
        }
    }

    /// <summary>
    /// Joins Row, Column, OffsetX, OffsetY, Secondary, Primary, Width() and Height() in that order,
    /// each turned into text by StringOps.ahhb and separated by decoded strings; ToString returns
    /// this same text.
    /// </summary>
    public string BuildDescription() {
        return StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhb(Row), StringDecoder2.GetString(1579448860)), StringOps.ahhb(Column)), StringDecoder2.GetString(1579448873)), StringOps.ahhb(OffsetX)), StringDecoder2.GetString(1579448891)), StringOps.ahhb(OffsetY)), StringDecoder2.GetString(1579449030)), StringOps.ahhb(Secondary)), StringDecoder2.GetString(1579449045)), StringOps.ahhb(Primary)), StringDecoder2.GetString(1579449065)), StringOps.ahhb(Width())), StringDecoder2.GetString(1579449087)), StringOps.ahhb(Height()));
    }

    /// <summary>
    /// Numeric setter for the eleven double-valued fields; other ids, including those of object,
    /// string and bool fields, go to the base class.
    /// </summary>
    public override double GetDoubleWithFlag(string name, int id, double value, bool flag) {
        switch (id) {
        case 1531899067:
            MarginBottom = value;
            return value;
        case 714055365:
            MarginRight = value;
            return value;
        case 2046668812:
            MarginTop = value;
            return value;
        case 231340503:
            MarginLeft = value;
            return value;
        case 1891262127:
            ScaleY = value;
            return value;
        case 1891262126:
            ScaleX = value;
            return value;
        case 152858073:
            Weight = value;
            return value;
        case 1912847297:
            // Column and Row are truncated by the cast, but the original value is returned, so
            // setting 2.7 stores 2 and returns 2.7.
            Column = (int)value;
            return value;
        case 557083221:
            Row = (int)value;
            return value;
        case 1425487319:
            OffsetY = value;
            return value;
        case 2114020545:
            OffsetX = value;
            return value;
        default:
            return base.GetDoubleWithFlag(name, id, value, flag);
        }
    }

    /// <summary>
    /// Object setter covering every field. Numbers, text and bools are converted through StringOps
    /// helpers, while Data, Outline, Brush, Style and Provider are cast directly, so a value of
    /// another type throws InvalidCastException. The incoming value is returned, not the converted
    /// one.
    /// </summary>
    public override object __nded4f19be9a3bc56d01cb514(string name, int id, object value, bool flag) {
        switch (id) {
        case 1531899067:
            MarginBottom = StringOps.ahgo(value);
            return value;
        case 714055365:
            MarginRight = StringOps.ahgo(value);
            return value;
        case 2046668812:
            MarginTop = StringOps.ahgo(value);
            return value;
        case 231340503:
            MarginLeft = StringOps.ahgo(value);
            return value;
        case 1891262127:
            ScaleY = StringOps.ahgo(value);
            return value;
        case 1891262126:
            ScaleX = StringOps.ahgo(value);
            return value;
        case 1033373803:
            Data = (ByteBuffer)value;
            return value;
        case 126659070:
            Text = StringOps.ahhb(value);
            return value;
        case 152858073:
            Weight = StringOps.ahgo(value);
            return value;
        case 1611984057:
            Outline = (PageLayout5)value;
            return value;
        case 571636042:
            Brush = (WordBox)value;
            return value;
        case 1912847297:
            Column = StringOps.ahgp(value);
            return value;
        case 557083221:
            Row = StringOps.ahgp(value);
            return value;
        case 1646050925:
            HasOrigin = StringOps.ahhg(value);
            return value;
        case 1425487319:
            OffsetY = StringOps.ahgo(value);
            return value;
        case 2114020545:
            OffsetX = StringOps.ahgo(value);
            return value;
        case 314463682:
            Style = (ChainNode)value;
            return value;
        case 180610306:
            IsPressed = StringOps.ahhg(value);
            return value;
        case 855586971:
            IsHovered = StringOps.ahhg(value);
            return value;
        case 1944781015:
            Provider = (SceneLayer)value;
            return value;
        // Setting HasSource here only flips the flag; unlike Initialize, it leaves Text, Data and
        // Provider as they are.
        case 1232668781:
            HasSource = StringOps.ahhg(value);
            return value;
        case 669066163:
            IsVisible4 = StringOps.ahhg(value);
            return value;
        case 1078921368:
            IsActive = StringOps.ahhg(value);
            return value;
        default:
            return base.__nded4f19be9a3bc56d01cb514(name, id, value, flag);
        }
    }

    /// <summary>
    /// Getter by id. Field ids return the field value boxed; 544801526 and 1195985515 compute
    /// IsHoveredOrPressed and GetIdentity on each read; the eight method ids return a
    /// TargetMethodBinding holding this glyph, a decoded name and the same id, which Invoke later
    /// dispatches on.
    /// </summary>
    public override object GetFlags(string name, int id, bool first, bool second, bool third) {
        switch (id) {
        case 126659070:
            return Text;
        case 137036290:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579435351), 137036290);
        case 152858073:
            return Weight;
        case 180610306:
            return IsPressed;
        case 231340503:
            return MarginLeft;
        case 285942282:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579448972), 285942282);
        case 314463682:
            return Style;
        case 329633470:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579449011), 329633470);
        case 517361783:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579435329), 517361783);
        case 544801526:
            return IsHoveredOrPressed();
        case 557083221:
            return Row;
        case 571636042:
            return Brush;
        case 669066163:
            return IsVisible4;
        case 714055365:
            return MarginRight;
        case 740702078:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579448962), 740702078);
        case 855586971:
            return IsHovered;
        case 946786476:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1580888417), 946786476);
        case 1033373803:
            return Data;
        case 1055090687:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579449006), 1055090687);
        case 1078921368:
            return IsActive;
        case 1195985515:
            return GetIdentity();
        case 1232668781:
            return HasSource;
        case 1425487319:
            return OffsetY;
        case 1531899067:
            return MarginBottom;
        case 1611984057:
            return Outline;
        case 1646050925:
            return HasOrigin;
        case 1773422704:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579425088), 1773422704);
        case 1891262126:
            return ScaleX;
        case 1891262127:
            return ScaleY;
        case 1912847297:
            return Column;
        case 1944781015:
            return Provider;
        case 2046668812:
            return MarginTop;
        case 2114020545:
            return OffsetX;
        default:
            return base.GetFlags(name, id, first, second, third);
        }
    }

    /// <summary>
    /// Reads the same eleven numeric fields that GetDoubleWithFlag writes, with Row and Column
    /// widened to double. The ids are split by range before the equality tests, so a new id must go
    /// into the branch whose bounds contain it, or it will fall through to the base class.
    /// </summary>
    public override double GetNumberWithFlags(string name, int id, bool first, bool second) {
        if (id <= 1425487319) {
            if (id <= 231340503) {
                if (id == 152858073) {
                    return Weight;
                }

                if (id == 231340503) {
                    return MarginLeft;
                }
            } else {
                if (id == 557083221) {
                    return Row;
                }

                if (id == 714055365) {
                    return MarginRight;
                }

                if (id == 1425487319) {
                    return OffsetY;
                }
            }
        } else {
            if (id <= 2046668812) {
                if (id == 1531899067) {
                    return MarginBottom;
                }

                if (id == 1891262126) {
                    return ScaleX;
                }

                if (id == 1891262127) {
                    return ScaleY;
                }

                if (id == 1912847297) {
                    return Column;
                }

                if (id == 2046668812) {
                    return MarginTop;
                }
            } else {
                if (id == 2114020545) {
                    return OffsetX;
                }
            }
        }

        return base.GetNumberWithFlags(name, id, first, second);
    }

    /// <summary>
    /// Runs the methods bound in GetFlags, with each of the eight ids matching one binding there.
    /// Arguments are taken from args by position, so ReadByte needs one, UpdateBounds two and
    /// Matches one Glyph2; UpdateBounds returns null. The same range-split rule as in
    /// GetNumberWithFlags applies when adding ids.
    /// </summary>
    public override object Invoke(string name, int id, object[] args) {
        if (id <= 329633470) {
            if (id <= 137036290) {
                if (id == 137036290) {
                    return GetIdentity();
                }
            } else {
                if (id == 285942282) {
                    return HasMargins();
                }

                if (id == 329633470) {
                    return ReadByte(StringOps.ahgp(args[0]));
                }
            }
        } else {
            if (id <= 517361783) {
                if (id == 517361783) {
                    return GetLength();
                }
            } else {
                if (id == 740702078) {
                    UpdateBounds(StringOps.ahgo(args[0]), StringOps.ahgo(args[1]));
                    return null;
                }

                if (id == 946786476) {
                    return BuildDescription();
                }

                if (id == 1055090687) {
                    return IsHoveredOrPressed();
                }

                if (id == 1773422704) {
                    return Matches((Glyph2)args[0]);
                }
            }
        }

        return base.Invoke(name, id, args);
    }

    /// <summary>
    /// Appends 25 decoded names to the list and then hands it to the base implementation.
    /// </summary>
    public override void SetHandler(DynamicArray<string> names) {
        names.Add(StringDecoder2.GetString(1580950319));
        names.Add(StringDecoder2.GetString(1580887223));
        names.Add(StringDecoder2.GetString(1580887201));
        names.Add(StringDecoder2.GetString(1580887185));
        names.Add(StringDecoder2.GetString(1580887168));
        names.Add(StringDecoder2.GetString(1579435389));
        names.Add(StringDecoder2.GetString(1579435376));
        names.Add(StringDecoder2.GetString(1579435271));
        names.Add(StringDecoder2.GetString(1579435291));
        names.Add(StringDecoder2.GetString(1579449841));
        names.Add(StringDecoder2.GetString(1579448119));
        names.Add(StringDecoder2.GetString(1580231945));
        names.Add(StringDecoder2.GetString(1579435307));
        names.Add(StringDecoder2.GetString(1579435315));
        names.Add(StringDecoder2.GetString(1579435481));
        names.Add(StringDecoder2.GetString(1579435496));
        names.Add(StringDecoder2.GetString(1579435509));
        names.Add(StringDecoder2.GetString(1579435397));
        names.Add(StringDecoder2.GetString(1579435414));
        names.Add(StringDecoder2.GetString(1579435455));
        names.Add(StringDecoder2.GetString(1579435082));
        names.Add(StringDecoder2.GetString(1579435094));
        names.Add(StringDecoder2.GetString(1579435133));
        names.Add(StringDecoder2.GetString(1579435122));
        names.Add(StringDecoder2.GetString(1579435028));
        base.SetHandler(names);
    }

    public override string ToString() {
        return BuildDescription();
    }
}
