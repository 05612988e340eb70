/*
 * Holds several independent internal types. A per-thread string settings store offers typed
 * getters and setters, an environment fallback and a scoped override through WithValue. A cipher
 * wrapper adapts a byte sink to an algorithm interface. A chart context builds its parts in a
 * fixed order, then lays them out and draws them. A payload type merges byte segments.
 * RecordWriter4 splits outgoing packets into framed fragments and reassembles incoming fragments
 * by id in batches. When a read times out or the peer repeats its last flight, it resends its
 * pending packets with a doubled wait window. ReadPacket starts a read phase, and Enqueue ends
 * one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;

/// <summary>
/// Static holder of lookup strings and of a settings dictionary that each thread keeps separately;
/// no method here touches another thread's values.
/// </summary>
internal static class CipherModes
{
    /// <summary>
    /// Each field is resolved once from StringTable by its numeric key when the class is first
    /// initialized, and never changes after that.
    /// </summary>
    public static readonly string LookupString01 = StringTable.Get(-301656551);
    public static readonly string LookupString02 = StringTable.Get(-301656458);
    public static readonly string LookupString03 = StringTable.Get(-301656498);
    public static readonly string LookupString04 = StringTable.Get(-301656167);
    public static readonly string LookupString05 = StringTable.Get(-301656086);
    public static readonly string LookupString06 = StringTable.Get(-301656115);
    public static readonly string LookupString07 = StringTable.Get(-301656288);
    public static readonly string LookupString08 = StringTable.Get(-301656208);
    public static readonly string LookupString09 = StringTable.Get(-301656234);
    public static readonly string LookupString10 = StringTable.Get(-301656917);
    public static readonly string LookupString11 = StringTable.Get(-301656947);
    public static readonly string LookupString12 = StringTable.Get(-301656864);
    public static readonly string LookupString13 = StringTable.Get(-301657031);
    public static readonly string LookupString14 = StringTable.Get(-301657058);
    public static readonly string LookupString15 = StringTable.Get(-301656969);
    public static readonly string LookupString16 = StringTable.Get(-301657022);
    public static readonly string LookupString17 = StringTable.Get(-301656673);
    public static readonly string LookupString18 = StringTable.Get(-301656605);
    public static readonly string LookupString19 = StringTable.Get(-301656781);
    public static readonly string LookupString20 = StringTable.Get(-301656812);
    public static readonly string LookupString21 = StringTable.Get(-301656731);
    public static readonly string LookupString22 = StringTable.Get(-301634889);
    public static readonly string LookupString23 = StringTable.Get(-301634935);
    public static readonly string LookupString24 = StringTable.Get(-301634834);
    public static readonly string LookupString25 = StringTable.Get(-301635012);
    public static readonly string LookupString26 = StringTable.Get(-301635063);
    public static readonly string LookupString27 = StringTable.Get(-301634984);
    public static readonly string LookupString28 = StringTable.Get(-301634643);

    /// <summary>
    /// Each thread sees its own dictionary, which is null until the first Set creates it through
    /// CreateScope. Beyond this single dictionary, the only fallback is
    /// StringHelpers.GetEnvironmentValue in Get.
    /// </summary>
    private static readonly ThreadLocal<Dictionary<string, string>> settingsScope = new ThreadLocal<Dictionary<string, string>>();

    //-------------------------------------------------------------------------
    /// <summary>
    /// Clears the whole sequence of settings scopes.
    /// </summary>
    static public void Reset()
    {
        // Dropping the dictionary, rather than clearing it, means the next Set on this thread
        // allocates a fresh one; other threads keep their values.
        settingsScope.Value = null;
    }
    //-------------------------------------------------------------------------
    /// <summary>
    /// Clears settings in current settings scope.
    /// </summary>
    static public void ClearAll()
    {
        // Unlike Reset, this keeps the same dictionary instance and only empties it; when the
        // thread has no dictionary yet, nothing happens.
        Dictionary<string, string> scope = settingsScope.Value;
        if (scope != null)
            scope.Clear();
    }
    //-------------------------------------------------------------------------
    /// <summary>
    /// Gets value of bool setting in current settings scope and of its parent.
    /// </summary>
    static public bool GetBool(string name, bool def)
    {
        bool value;
        // def is returned both when the name is not found and when the found text fails
        // bool.TryParse, so a stored "yes" yields def while "true" or "False" parse.
        if (TryGetBool(name, out value))
            return value;
        return def;
    }
    //-------------------------------------------------------------------------
    /// <summary>
    /// Gets value of int setting in current settings scope and of its parent.
    /// </summary>
    static public int GetInt(string name, int def)
    {
        int value;
        // For example, a stored "42" returns 42, while "4.2" or a value beyond int range fails
        // int.TryParse and returns def.
        if (TryGetInt(name, out value))
            return value;
        return def;
    }
    //-------------------------------------------------------------------------
    /// <summary>
    /// Gets value of long setting in current settings scope and of its parent.
    /// </summary>
    static public long GetLong(string name, long def)
    {
        long value;
        // Same fallback rule as GetInt, but a text such as "5000000000" parses here because it
        // fits in a long.
        if (TryGetLong(name, out value))
            return value;
        return def;
    }
    //-------------------------------------------------------------------------
    /// <summary>
    /// Gets value of string setting in current settings scope and of its parent.
    /// </summary>
    static public string Get(string name)
    {
        // A value set on the current thread wins. The environment lookup runs only when the thread
        // has no entry or no dictionary, so a Set on one thread never changes what another thread
        // reads.
        return GetLocal(name) ?? StringHelpers.GetEnvironmentValue(name);
    }
    //-------------------------------------------------------------------------
    /// <summary>
    /// Gets value of string setting in current settings scope and of its parent.
    /// </summary>
    static public string GetOrDefault(string name, string def)
    {
        // def replaces only a null result; an empty string that was stored or found is returned as
        // is.
        String value = Get(name);
        return value ?? def;
    }
    //-------------------------------------------------------------------------
    /// <summary>
    /// Gets value of string setting in current settings scope.
    /// </summary>
    static public string GetLocal(string name)
    {
        // The name is checked before the dictionary test, so a null name throws even on a thread
        // that has never stored anything.
        if (name == null)
            throw new ArgumentNullException(StringTable.Get(-301634569));

        Dictionary<string, String> scope = settingsScope.Value;
        if (scope != null)
        {
            string value;
            // On a miss, TryGetValue leaves value as null, so a missing name and a missing
            // dictionary both give null.
            scope.TryGetValue(name, out value);
            return value;
        }

        return null;
    }
    //-------------------------------------------------------------------------
    /// <summary>
    /// Unsets string setting in current settings scope.
    /// </summary>
    static public bool Remove(String name)
    {
        if (name == null)
            throw new ArgumentNullException(StringTable.Get(-301634580));

        // Returns false when the thread has no dictionary or no such entry, and true only when an
        // entry was actually removed.
        Dictionary<string, String> settings = settingsScope.Value;
        return settings != null && settings.Remove(name);
    }
    //-------------------------------------------------------------------------
    /// <summary>
    /// Sets value of bool setting in current settings scope.
    /// </summary>
    static public void SetBool(string name, bool value)
    {
        // bool.ToString gives "True" or "False", which bool.TryParse in TryGetBool reads back.
        Set(name, value.ToString());
    }
    //-------------------------------------------------------------------------
    /// <summary>
    /// Sets value of int setting in current settings scope.
    /// </summary>
    static public void SetInt(string name, int value)
    {
        // Both int.ToString and int.TryParse use the current culture, so the text round-trips
        // while the thread's culture stays the same.
        Set(name, value.ToString());
    }
    //-------------------------------------------------------------------------
    /// <summary>
    /// Sets value of long setting in current settings scope.
    /// </summary>
    static public void SetLong(string name, long value)
    {
        Set(name, value.ToString());
    }
    //-------------------------------------------------------------------------
    /// <summary>
    /// Sets value of string setting in current settings scope.
    /// </summary>
    static public void Set(string name, string value)
    {
        if (name == null)
            throw new ArgumentNullException(StringTable.Get(-301634599));

        // Null values are rejected, so a stored entry is never null; this lets a null from
        // GetLocal mean "not set", which WithValue relies on when it restores.
        if (value == null)
            throw new ArgumentNullException(StringTable.Get(-301634602));

        // The first write on a thread creates and installs its dictionary.
        Dictionary<string, String> scope = settingsScope.Value ?? CreateScope();

        // The indexer replaces any earlier value stored under the same name.
        scope[name] = value;
    }
    //-------------------------------------------------------------------------
    /// <summary>
    /// Gets value of bool setting in current settings scope and of its parent and reports if succeeded.
    /// </summary>
    static public bool TryGetBool(string name, out bool value)
    {
        // When Get returns null, bool.TryParse returns false and sets value to false.
        return bool.TryParse(Get(name), out value);
    }
    //-------------------------------------------------------------------------
    /// <summary>
    /// Gets value of integer setting in current settings scope and of its parent and reports if succeeded.
    /// </summary>
    static public bool TryGetInt(string name, out int value)
    {
        // A null from Get makes int.TryParse return false with value 0; the same holds for long in
        // TryGetLong.
        return int.TryParse(Get(name), out value);
    }
    //-------------------------------------------------------------------------
    /// <summary>
    /// Gets value of long setting in current settings scope and of its parent and reports if succeeded.
    /// </summary>
    static public bool TryGetLong(string name, out long value)
    {
        return long.TryParse(Get(name), out value);
    }
    //-------------------------------------------------------------------------
    /// <summary>
    /// Invokes a function within settings scope which settings are being sent as function's argument.
    /// Multiple invokes create a stack-like structure. One can clear all scopes by <see cref="Reset()"/> method.
    /// </summary>
    static public TResult WithValue<TArg, TResult>(string name, string value, TArg arg, Func<TArg, TResult> func)
    {
        if (name == null)
            throw new ArgumentNullException(StringTable.Get(-301634621));

        if (value == null)
            throw new ArgumentNullException(StringTable.Get(-301634760));

        if (func == null)
            throw new ArgumentNullException(StringTable.Get(-301634763));

        // Only the thread-local value is saved, not an environment value. The restore in finally
        // therefore puts back exactly the earlier local state: the old text is set again, or the
        // entry is removed when there was none. For example, when an outer call sets "a"="1" and
        // an inner call sets "a"="2", "a" is "1" again after the inner call and is gone after the
        // outer one. Other names set inside func are not undone.
        var oldScope = GetLocal(name);
        Set(name, value);
        try
        {
            return func(arg);
        }
        finally
        {
            // This runs even when func throws, so an exception still restores the earlier value
            // before it propagates.
            if (oldScope == null)
                Remove(name);
            else
                Set(name, oldScope);
        }
    }
    /// <summary>
    /// Installs a new dictionary as this thread's value and returns it, so Set can write into it at
    /// once.
    /// </summary>
    private static Dictionary<string, String> CreateScope()
    {
        Dictionary<string, String> settings = new Dictionary<string, String>();
        settingsScope.Value = settings;
        return settings;
    }
    //-------------------------------------------------------------------------
}
//--------------------------------------------------------------------------------------------------
//--------------------------------------------------------------------------------------------------
internal sealed class ScaledConverter : IndexMapper
{
    /// <summary>
    /// The given width becomes the divisor that DivideByScale uses; it can be changed later with
    /// SetScale.
    /// </summary>
    public ScaledConverter(double PageWidth)
    {
        this.scale = PageWidth;
    }

	double scale;

    [SpecialNameAttribute()]
    public double Scale()
    {
        return this.scale;
    }

    [SpecialNameAttribute()]
	public void SetScale(double value)
    {
        this.scale = value;
    }

	public int Unscaled(int val)
    {
        return val;
    }

	/// <summary>
	/// Divides in double and truncates toward zero when casting. For example, 1000 with scale 3
	/// gives 333.33 and then 333, and -7 with scale 2 gives -3.
	/// </summary>
	public int DivideByScale(int val)
    {
        return (int) ((double)val / this.scale);
    }

	public int Passthrough(int val)
    {
        return (int) (val);
    }

	public double ToSeconds(int val)
    {
        // For example, 600 gives 30.0; integer inputs that are not multiples of 20 keep their
        // fraction, such as 30 giving 1.5.
        return (double) (val) / 20.0;
    }

	public double ToDays(int val)
    {
        // For example, 2880 gives 2.0 and 720 gives 0.5.
        return val/1440.0;
    }

	public int Adjust(int val)
    {
        // Delegates to UnitConverter3.TwipsToPixels and casts its result to int.
        return (int)UnitConverter3.TwipsToPixels(val);
    }
}
//--------------------------------------------------------------------------------------------------
//--------------------------------------------------------------------------------------------------
internal sealed class PacketHeader2 : RecordBase
{
	/// <summary>
	/// Builds a record with code 58 and five data bytes. The first four come from
	/// BitConverter.GetBytes(value.Amount) in machine byte order. The fifth is 1 when
	/// value.IsPresent and otherwise stays 0 from array creation.
	/// </summary>
	public PacketHeader2(FlaggedValue value)
	{
        this.RecordCode = 58;

        this.RecordData = new byte[5];

        System.Array.Copy(System.BitConverter.GetBytes(value.Amount), 0, RecordData, 0, 4);
        if (value.IsPresent)
            this.RecordData[4] = 1;
	}
}

/// <summary>
/// Adapts a ByteSink to AlgorithmSpec: input bytes go straight to the sink, and Attach is required
/// before processing so the sink is initialized with key material and IV.
/// </summary>
internal sealed class SessionWriter : AlgorithmSpec
{
    private readonly ByteSink output;

    /// <summary>
    /// Size in bits, 128 when the one-argument constructor is used; Length reports it in bytes.
    /// </summary>
    private readonly int keySize;

    public SessionWriter(ByteSink output) : this((output), 128)
    {
    }

    public SessionWriter(ByteSink output, int keySize)
    {
        this.output = output;
        this.keySize = keySize;
    }

    /// <summary>
    /// Only CipherKeyParameters is accepted, and any other parameter type raises ArgumentException.
    /// The inner parameters are cast to ByteBuffer9, so a different inner type throws
    /// InvalidCastException. The sink is initialized with true, together with a CipherModeContext
    /// holding those parameters, keySize and the IV.
    /// </summary>
    public void Attach(CipherParameters param)
    {
        var withIV = param as CipherKeyParameters;
        if (withIV != null)
        {
            var b = withIV.GetIV();
            var sp = (ByteBuffer9)withIV.GetParameters();
            this.output.Init(true, new CipherModeContext(sp, this.keySize, b));
        }
        else
        {
            throw new ArgumentException(StringTable.Get(-301805792));
        }
    }

    [SpecialNameAttribute()]
	public string AlgorithmName()
    {
        // The reported name is the underlying cipher's algorithm name followed by a suffix from
        // the string table.
        return this.output.GetCipher().GetAlgorithmName() + StringTable.Get(-301805701);
    }

	public int Length()
    {
        // Integer division: 128 gives 16 and 100 gives 12, because the remainder bits are dropped.
        return this.keySize / 8;
    }

	public void ProcessByte(byte b)
    {
        this.output.ProcessByte(b);
    }

	public void ProcessBytes(byte[] b, int off, int len)
    {
        this.output.ProcessBytes(b, off, len);
    }

	public int DoFinal(byte[] buf, int off)
    {
        try
        {
            // Returns whatever the sink reports for the final block written into buf at off.
            return this.output.DoFinal(buf, off);
        }
        catch (PaddingException e)
        {
            // A PaddingException is turned into InvalidOperationException carrying only the
            // original's text; the original is not attached as an inner exception.
            throw new InvalidOperationException(e.ToString());
        }
    }

	public void Flush()
    {
        // Delegates to the sink's Reset; no final block is written to any caller buffer here.
        this.output.Reset();
    }
}

/// <summary>
/// Chart element that creates its titles, axes, legend, series, layout and renderer in Initialize.
/// Reset then recreates the drawing surface, calculates part layouts, draws the frame, arranges
/// axes or series, draws and finally overlays a text watermark.
/// </summary>
internal sealed class ChartContext2 : ChartElement
{
	[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
	private PaletteColors palette;
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
	private PaletteColors lightPalette;
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
	private DrawableCollection renderer;
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
	private bool inlineDrawing = true;
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
	private Rectangle frameBounds = Rectangle.Empty;
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
	internal Rectangle ContentBounds = Rectangle.Empty;

    public ChartContext2(Font font, Color forecolor)
    {
        this.Initialize(font, forecolor);
    }

    /// <summary>
    /// This runs after Initialize because DefaultTextFormat exists only once Initialize has created
    /// it. Its text color becomes entry 55 of the standard, non-light palette.
    /// </summary>
    public ChartContext2()
    {
        this.Initialize(null, Color.Empty);
        this.DefaultTextFormat.GetTextSettings().SetColor(this.GetLayer(false).GetColor(55));
    }

	/// <summary>
	/// The palettes are created first so later steps such as the parameterless constructor can read
	/// GetLayer. The part objects created here are what the Get* accessors below cast back to their
	/// concrete types.
	/// </summary>
	private void Initialize(Font font, Color forecolor)
	{
		palette = new PaletteColors(null, false);
		lightPalette = new PaletteColors(null, true);

		this.TextFormat = new DiagramElement(this, this, ElementKind2.Text);
        // These offsets also feed GetScaledBounds, which divides by each minus 10; with these
        // defaults the divisors are 523 and 390.
        this.TextFormat.SetXOffset(533);
        this.TextFormat.SetYOffset(400);
        this.TextFormat.InitFont(font);
        // An empty color leaves the text color that InitFont or the element's defaults produce.
        if (!forecolor.IsEmpty)
		    this.TextFormat.SetTextColor(forecolor);

        this.Title = new SheetComponentSet(this, AxisKind5.Title);
        this.Subtitle = new SheetComponentSet(this, AxisKind5.Subtitle);
        this.Subtitle.SetVisible(false);
        this.Caption = new SheetComponentSet(this, AxisKind5.Caption);
        this.Footnote = new SheetComponentSet(this, AxisKind5.Footnote);
        this.Footnote.SetVisible(false);
        this.Header = new SheetComponentSet(this, AxisKind5.Header);
        // Header visibility is taken from IsWideMode with the ChartKind value current at this
        // point in Initialize.
        this.Header.SetVisible(this.IsWideMode());

        this.Axes = new TextStyle2(this);
        this.HasLegend = false;
        this.HasTitle = true;
        this.HasDataLabels = true;

        this.Fill = new MarkerLayout(this, this, ElementKind2.Marker);
        this.Points = new SeriesCollection2(this);
        this.DefaultTextFormat = new DiagramElement(this, this, ElementKind2.DefaultText);
        this.Legend = new LegendElement(this, this, ElementKind2.Legend);

        this.ChartKind = ChartType2.Standard;
        this.IsEnabled2 = false;
        this.IsSmooth = true;
        this.IsHidden2 = true;

        this.IsAutoSized = false;

        this.Children = new List<ChartElement>();
        this.MinWidth = 100;
        this.PaddingLeft = 150;
        this.PaddingTop = 150;
        this.Spacing = 100;
        this.Gap = 15;

        this.Rotation = 20;

        this.Layout = new DefaultShapeFormat(this);
        this.Border = new ParameterPair2(this);

		this.renderer = new DrawableCollection(this);

        this.PrintSettings = new ChartFormat();
    }

    /// <summary>
    /// Each accessor casts a base-typed property back to the concrete type assigned in Initialize;
    /// assigning a different type to that property would make the cast throw InvalidCastException.
    /// </summary>
    internal SheetComponentSet GetButtonA()
    {
        return (SheetComponentSet)this.Title;
    }

    internal SheetComponentSet GetButtonB()
    {
        return (SheetComponentSet)this.Subtitle;
    }
    internal DiagramElement GetFrame()
    {
        return (DiagramElement)this.TextFormat;
    }
    internal TextStyle2 GetScroller()
    {
        return (TextStyle2)this.Axes;
    }

    internal ParameterPair2 GetDrawer()
    {
        return (ParameterPair2)this.Border;
    }

    internal MarkerLayout GetLayout2()
    {
        return (MarkerLayout)this.Fill;
    }

    internal SeriesCollection2 GetMeter()
    {
        return (SeriesCollection2)this.Points;
    }

    internal DiagramElement GetOverlay()
    {
        return (DiagramElement)this.DefaultTextFormat;
    }

    internal SheetComponentSet GetSlider()
    {
        return (SheetComponentSet)this.Caption;
    }

    internal SheetComponentSet GetTrackB()
    {
        return (SheetComponentSet)this.Footnote;
    }

    internal SheetComponentSet GetTrackA()
    {
        return (SheetComponentSet)this.Header;
    }

    internal LegendElement GetIndicator()
    {
        return (LegendElement)this.Legend;
    }

    internal DefaultShapeFormat GetPaletteHolder()
    {
        return (DefaultShapeFormat)this.Layout;
    }

    /// <summary>
    /// CreateLayout and CreateSecondaryLayout both return the same Layout object, so the primary
    /// and secondary layouts share state.
    /// </summary>
    [SpecialNameAttribute()]
	internal override ChartLayout CreateLayout()
	{
		return this.Layout;
	}

    [SpecialNameAttribute()]
	internal override ChartLayout CreateSecondaryLayout()
	{
		return this.Layout;
	}

    [SpecialNameAttribute()]
	internal override int GetSeriesCount()
	{
		// Always reports zero series; SetIndex below likewise ignores its value.
		return 0;
	}

    [SpecialNameAttribute()]
	internal override void SetIndex(int value)
	{
		return;
	}

	internal PaletteColors GetLayer(bool y)
	{
		if (y)
		{
			return lightPalette;
		}
		else
		{
			return palette;
		}
	}

	/// <summary>
	/// Only the colors array is used; both palettes are rebuilt from it, the second with the light
	/// flag set.
	/// </summary>
	internal override void RenderColors(Color[] colors, ChartRenderContext huePattern, int CILimit, System.Collections.IList shapeColors)
	{
		palette.SetPalette(colors, false);
		lightPalette.SetPalette(colors, true);
	}

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    internal override Size PreferredSize
    {
        get
        {
            // The frame line is added to the size only when it is visible. Widths between 0 and 1
            // exclusive add exactly 1, and other widths go through DrawingUtils.CeilingToInt; for
            // example 0.5 adds 1, while 0 or 2.3 use CeilingToInt.
            if (this.GetFrame().GetRenderer().IsVisible())
            {
                double lineWidth = this.GetFrame().GetRenderer().GetWidth();
                int extra = 0;
                if (lineWidth > 0d && lineWidth < 1d)
                {
                    extra = 1;
                }
                else
                {
                    extra = DrawingUtils.CeilingToInt(lineWidth);
                }
                return new Size(base.Width + extra, base.Height + extra);
            }
            return new Size(base.Width, base.Height);
        }
    }

    internal DrawableCollection GetRenderer()
    {
        return this.renderer;
    }

    internal void SetRenderer(DrawableCollection value)
    {
        this.renderer = value;
    }

	/// <summary>
	/// Returns at once unless IsStackedFlag is set. The legend is prepared before the frame,
	/// overlay, text parts, layout, scroller and series are calculated. The drawer's secondary and
	/// primary parts and the header track are calculated only for the special chart type.
	/// </summary>
	private void PrepareParts()
	{
		if (!this.IsStackedFlag())
			return;
		this.GetIndicator().PrepareLayout();

		this.GetFrame().CalculateLayout();
		this.GetOverlay().CalculateLayout();

		this.Title.CalculateLayout();
		this.Caption.CalculateLayout();
		this.Subtitle.CalculateLayout();
		this.Footnote.CalculateLayout();

		this.GetLayout2().CalculateLayout();
		this.GetScroller().CalculateLayout();

		this.GetMeter().CalculateLayout();
		if (this.IsSpecialType())
		{
			this.GetDrawer().GetSecondary().CalculateLayout();
			this.GetDrawer().GetPrimary().CalculateLayout();
			this.GetTrackA().CalculateLayout();
		}
	}

	private void CreateSurface()
	{
		// Each call replaces Workbook with a surface placed at OffsetX/OffsetY and sized to the
		// element's base width and height.
		this.Workbook = new SurfaceHolder(new Rectangle(this.OffsetX, this.OffsetY, base.Width, base.Height), this);
	}

    internal RectangleF GetScaledBounds()
    {
        RectangleF relativeFrame;
        // The relative test reads GetDefaultTextFormat, while the divisors below come from
        // TextFormat offsets.
        if (!this.GetDefaultTextFormat().IsRelative())
        {
            relativeFrame = new RectangleF((float)this.RowIndex, (float)this.ColumnIndex, (float)this.RowSpan, (float)this.ColumnSpan);
        }
        else
        {
            // With the default offsets, a stored x of 523 becomes 523 / 523 = 1.0 and a y of 195
            // becomes 195 / 390 = 0.5.
            int pageWidth = this.TextFormat.XOffset() - 10;
            int pageHeight = this.TextFormat.YOffset() - 10;
            relativeFrame = new RectangleF((float)this.RowIndex / pageWidth, (float)this.ColumnIndex / pageHeight,
                (float)this.RowSpan / pageWidth, (float)this.ColumnSpan / pageHeight);
        }
        return relativeFrame;
    }

	/// <summary>
	/// x, y, width and height go to RowIndex, ColumnIndex, RowSpan and ColumnSpan in that order,
	/// which is also the order in which GetScaledBounds reads them back.
	/// </summary>
	internal void SetBounds(bool inlineDrawing, int x, int y, int width, int height)
    {
        this.inlineDrawing = inlineDrawing;
        this.RowIndex = x;
        this.ColumnIndex = y;
        this.RowSpan = width;
        this.ColumnSpan = height;
    }

	internal bool IsWideMode()
	{
		// Six wide kinds return true. IsWideMode reads the ChartKind property, while the mode
		// checks below read GetChartKind().
		switch (this.ChartKind)
		{
			case ChartType2.WideA:
			case ChartType2.WideB:
			case ChartType2.WideC:
			case ChartType2.WideD:
			case ChartType2.WideE:
			case ChartType2.WideF:
				return true;
		}
		return false;
	}

	internal bool IsDragMode()
	{
		// True for the six drag kinds; IsSelectionMode checks two kinds and IsFrozenMode three.
		if (this.GetChartKind() == ChartType2.DragA || this.GetChartKind() == ChartType2.DragB || this.GetChartKind() == ChartType2.DragE || this.GetChartKind() == ChartType2.DragF || this.GetChartKind() == ChartType2.DragD || this.GetChartKind() == ChartType2.DragC)
			return true;
		return false;
	}

	internal bool IsSelectionMode()
	{
		if (this.GetChartKind() == ChartType2.SelectionA || this.GetChartKind() == ChartType2.SelectionB)
			return true;
		return false;
	}

    internal bool IsFrozenMode()
    {
        if (this.GetChartKind() == ChartType2.FrozenA || this.GetChartKind() == ChartType2.FrozenC ||
                this.GetChartKind() == ChartType2.FrozenB)
            return true;

        return false;
    }

	internal override void SetSelected(bool openCloseDoc)
	{
        // IsClipped stays true while the surface is recreated and axes or series are arranged, and
        // is cleared after ApplyLayouts.
        this.IsClipped = true;
        this.CreateSurface();
        // The special type is arranged by AxisGeometry; other types are laid out by
        // ChartAxisLayout, the same choice that Reset makes.
        if (this.IsSpecialType())
        {
            AxisGeometry.Arrange(this);
        }
        else
        {
            ChartAxisLayout.LayoutSeries(this);
        }
        this.ApplyLayouts();

        this.IsClipped = false;
	}
	/// <summary>
	/// Render text on shape.
	/// </summary>
	internal void DrawWatermark(int alpha)
	{
		string text = this.GetTag();
		// A null or empty tag draws nothing.
		if (text == null || text == string.Empty)
		{
			return;
		}

		RectangleF re = new RectangleF(0, 0, base.Width, base.Height);
		int fontSize = 10;
		string fontName = StringTable.Get(-301239284);
		Font renderfont = null;
		bool isBigger = false;
		bool isSmaller = false;
		SizeF measuredSize;

		// The alpha argument sets the transparency of a pure red brush; Reset passes 150.
		using (SolidBrush brush = new SolidBrush(Color.FromArgb(alpha, 255, 0, 0)))
		{
            // Resizes the font one point at a time until the text width lies between 55% and 80%
            // of the element width. Each new font is created only after the previous one is
            // disposed.
            do
            {
                if (renderfont != null)
                {
                    renderfont.Dispose();
                }
                renderfont = DrawingUtils.CreateFontSafe(fontName, fontSize, FontStyle.Regular);

                measuredSize = this.Graphics.MeasureString8(text, renderfont);

                if (measuredSize.Width < re.Width * 0.55)
                {
                    fontSize++;
                    isBigger = true;
                }
                else if (measuredSize.Width > re.Width * 0.8)
                {
                    fontSize--;
                    isSmaller = true;
                }
                else
                {
                    break;
                }
            } while (fontSize > 1 && !(isBigger && isSmaller));

			// Centers the measured text box inside the element.
			float x = re.Left + (re.Width - measuredSize.Width) / 2f;
			float y = re.Top + (re.Height - measuredSize.Height) / 2f;

			RectangleF rectangle = new RectangleF(x, y, measuredSize.Width, measuredSize.Height);
			GraphicsState oldState = null;
			bool changedStore = false;
			// Anti-aliased text is switched on temporarily only when the frame geometry uses
			// anti-aliasing and the current hint differs; the saved state is restored right after
			// drawing.
			if (this.GetFrame().GetGeometry().UsesAntiAlias() && this.Graphics.TextHint() != System.Drawing.Text.TextRenderingHint.AntiAlias)
			{
				oldState = this.Graphics.Save();
				changedStore = true;
				this.Graphics.ApplyTextHinting(System.Drawing.Text.TextRenderingHint.AntiAlias, false);
			}

            this.Graphics.DrawString(text, renderfont, brush, rectangle);

			if (changedStore)
			{
                this.Graphics.RestoreState(oldState);
			}

			if (renderfont != null)
			{
				renderfont.Dispose();
			}
		}
	}
	private void DrawFrame()
	{
        // The frame rectangle depends on the preferred size and on the frame line's width and
        // visibility; rectangle is an identical copy used for filling.
        RectangleF rectangle1 = DrawingUtils.ComputeLineRect(this, this.PreferredSize, (float)this.GetFrame().GetRenderer().GetWidth(), this.GetFrame().GetRenderer().IsVisible());
        var rectangle = new RectangleF(rectangle1.X, rectangle1.Y, rectangle1.Width, rectangle1.Height);
        // With the data-labels flag set, the frame geometry fills a plain rectangle and the
        // renderer outlines it. Otherwise a rounded rectangle with radius 13 is filled first and
        // then outlined, so the outline lies over the fill.
        if (this.HasDataLabelsFlag())
        {
            this.GetFrame().GetGeometry().Fill(rectangle);
            this.GetFrame().GetRenderer().Draw(rectangle1);
        }
        else
        {
            using (Brush brush = BrushFactory.CreateBrush(this.GetFrame().GetGeometry(), rectangle))
            {
                DrawRoundedRectangle(this.Mode(), brush, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height, 13f);
            }
            using (LinePen pen = LineDrawer.CreatePen(this.GetFrame().GetRenderer()))
            {
                DrawRoundedRectangle(this.Mode(), pen, rectangle1.X, rectangle1.Y, rectangle1.Width, rectangle1.Height, 13f);
            }
        }
	}

	/// <summary>
	/// Parts are calculated before the frame is drawn, and the renderer draws after layout is
	/// arranged. The children come next, and the watermark is drawn last so it sits on top.
	/// </summary>
	public override void Reset()
	{
		this.CreateSurface();
        this.PrepareParts();

        this.DrawFrame();
        if (this.IsSpecialType())
        {
            AxisGeometry.Arrange(this);
        }
        else
        {
            ChartAxisLayout.LayoutSeries(this);
        }
        this.GetRenderer().DrawAll(this.Mode());
        this.RenderChildren();

        this.DrawWatermark(150);
    }

    /// <summary>
    /// Saves the graphics state, turns on anti-aliasing and restores the state afterward, so
    /// callers keep their smoothing mode. Each corner arc lies in a 2r by 2r box; with r = 13 the
    /// top-right box starts at x + width - 26. GraphicsPath joins each added segment to the
    /// previous end point.
    /// </summary>
    private static void DrawRoundedRectangle(RenderContext g, LinePen pen, float x, float y, float width, float height, float r)
    {
        var origMode = g.Save();
        g.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);

        using (var path = new System.Drawing.Drawing2D.GraphicsPath())
        {
            path.AddLine(x + r, y, x + width - r * 2, y);
            path.AddArc(x + width - r * 2, y, r * 2, r * 2, 270, 90);
            path.AddLine(x + width, y + r, x + width, y + height - r * 2);
            path.AddArc(x + width - r * 2, y + height - r * 2, r * 2, r * 2, 0, 90);
            path.AddLine(x + width - r * 2, y + height, x + r, y + height);
            path.AddArc(x, y + height - r * 2, r * 2, r * 2, 90, 90);
            path.AddLine(x, y + height - r * 2, x, y + r);
            path.AddArc(x, y, r * 2, r * 2, 180, 90);
            path.CloseFigure();
            g.DrawPath(pen, path);
        }

        g.RestoreState(origMode);
    }

    /// <summary>
    /// Builds the same path as the pen overload but fills it, so the fill and the outline match
    /// when both are drawn with the same bounds.
    /// </summary>
    private static void DrawRoundedRectangle(RenderContext g, System.Drawing.Brush brush, float x, float y, float width, float height, float r)
    {
        var origMode = g.Save();
        g.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);

        using (var path = new System.Drawing.Drawing2D.GraphicsPath())
        {
            path.AddLine(x + r, y, x + width - r * 2, y);
            path.AddArc(x + width - r * 2, y, r * 2, r * 2, 270, 90);
            path.AddLine(x + width, y + r, x + width, y + height - r * 2);
            path.AddArc(x + width - r * 2, y + height - r * 2, r * 2, r * 2, 0, 90);
            path.AddLine(x + width - r * 2, y + height, x + r, y + height);
            path.AddArc(x, y + height - r * 2, r * 2, r * 2, 90, 90);
            path.AddLine(x, y + height - r * 2, x, y + r);
            path.AddArc(x, y, r * 2, r * 2, 180, 90);
            path.CloseFigure();
            g.FillPath(brush, path);
        }

        g.RestoreState(origMode);
    }
}

//--------------------------------------------------------------------------------------------------
//--------------------------------------------------------------------------------------------------
internal sealed class DecodedPayload : ByteChartData
{
	/// <summary>
	/// Stays null unless the payload was built from ByteBuffer4 segments; GetToken with ffm 1 uses
	/// the segments in that case.
	/// </summary>
	private readonly ByteBuffer4[] segments;

	public DecodedPayload(byte v, int ofs) : base (v, ofs)
	{
		this.segments = null;
	}
	public DecodedPayload(byte[] v) : this(v, 0)
	{
	}
	public DecodedPayload(byte[] v, int ofs) : base(v, ofs)
	{
		this.segments = null;
	}
	/// <summary>
	/// The length argument is ignored and the payload is built from v starting at ofs.
	/// </summary>
	[Obsolete("Use version without segmentLimit (which is ignored anyway)")]
	public DecodedPayload(byte[] v, int ofs, int length) : this(v, ofs)
	{
	}
	public DecodedPayload(int length) : base(length)
	{
		this.segments = null;
	}
	public DecodedPayload(WritableContent seq) : this(seq.TryToBytes(), 0)
	{
	}
	/// <summary>
	/// The merged bytes are passed to the base with clone false, and the original segments are kept
	/// for chunked output.
	/// </summary>
	public DecodedPayload(ByteBuffer4[] v) : base(ConcatSegments(v), false)
	{
		this.segments = v;
	}
	[Obsolete("Use version without segmentLimit (which is ignored anyway)")]
	public DecodedPayload(ByteBuffer4[] v, int ofs) : this(v)
	{
	}
	internal DecodedPayload(byte[] bytes, bool clone) : base(bytes, clone)
	{
		this.segments = null;
	}
	/// <summary>
	/// Each segment's Contents starts with one leading byte. Every segment except the last must
	/// have 0 there, or ArgumentException is thrown. The result starts with the last segment's
	/// leading byte, followed by the remaining bytes of each segment in order. For example, [0,A,B]
	/// and [3,C] give a total of 2 + 2 = 4 bytes: [3,A,B,C].
	/// </summary>
	internal static byte[] ConcatSegments(ByteBuffer4[] v)
	{
		int i;
		int totalLength = 0;
		switch (v.Length)
		{
			case 0:
				// No segments give the shared empty array, and a single segment returns its own
				// Contents array without copying.
				return ByteBuffer4.EmptyBytes;
			case 1:
				return v[0].Contents;
			default:
				for (i = 0; i < v.Length - 1; i++)
				{
					byte[] bytes = v[i].Contents;
					if (bytes[0] != 0)
					{
						throw new ArgumentException(StringTable.Get(-301975864), StringTable.Get(-301976046));
					}
					totalLength += bytes.Length - 1;
				}
				byte[] lastBytes = v[v.Length - 1].Contents;
				byte firstByte = lastBytes[0];
				totalLength += lastBytes.Length;
				byte[] result = new byte[totalLength];
				result[0] = firstByte;
				int position = 1;
				for (int j = 0; j < v.Length; j++)
				{
					byte[] segmentBytes = v[j].Contents;
					int length = segmentBytes.Length - 1;
					Array.Copy(segmentBytes, 1, result, position, length);
					position += length;
				}
				return result;
		}
	}
	/// <summary>
	/// Only format 1 is handled here, and every other format is left to the base. Without segments
	/// a single block over Contents is produced; with segments a chunked block over the bound
	/// original segments is produced.
	/// </summary>
	internal override IAppendable GetToken(int ffm)
	{
		if (1 != ffm)
		{
			return base.GetToken(ffm);
		}
		if (this.segments == null)
		{
			return new ByteBlockRecord(0, 3, this.Contents);
		}
		return new ChunkedBinaryBlock(0, 3, ArrayConverter.BindAll(ffm, this.segments));
	}

	/// <summary>
	/// Same choice as the one-argument overload, but the caller's start and size are passed
	/// through.
	/// </summary>
	internal override IAppendable GetToken(int ffm, int start, int sz)
	{
		if (1 != ffm)
		{
			return base.GetToken(ffm, start, sz);
		}
		if (this.segments == null)
		{
			return new ByteBlockRecord(start, sz, this.Contents);
		}
		return new ChunkedBinaryBlock(start, sz, ArrayConverter.BindAll(ffm, this.segments));
	}

}

internal sealed partial class RecordWriter4
{
	internal sealed partial class Packet
	{
        private readonly int id;
		private readonly short recordType;
		private readonly byte[] data;
		internal Packet(int recordId, short recordType, byte[] recordData)
		{
			this.id = recordId;
			this.recordType = recordType;
			this.data = recordData;
		}
	}

	internal sealed class ChannelHandle : IBufferWriter2
	{
		private readonly RecordWriter4 owner;
		internal ChannelHandle(RecordWriter4 outer)
		{
			this.owner = outer;
		}
	}

	internal sealed partial class FrameBuffer : System.IO.MemoryStream
	{
		internal FrameBuffer(int size) : base(size)
		{
		}
	}

    /// <summary>
    /// Fragment header length. As written by SendPacket and read by ParseChunk, it holds the type
    /// at offset 0, the total data length at 1, the id at 4, the fragment offset at 6 and the
    /// fragment length at 9.
    /// </summary>
    private const int HeaderSize = 12;

    /// <summary>
    /// Transport for outgoing fragments and incoming chunks; WriteSplit writes to it and ReadPacket
    /// reads from it.
    /// </summary>
    private readonly BitBuffer buffer;

    /// <summary>
    /// Overall read deadline, started at construction and never restarted; once it expires,
    /// ReadPacket throws.
    /// </summary>
    private readonly RetryTimer readTimer;

    private readonly IStreamWriter output;

    /// <summary>
    /// Batch from the previous read phase. ParseChunk fills it again when the peer repeats ids
    /// already delivered, and a complete repeat triggers Resend.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, SparseBuffer> previousBatch;

    private readonly int initialChunkSize;

    /// <summary>
    /// Null while sending and created by ReadPacket when a read phase starts. Enqueue clears it,
    /// which marks the start of a new outgoing flight.
    /// </summary>
    private RetryTimer chunkTimer;

    /// <summary>
    /// Id for the next outgoing packet; nextExpectedId is the next incoming id to deliver, so
    /// packets come out strictly in id order.
    /// </summary>
    private int nextRecordId;

    private int nextExpectedId;

    private readonly int maxRecordSize;

    /// <summary>
    /// Reassembly buffers for incoming ids of the current read phase, keyed by id.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, SparseBuffer> currentBatch = new System.Collections.Generic.Dictionary<int, SparseBuffer>();

    /// <summary>
    /// Packets sent in the current flight; Resend writes each of them again.
    /// </summary>
    private System.Collections.Generic.List<Packet> pendingPackets = new System.Collections.Generic.List<Packet>();

    /// <summary>
    /// -1 while no read timer exists; otherwise the current wait window, which GrowWindow doubles
    /// up to 60000.
    /// </summary>
    private int chunkSize = -1;

	internal RecordWriter4(ReadContext clock, BitBuffer secureBytes, int dataReadChunkStart, int dataMaxChunkSize, ChunkData xvtRecord, int dataLimit)
	{
		long timeStart = UnixTime.UnixMilliseconds();

		this.buffer = secureBytes;
		this.output = new SegmentedOutput(clock);
		this.readTimer = RetryTimer.Start(dataReadChunkStart, timeStart);
		this.initialChunkSize = dataMaxChunkSize;
		this.maxRecordSize = dataLimit;
	    // With a record given, the state is set as though that record had already been received.
	    // Its batch entry is sized to the record length minus the header, incoming ids continue at
	    // recordId + 1, outgoing ids start at 1, and the raw record is copied to output. Without
	    // it both id counters keep their default of 0.
	    if (xvtRecord != null)
	    {
 	        this.chunkSize = this.initialChunkSize;
			this.chunkTimer = new RetryTimer((long)this.chunkSize, timeStart);
		    long recordStart = xvtRecord.GetOffset();
		    int recordId = xvtRecord.GetHeaderValue();
		    byte[] recordData = xvtRecord.GetPayload();
		    this.buffer.Seek(recordStart);
			SparseBuffer recordInfo = new SparseBuffer(1, recordData.Length - HeaderSize);
			this.currentBatch[recordId] = recordInfo;
		    this.nextRecordId = 1;
		    this.nextExpectedId = recordId + 1;
		    ((IBlockStream2)this.output).Write(recordData, 0, recordData.Length);
	    }
    }

    /// <summary>
    /// Returns null unless the bytes hold exactly one complete, unfragmented record of type 1. That
    /// means: at least 12 bytes, a size equal to 12 plus the data length, offset 0, and a total
    /// length equal to the data length. For example, recDataSize 40 with a data length of 28
    /// passes. The returned read-only stream wraps buf without copying.
    /// </summary>
    internal static MemoryStream TryOpenRecord(byte[] buf, int offset, int recDataSize)
    {
        if (recDataSize < HeaderSize)
            return null;

        short recordType = BinaryHelper3.ReadInt16(buf, offset);
        if (1 != recordType)
            return null;

        int dataSize = BinaryHelper3.ReadInt32(buf, offset + 1);
        if (recDataSize != HeaderSize + dataSize)
            return null;

        int xofs = BinaryHelper3.ReadInt32(buf, offset + 6);
        if (xofs != 0)
            return null;

        int totalSize = BinaryHelper3.ReadInt32(buf, offset + 9);
        if (dataSize != totalSize)
            return null;

        return new MemoryStream(buf, offset + HeaderSize, dataSize, false);
    }

    /// <summary>
    /// Builds a type 3 record whose data length is the contents length plus 3, written at both
    /// length positions. The id and offset fields stay zero from allocation, and a marker at 12 is
    /// followed by the contents from 14. For example, 100 content bytes give a data length of 103
    /// in a 115-byte array.
    /// </summary>
    internal static void WriteFrame(IBufferWriter output, long recordStart, byte[] fileContents)
	{
        BinaryHelper3.ValidateSize(fileContents.Length);
        int recordDataSize = 3 + fileContents.Length;
        byte[] recordData = new byte[HeaderSize + recordDataSize];

        BinaryHelper3.WriteInt16((short)3, recordData, 0);
        BinaryHelper3.WriteInt32(recordDataSize, recordData, 1);
        BinaryHelper3.WriteInt32(recordDataSize, recordData, 9);
        BinaryHelper3.WriteInt16(CellFill.RecordMarker, recordData, 12);

        BinaryHelper3.CopyBytes(fileContents, recordData, 14);
		BitBuffer.WriteAt(output, recordStart, recordData);
	}
	/// <summary>
	/// Drops both batches, the pending packets and the read timer, and sets incoming ids back to 1.
	/// The outgoing id counter is not reset, and the output is rewound.
	/// </summary>
	internal void Reset()
	{
		this.currentBatch = new System.Collections.Generic.Dictionary<int, SparseBuffer>();
		this.previousBatch = null;
	    this.pendingPackets = new List<Packet>();
	    this.chunkSize = -1;
        this.chunkTimer = null;

        this.nextExpectedId = 1;
	    this.output.Rewind();
	}
	internal IStreamWriter GetWriter()
	{
        return this.output;
    }

    internal void Flush()
	{
        this.output.Finish();
    }

    /// <summary>
    /// If a read phase was active, its timer and pending list are discarded first, so a later
    /// Resend repeats only this new flight. The packet gets the next outgoing id, is kept for
    /// resending, is written to the transport in fragments and is copied whole to the output log.
    /// </summary>
    internal void Enqueue(short recordType, byte[] recordData)
    {
        BinaryHelper3.ValidateLength(recordData.Length);

        if (this.chunkTimer != null)
        {
            this.chunkSize = -1;
            this.chunkTimer = null;
            this.pendingPackets.Clear();
        }

        int recordId = this.nextRecordId++;
        Packet recordInfo = new Packet(recordId, recordType, recordData);
        this.pendingPackets.Add(recordInfo);
        this.WriteSplit(recordInfo);
        this.SendPacket(recordInfo);
    }
	/// <summary>
	/// Reads the next in-order packet and then copies it to the output; TakeBytes does the same
	/// after a type check, and GetPacket checks the type without copying.
	/// </summary>
	internal Packet ReadNextPacket()
	{
        Packet recordInfo = this.ReadPacket();
        this.SendPacket(recordInfo);

        return recordInfo;
    }
	internal byte[] TakeBytes(short expectedRecordType)
	{
		Packet recordInfo = this.ReadExpected(expectedRecordType);
        this.SendPacket(recordInfo);
        return recordInfo.GetData();
    }
    internal Packet GetPacket(short expectedRecordType)
    {
        return this.ReadExpected(expectedRecordType);
    }

    /// <summary>
    /// Types 0, 3 and 24 are not copied. Any other type is written to the output as a single
    /// unsplit record with offset 0 and fragment length equal to its full length.
    /// </summary>
    internal void SendPacket(Packet recordInfo)
	{
		short recordType = recordInfo.GetRecordType();
		switch (recordType)
		{
			case 0:
			case 3:
			case 24:
				return;
		}

        byte[] recordData = recordInfo.GetData();

        byte[] recordHeader = new byte[HeaderSize];

        BinaryHelper3.WriteInt16(recordType, recordHeader, 0);
        BinaryHelper3.WriteInt32(recordData.Length, recordHeader, 1);

        BinaryHelper3.WriteId(recordInfo.GetId(), recordHeader, 4);
        BinaryHelper3.WriteInt32(0, recordHeader, 6);
        BinaryHelper3.WriteInt32(recordData.Length, recordHeader, 9);

        ((IBlockStream2)this.output).Write(recordHeader, 0, recordHeader.Length);
        ((IBlockStream2)this.output).Write(recordData, 0, recordData.Length);
    }

    /// <summary>
    /// When the last action was sending (no read timer), the current batch is moved into
    /// previousBatch with no new current batch. A ChannelHandle is passed to Complete only if a
    /// previous batch then exists; otherwise Complete receives null.
    /// </summary>
    internal void Finish()
    {
        IBufferWriter2 writer = null;
        if (this.chunkTimer == null)
        {
            this.RotateBatch(null);
            if (this.previousBatch != null)
                writer = new ChannelHandle(this);
        }
        this.buffer.Complete(writer);
    }

    internal static int GrowWindow(int size)
    {
        // For example, 1000 becomes 2000, while 40000 is capped at 60000.
        return System.Math.Min(size * 2, 60000);
    }

    /// <summary>
    /// Only the entry whose id equals nextExpectedId is delivered, and only once all of its bytes
    /// have arrived. Taking it clears previousBatch, so ParseChunk no longer matches repeats of the
    /// older flight; the entry itself stays in currentBatch.
    /// </summary>
    private Packet TryTakeReady()
	{
		SparseBuffer recordInfo;
        if (this.currentBatch.TryGetValue(this.nextExpectedId, out recordInfo))
		{
            byte[] recordData = recordInfo.GetCompleteData();
            if (recordData != null)
            {
                this.previousBatch = null;
                return new Packet(this.nextExpectedId++, recordInfo.GetKey(), recordData);
            }
        }
        return null;
    }

    /// <summary>
    /// A type mismatch throws ShortCodeException(10) after the packet has already been consumed and
    /// nextExpectedId advanced.
    /// </summary>
    private Packet ReadExpected(short expectedRecordType)
	{
            Packet recordInfo = this.ReadPacket();
            if (recordInfo.GetRecordType() != expectedRecordType)
                throw new ShortCodeException((short)10);

            return recordInfo;
	}

    private Packet ReadPacket()
	{
		long now = UnixTime.UnixMilliseconds();
        // The first read after sending starts the wait window at its initial size and rotates
        // batches, so the batch filled so far becomes previousBatch.
        if (this.chunkTimer == null)
        {
            this.chunkSize = this.initialChunkSize;
            this.chunkTimer = new RetryTimer((long)this.chunkSize, now);
            this.RotateBatch(new Dictionary<int, SparseBuffer>());
        }
        byte[] recordData = null;
        while (true)
        {
            // Each pass checks these conditions in order: a closed transport throws
            // ShortCodeException(90), a ready packet is returned, and an expired overall timer
            // throws DataIOException2. Only then does it read more.
            if (this.buffer.IsClosed())
                throw new ShortCodeException((short)90);

            Packet recordInfo = this.TryTakeReady();
            if (recordInfo != null)
                return recordInfo;

            if (RetryTimer.HasExpired(this.readTimer, now))
                 throw new DataIOException2(StringTable.Get(-301650855));

            // The read wait is the overall time left, narrowed by RetryTimer.Clamp against the
            // wait window, and never less than 1.
            int readChunkSize = RetryTimer.GetRemaining(this.readTimer, now);
            readChunkSize = RetryTimer.Clamp(readChunkSize, this.chunkTimer, now);
            if (readChunkSize < 1) readChunkSize = 1;

            int size = this.buffer.GetBufferSize();
            // The receive array is reused across passes and reallocated only when the transport's
            // buffer size exceeds it.
            if (recordData == null || recordData.Length < size)
                recordData = new byte[size];
            int read = this.buffer.Read(recordData, 0, size, readChunkSize);

            // A negative count triggers Resend of the pending flight with a larger window;
            // otherwise the bytes are parsed with a window of 16 ids.
            if (read < 0)
            {
                this.Resend();
            }
            else
            {
                this.ParseChunk(16, this.buffer.GetMode(), recordData, 0, read);
            }

            now = UnixTime.UnixMilliseconds();
        }
    }

    /// <summary>
    /// Resets every entry of the outgoing current batch before keeping it as previousBatch, so the
    /// entries only count as complete once a full repeat arrives. next may be null, as in Finish.
    /// </summary>
    private void RotateBatch(Dictionary<int, SparseBuffer> next)
	{
        ResetBatch(this.currentBatch);
        this.previousBatch = this.currentBatch;
        this.currentBatch = next;
	}

    private void ParseChunk(int recordIdWindow, int requiredMode, byte[] fileContents, int i, int amountRead)
	{
        bool doWrite = false;

        // Parsing stops at an incomplete header or record, or when offset plus fragment length
        // exceeds the total length. It also stops when the total exceeds maxRecordSize, or when
        // the record's mode does not match requiredMode (type 20 is mode 1, every other type mode
        // 0). Any remaining bytes in the chunk are then ignored.
        while (amountRead >= HeaderSize)
        {
            int recordDataSize = BinaryHelper3.ReadInt32(fileContents, i + 9);
            int recordSize = recordDataSize + HeaderSize;

            if (amountRead < recordSize)
                break;

            int recordTotalSize = BinaryHelper3.ReadInt32(fileContents, i + 1);
            int ofsData = BinaryHelper3.ReadInt32(fileContents, i + 6);
            if (ofsData + recordDataSize > recordTotalSize || recordTotalSize > this.maxRecordSize)
                break;

            short recordType = BinaryHelper3.ReadInt16(fileContents, i);
			int recordMode = recordType == 20 ? 1 : 0;
            if (requiredMode != recordMode)
                break;
            int recordId = BinaryHelper3.ReadId(fileContents, i + 4);
            // Only ids within the window are kept. For example, with nextExpectedId 5 and window
            // 16, ids 5 through 20 are buffered. Id 21 is skipped while parsing continues, and id
            // 3 is used only if previousBatch already holds it.
            if (recordId < this.nextExpectedId + recordIdWindow)
            {
                if (recordId >= this.nextExpectedId)
				{
					SparseBuffer recordInfo;
                    if (!this.currentBatch.TryGetValue(recordId, out recordInfo))
                    {
                        recordInfo = new SparseBuffer(recordType, recordTotalSize);
						this.currentBatch[recordId] = recordInfo;
                    }
                    recordInfo.WriteRange(recordType, recordTotalSize, fileContents, i + HeaderSize, ofsData, recordDataSize);
                }
                else
                {
					SparseBuffer recordInfo;
                    if (this.previousBatch != null && this.previousBatch.TryGetValue(recordId, out recordInfo))
                    {
                        recordInfo.WriteRange(recordType, recordTotalSize, fileContents, i + HeaderSize, ofsData, recordDataSize);

                        doWrite = true;
                    }
                }
            }
            i += recordSize;
            amountRead -= recordSize;
        }

        // When a repeat completes every entry of previousBatch, the pending flight is resent and
        // those entries are reset, so the next full repeat triggers again.
        if (doWrite && IsBatchComplete(this.previousBatch))
        {
			this.Resend();
            ResetBatch(this.previousBatch);
        }
	}

    /// <summary>
    /// Clears the transport, writes every pending packet again and doubles the wait window, so
    /// successive timeouts wait 2x, 4x and so on up to 60000.
    /// </summary>
    private void Resend()
    {
		this.buffer.Clear();

		foreach (Packet recordInfo in this.pendingPackets)
        {
           this.WriteSplit(recordInfo);
		}

		this.chunkSize = GrowWindow(this.chunkSize);
        this.chunkTimer = new RetryTimer((long)this.chunkSize);
    }

    private void WriteSplit(Packet recordInfo)
    {
        // The largest fragment is the packet capacity minus the header; below 1,
        // ShortCodeException(80) is thrown.
        int recSpaceAvailable = this.buffer.GetPacketCapacity() - HeaderSize;
        if (recSpaceAvailable < 1)
            throw new ShortCodeException((short)80);

        int recordDataSize = recordInfo.GetData().Length;
        int written = 0;
        // The do-while still emits one zero-length fragment for empty data. For example, capacity
        // 1012 and 2500 bytes give fragments of 1000, 1000 and 500 at offsets 0, 1000 and 2000.
        do
        {
            int segmentSize = System.Math.Min(recordDataSize - written, recSpaceAvailable);
            this.WriteSegment(recordInfo, written, segmentSize);
            written += segmentSize;
        }
        while (written < recordDataSize);
    }

    /// <summary>
    /// Header fields are written in the same order as the offsets ParseChunk reads, followed by the
    /// data slice. The whole frame reaches the transport in one WriteTo call.
    /// </summary>
    private void WriteSegment(Packet recordInfo, int offset, int len)
	{
        FrameBuffer w = new FrameBuffer(HeaderSize + len);
		BinaryHelper3.WriteInt16(recordInfo.GetRecordType(), w);
		BinaryHelper3.WriteInt32(recordInfo.GetData().Length, w);
		BinaryHelper3.WriteId(recordInfo.GetId(), w);
		BinaryHelper3.WriteInt32(offset, w);
		BinaryHelper3.WriteInt32(len, w);
		w.Write(recordInfo.GetData(), offset, len);
        w.WriteTo(this.buffer);
	}

    private static bool IsBatchComplete(Dictionary<int, SparseBuffer> batch)
    {
		// An empty batch counts as complete because no entry can fail the check.
		foreach (SparseBuffer info in batch.Values)
        {
            if (info.GetCompleteData() == null)
                return false;
        }
        return true;
    }

    private static void ResetBatch(Dictionary<int, SparseBuffer> batch)
    {
		foreach (SparseBuffer info in batch.Values)
        {
            info.Reset();
        }
    }
}

/// <summary>
/// Its private constructor prevents instances from being created outside the class, and it declares
/// no other members.
/// </summary>
internal sealed class ConstantsHolder2
{
	private ConstantsHolder2()
	{
	}
}

/// <summary>
/// Plain holder whose Row and Column start at 0 and whose Text starts at null until set.
/// </summary>
internal sealed class DxfRef
{
    internal int Row;
    internal int Column;
    internal string Text;
}
