/*
 * Turns a shape-type string into the matching AutoShapeType value using a lookup table that is
 * built once and then kept in a static field. ParseAutoShapeType is the entry point. It returns
 * Unknown at once for null, builds the table through BuildAutoShapeTypeMap on its first non-null
 * call, and after that only reads the cached table. Each table key is fetched from
 * StringTable.GetString by an integer id, so the key text itself lives outside this class. Any
 * string with no entry, including one that differs from a key only in case, also yields Unknown,
 * so an unrecognised name is reported as a value rather than raised as an error.
 */
using Aspose.Cells.Drawing;
using System.Collections.Generic;

/// <summary>
/// Has only static members and no instance state, so all of its work is done through the static
/// methods.
/// </summary>
internal sealed class EnumStringConverter
{
    /// <summary>
    /// Cache of the shape table. It is null until the first non-null call to ParseAutoShapeType
    /// fills it, and nothing here clears or replaces it afterwards. After the first build, every
    /// lookup shares this one dictionary, so any change made to its contents would alter the result
    /// of every later parse.
    /// </summary>
    private static Dictionary<string, AutoShapeType> autoShapeTypes;

    /// <summary>
    /// Returns the AutoShapeType registered for key c, or Unknown. With null, it returns Unknown
    /// without touching the table. On the first non-null call it builds the table, stores it, then
    /// looks the key up; later calls skip the build. A string found in the table returns its mapped
    /// value. Any other string returns Unknown, including one that matches a key except for letter
    /// case or surrounding spaces, because the dictionary uses the default ordinal comparer and the
    /// input is neither trimmed nor case-folded.
    /// </summary>
    internal static AutoShapeType ParseAutoShapeType(string c)
    {
        // This check must come before the lookup, because Dictionary.TryGetValue throws
        // ArgumentNullException for a null key. Without it, a null name would raise an exception
        // instead of mapping to Unknown.
        if (c == null)
        {
            return AutoShapeType.Unknown;
        }
        // The field is read once into a local, so the null test, the build and the lookup below
        // all work on the same dictionary reference rather than rereading the static field.
        Dictionary<string, AutoShapeType> map = autoShapeTypes;
        if (map == null)
        {
            // The table is filled completely inside BuildAutoShapeTypeMap before it is stored in
            // the field, so this path never publishes a partly filled map. No lock is taken; if
            // two first calls overlap, each may build its own map, and the later store replaces
            // the earlier one.
            map = BuildAutoShapeTypeMap();
            autoShapeTypes = map;
        }
        // Receives the mapped value only when TryGetValue reports success; otherwise it is left at
        // the enum default and is not used.
        AutoShapeType type;
        // TryGetValue needs a single hash lookup and avoids the KeyNotFoundException that the
        // indexer would throw for a name with no entry.
        if (map.TryGetValue(c, out type))
        {
            return type;
        }
        // This is the same result as for null input, so a caller cannot tell a null name from an
        // unrecognised one by the return value alone.
        return AutoShapeType.Unknown;
    }

    /// <summary>
    /// Builds a new dictionary on every call; ParseAutoShapeType is the caller here that caches the
    /// result. Entries are set with the indexer rather than Add. If two ids ever resolved to the
    /// same string, the later line would silently overwrite the earlier one instead of throwing, so
    /// the order of these lines would then decide the mapping. A null key from
    /// StringTable.GetString would throw, because Dictionary rejects null keys.
    /// </summary>
    private static Dictionary<string, AutoShapeType> BuildAutoShapeTypeMap()
    {
        // Created without a comparer, so keys match by exact, case-sensitive ordinal equality. It
        // is also created without an initial capacity, so it grows as the entries below are added.
        Dictionary<string, AutoShapeType> map = new Dictionary<string, AutoShapeType>();
        // The text-warp shapes are registered first, running from TextArchDownCurve through
        // TextDoubleWave2.
        map[StringTable.GetString(-301197270)] = AutoShapeType.TextArchDownCurve;
        map[StringTable.GetString(-301197281)] = AutoShapeType.TextArchDownPour;
        map[StringTable.GetString(-301197312)] = AutoShapeType.TextArchUpCurve;
        map[StringTable.GetString(-301197193)] = AutoShapeType.TextArchUpPour;
        map[StringTable.GetString(-301197222)] = AutoShapeType.TextButtonCurve;
        map[StringTable.GetString(-301197239)] = AutoShapeType.TextButtonPour;
        map[StringTable.GetString(-301196868)] = AutoShapeType.TextCanDown;
        map[StringTable.GetString(-301196894)] = AutoShapeType.TextCanUp;
        map[StringTable.GetString(-301196910)] = AutoShapeType.TextCascadeDown;
        map[StringTable.GetString(-301196924)] = AutoShapeType.TextCascadeUp;
        map[StringTable.GetString(-301196824)] = AutoShapeType.TextChevron;
        map[StringTable.GetString(-301196834)] = AutoShapeType.TextChevronInverted;
        map[StringTable.GetString(-301196860)] = AutoShapeType.TextCircleCurve;
        map[StringTable.GetString(-301197013)] = AutoShapeType.TextCirclePour;
        map[StringTable.GetString(-301197026)] = AutoShapeType.TextCurveDown;
        map[StringTable.GetString(-301197054)] = AutoShapeType.TextCurveUp;
        map[StringTable.GetString(-301196944)] = AutoShapeType.TextDeflate;
        map[StringTable.GetString(-301196954)] = AutoShapeType.TextDeflateBottom;
        map[StringTable.GetString(-301196978)] = AutoShapeType.TextDeflateInflate;
        map[StringTable.GetString(-301195595)] = AutoShapeType.TextDeflateInflateDeflate;
        map[StringTable.GetString(-301195627)] = AutoShapeType.TextDeflateTop;
        map[StringTable.GetString(-301195528)] = AutoShapeType.TextFadeDown;
        map[StringTable.GetString(-301195539)] = AutoShapeType.TextFadeLeft;
        map[StringTable.GetString(-301195566)] = AutoShapeType.TextFadeRight;
        map[StringTable.GetString(-301195578)] = AutoShapeType.TextFadeUp;
        map[StringTable.GetString(-301195723)] = AutoShapeType.TextInflate;
        map[StringTable.GetString(-301195749)] = AutoShapeType.TextInflateBottom;
        map[StringTable.GetString(-301195773)] = AutoShapeType.TextInflateTop;
        map[StringTable.GetString(-301195658)] = AutoShapeType.TextNoShape;
        map[StringTable.GetString(-301195676)] = AutoShapeType.TextPlainText;
        map[StringTable.GetString(-301195692)] = AutoShapeType.TextRingInside;
        map[StringTable.GetString(-301195329)] = AutoShapeType.TextRingOutside;
        map[StringTable.GetString(-301195359)] = AutoShapeType.TextSlantDown;
        map[StringTable.GetString(-301195371)] = AutoShapeType.TextSlantUp;
        map[StringTable.GetString(-301195269)] = AutoShapeType.TextStop;
        map[StringTable.GetString(-301195276)] = AutoShapeType.TextTriangle;
        map[StringTable.GetString(-301195303)] = AutoShapeType.TextTriangleInverted;
        map[StringTable.GetString(-301195322)] = AutoShapeType.TextWave1;
        map[StringTable.GetString(-301195466)] = AutoShapeType.TextWave2;
        map[StringTable.GetString(-301176827)] = AutoShapeType.TextDoubleWave1;
        map[StringTable.GetString(-301195498)] = AutoShapeType.TextDoubleWave2;
        // Line and LineInv come next, then the basic polygons, from the triangles up to Dodecagon.
        map[StringTable.GetString(-301321901)] = AutoShapeType.Line;
        map[StringTable.GetString(-301195514)] = AutoShapeType.LineInv;
        map[StringTable.GetString(-301194644)] = AutoShapeType.IsoscelesTriangle;
        map[StringTable.GetString(-301195408)] = AutoShapeType.RightTriangle;
        map[StringTable.GetString(-301286114)] = AutoShapeType.Rectangle;
        map[StringTable.GetString(-301309340)] = AutoShapeType.Diamond;
        map[StringTable.GetString(-301309919)] = AutoShapeType.Parallelogram;
        map[StringTable.GetString(-301309743)] = AutoShapeType.Trapezoid;
        map[StringTable.GetString(-301195417)] = AutoShapeType.NonIsoscelesTrapezoid;
        map[StringTable.GetString(-301309883)] = AutoShapeType.RegularPentagon;
        map[StringTable.GetString(-301309354)] = AutoShapeType.Hexagon;
        map[StringTable.GetString(-301195453)] = AutoShapeType.Heptagon;
        map[StringTable.GetString(-301309376)] = AutoShapeType.Octagon;
        map[StringTable.GetString(-301196100)] = AutoShapeType.Decagon;
        map[StringTable.GetString(-301196114)] = AutoShapeType.Dodecagon;
        // Star shapes follow; the enum names carry the point count, from Star4 to Star32.
        map[StringTable.GetString(-301309553)] = AutoShapeType.Star4;
        map[StringTable.GetString(-301309445)] = AutoShapeType.Star5;
        map[StringTable.GetString(-301196130)] = AutoShapeType.Star6;
        map[StringTable.GetString(-301196150)] = AutoShapeType.Star7;
        map[StringTable.GetString(-301309449)] = AutoShapeType.Star8;
        map[StringTable.GetString(-301196154)] = AutoShapeType.Star10;
        map[StringTable.GetString(-301196047)] = AutoShapeType.Star12;
        map[StringTable.GetString(-301196052)] = AutoShapeType.Star16;
        map[StringTable.GetString(-301308511)] = AutoShapeType.Star24;
        map[StringTable.GetString(-301196065)] = AutoShapeType.Star32;
        // Rounded and snipped rectangle variants come next, followed by the other basic shapes,
        // from Plaque through NoSymbol.
        map[StringTable.GetString(-301196086)] = AutoShapeType.RoundedRectangle;
        map[StringTable.GetString(-301196230)] = AutoShapeType.RoundSingleCornerRectangle;
        map[StringTable.GetString(-301196247)] = AutoShapeType.RoundSameSideCornerRectangle;
        map[StringTable.GetString(-301196260)] = AutoShapeType.RoundDiagonalCornerRectangle;
        map[StringTable.GetString(-301196281)] = AutoShapeType.SnipRoundSingleCornerRectangle;
        map[StringTable.GetString(-301196181)] = AutoShapeType.SnipSingleCornerRectangle;
        map[StringTable.GetString(-301196197)] = AutoShapeType.SnipSameSideCornerRectangle;
        map[StringTable.GetString(-301196209)] = AutoShapeType.SnipDiagonalCornerRectangle;
        map[StringTable.GetString(-301195853)] = AutoShapeType.Plaque;
        map[StringTable.GetString(-301244156)] = AutoShapeType.Oval;
        map[StringTable.GetString(-301195858)] = AutoShapeType.Teardrop;
        map[StringTable.GetString(-301195873)] = AutoShapeType.HomePlate;
        map[StringTable.GetString(-301309006)] = AutoShapeType.Chevron;
        map[StringTable.GetString(-301195889)] = AutoShapeType.PieWedge;
        map[StringTable.GetString(-301083123)] = AutoShapeType.Pie;
        map[StringTable.GetString(-301195784)] = AutoShapeType.BlockArc;
        map[StringTable.GetString(-301195799)] = AutoShapeType.Donut;
        map[StringTable.GetString(-301195803)] = AutoShapeType.NoSymbol;
        // Block arrows, the arrow callouts, and then bent, U-turn, circular and curved arrows,
        // ending with SwooshArrow.
        map[StringTable.GetString(-301195819)] = AutoShapeType.RightArrow;
        map[StringTable.GetString(-301195836)] = AutoShapeType.LeftArrow;
        map[StringTable.GetString(-301195980)] = AutoShapeType.UpArrow;
        map[StringTable.GetString(-301195994)] = AutoShapeType.DownArrow;
        map[StringTable.GetString(-301196010)] = AutoShapeType.StripedRightArrow;
        map[StringTable.GetString(-301195906)] = AutoShapeType.NotchedRightArrow;
        map[StringTable.GetString(-301195930)] = AutoShapeType.BentUpArrow;
        map[StringTable.GetString(-301195948)] = AutoShapeType.LeftRightArrow;
        map[StringTable.GetString(-301198657)] = AutoShapeType.UpDownArrow;
        map[StringTable.GetString(-301198675)] = AutoShapeType.LeftUpArrow;
        map[StringTable.GetString(-301198701)] = AutoShapeType.LeftRightUpArrow;
        map[StringTable.GetString(-301198716)] = AutoShapeType.QuadArrow;
        map[StringTable.GetString(-301198604)] = AutoShapeType.LeftArrowCallout;
        map[StringTable.GetString(-301198627)] = AutoShapeType.RightArrowCallout;
        map[StringTable.GetString(-301198651)] = AutoShapeType.UpArrowCallout;
        map[StringTable.GetString(-301198808)] = AutoShapeType.DownArrowCallout;
        map[StringTable.GetString(-301198831)] = AutoShapeType.LeftRightArrowCallout;
        map[StringTable.GetString(-301198723)] = AutoShapeType.UpDownArrowCallout;
        map[StringTable.GetString(-301198748)] = AutoShapeType.QuadArrowCallout;
        map[StringTable.GetString(-301198771)] = AutoShapeType.BentArrow;
        map[StringTable.GetString(-301198403)] = AutoShapeType.UTurnArrow;
        map[StringTable.GetString(-301198420)] = AutoShapeType.CircularArrow;
        map[StringTable.GetString(-301198448)] = AutoShapeType.LeftCircularArrow;
        map[StringTable.GetString(-301198344)] = AutoShapeType.LeftRightCircularArrow;
        map[StringTable.GetString(-301198373)] = AutoShapeType.CurvedRightArrow;
        map[StringTable.GetString(-301198388)] = AutoShapeType.CurvedLeftArrow;
        map[StringTable.GetString(-301198538)] = AutoShapeType.CurvedUpArrow;
        map[StringTable.GetString(-301198566)] = AutoShapeType.CurvedDownArrow;
        map[StringTable.GetString(-301198580)] = AutoShapeType.SwooshArrow;
        // Solid and symbol shapes come next, followed by frames, the stripe, chord and arc shapes,
        // and then brackets and braces.
        map[StringTable.GetString(-301309238)] = AutoShapeType.Cube;
        map[StringTable.GetString(-301309469)] = AutoShapeType.Can;
        map[StringTable.GetString(-301198478)] = AutoShapeType.LightningBolt;
        map[StringTable.GetString(-301198490)] = AutoShapeType.Heart;
        map[StringTable.GetString(-301309479)] = AutoShapeType.Sun;
        map[StringTable.GetString(-301198510)] = AutoShapeType.Moon;
        map[StringTable.GetString(-301198513)] = AutoShapeType.SmileyFace;
        map[StringTable.GetString(-301199170)] = AutoShapeType.Explosion1;
        map[StringTable.GetString(-301199199)] = AutoShapeType.Explosion2;
        map[StringTable.GetString(-301199212)] = AutoShapeType.FoldedCorner;
        map[StringTable.GetString(-301154242)] = AutoShapeType.Bevel;
        map[StringTable.GetString(-301242167)] = AutoShapeType.Frame;
        map[StringTable.GetString(-301199111)] = AutoShapeType.HalfFrame;
        map[StringTable.GetString(-301199127)] = AutoShapeType.L_Shape;
        map[StringTable.GetString(-301199132)] = AutoShapeType.DiagonalStripe;
        map[StringTable.GetString(-301199157)] = AutoShapeType.Chord;
        map[StringTable.GetString(-301199161)] = AutoShapeType.Arc;
        map[StringTable.GetString(-301199299)] = AutoShapeType.LeftBracket;
        map[StringTable.GetString(-301199325)] = AutoShapeType.RightBracket;
        map[StringTable.GetString(-301199344)] = AutoShapeType.LeftBrace;
        map[StringTable.GetString(-301199360)] = AutoShapeType.RightBrace;
        map[StringTable.GetString(-301199241)] = AutoShapeType.DoubleBracket;
        map[StringTable.GetString(-301199259)] = AutoShapeType.DoubleBrace;
        // Connector shapes. The enum names here are not one uniform numbered series:
        // ElbowConnector and CurvedConnector sit among the numbered BentConnector and
        // CurvedConnector members.
        map[StringTable.GetString(-301199275)] = AutoShapeType.StraightConnector;
        map[StringTable.GetString(-301198916)] = AutoShapeType.BentConnector2;
        map[StringTable.GetString(-301198937)] = AutoShapeType.ElbowConnector;
        map[StringTable.GetString(-301198966)] = AutoShapeType.BentConnector4;
        map[StringTable.GetString(-301198851)] = AutoShapeType.BentConnector5;
        map[StringTable.GetString(-301198880)] = AutoShapeType.CurvedConnector2;
        map[StringTable.GetString(-301198903)] = AutoShapeType.CurvedConnector;
        map[StringTable.GetString(-301199054)] = AutoShapeType.CurvedConnector4;
        map[StringTable.GetString(-301199077)] = AutoShapeType.CurvedConnector5;
        // Line callouts come in four families (no border, accent bar, border, and border with
        // accent bar), each with members numbered 2 to 4. Shaped callouts and Cloud follow.
        map[StringTable.GetString(-301199092)] = AutoShapeType.LineCalloutNoBorder2;
        map[StringTable.GetString(-301198979)] = AutoShapeType.LineCalloutNoBorder3;
        map[StringTable.GetString(-301198994)] = AutoShapeType.LineCalloutNoBorder4;
        map[StringTable.GetString(-301199009)] = AutoShapeType.LineCalloutWithAccentBar2;
        map[StringTable.GetString(-301199038)] = AutoShapeType.LineCalloutWithAccentBar3;
        map[StringTable.GetString(-301197643)] = AutoShapeType.LineCalloutWithAccentBar4;
        map[StringTable.GetString(-301197672)] = AutoShapeType.LineCalloutWithBorder2;
        map[StringTable.GetString(-301197693)] = AutoShapeType.LineCalloutWithBorder3;
        map[StringTable.GetString(-301197578)] = AutoShapeType.LineCalloutWithBorder4;
        map[StringTable.GetString(-301197607)] = AutoShapeType.LineCalloutWithBorderAndAccentBar2;
        map[StringTable.GetString(-301197626)] = AutoShapeType.LineCalloutWithBorderAndAccentBar3;
        map[StringTable.GetString(-301197789)] = AutoShapeType.LineCalloutWithBorderAndAccentBar4;
        map[StringTable.GetString(-301197816)] = AutoShapeType.RectangularCallout;
        map[StringTable.GetString(-301197711)] = AutoShapeType.RoundedRectangularCallout;
        map[StringTable.GetString(-301197731)] = AutoShapeType.OvalCallout;
        map[StringTable.GetString(-301197381)] = AutoShapeType.CloudCallout;
        map[StringTable.GetString(-301197400)] = AutoShapeType.Cloud;
        // Ribbons, scrolls, the two wave shapes and Cross.
        map[StringTable.GetString(-301150561)] = AutoShapeType.DownRibbon;
        map[StringTable.GetString(-301197404)] = AutoShapeType.UpRibbon;
        map[StringTable.GetString(-301197418)] = AutoShapeType.CurvedDownRibbon;
        map[StringTable.GetString(-301197318)] = AutoShapeType.CurvedUpRibbon;
        map[StringTable.GetString(-301197331)] = AutoShapeType.LeftRightRibbon;
        map[StringTable.GetString(-301197353)] = AutoShapeType.VerticalScroll;
        map[StringTable.GetString(-301197510)] = AutoShapeType.HorizontalScroll;
        map[StringTable.GetString(-301190696)] = AutoShapeType.Wave;
        map[StringTable.GetString(-301197533)] = AutoShapeType.DoubleWave;
        map[StringTable.GetString(-301302263)] = AutoShapeType.Cross;
        // Flowchart symbols, from FlowChartProcess through FlowChartOffpageConnector.
        map[StringTable.GetString(-301197550)] = AutoShapeType.FlowChartProcess;
        map[StringTable.GetString(-301197445)] = AutoShapeType.FlowChartDecision;
        map[StringTable.GetString(-301197469)] = AutoShapeType.FlowChartData;
        map[StringTable.GetString(-301197496)] = AutoShapeType.FlowChartPredefinedProcess;
        map[StringTable.GetString(-301198161)] = AutoShapeType.FlowChartInternalStorage;
        map[StringTable.GetString(-301198200)] = AutoShapeType.FlowChartDocument;
        map[StringTable.GetString(-301198096)] = AutoShapeType.FlowChartMultidocument;
        map[StringTable.GetString(-301198125)] = AutoShapeType.FlowChartTerminator;
        map[StringTable.GetString(-301198279)] = AutoShapeType.FlowChartPreparation;
        map[StringTable.GetString(-301198298)] = AutoShapeType.FlowChartManualInput;
        map[StringTable.GetString(-301198333)] = AutoShapeType.FlowChartManualOperation;
        map[StringTable.GetString(-301198228)] = AutoShapeType.FlowChartConnector;
        map[StringTable.GetString(-301198261)] = AutoShapeType.FlowChartCard;
        map[StringTable.GetString(-301197904)] = AutoShapeType.FlowChartPunchedTape;
        map[StringTable.GetString(-301197923)] = AutoShapeType.FlowChartSummingJunction;
        map[StringTable.GetString(-301197826)] = AutoShapeType.FlowChartOr;
        map[StringTable.GetString(-301197844)] = AutoShapeType.FlowChartCollate;
        map[StringTable.GetString(-301197867)] = AutoShapeType.FlowChartSort;
        map[StringTable.GetString(-301198023)] = AutoShapeType.FlowChartExtract;
        map[StringTable.GetString(-301198046)] = AutoShapeType.FlowChartMerge;
        map[StringTable.GetString(-301198059)] = AutoShapeType.FlowChartOfflineStorage;
        map[StringTable.GetString(-301197961)] = AutoShapeType.FlowChartStoredData;
        map[StringTable.GetString(-301197998)] = AutoShapeType.FlowChartSequentialAccessStorage;
        map[StringTable.GetString(-301176130)] = AutoShapeType.FlowChartMagneticDisk;
        map[StringTable.GetString(-301176166)] = AutoShapeType.FlowChartDirectAccessStorage;
        map[StringTable.GetString(-301176186)] = AutoShapeType.FlowChartDisplay;
        map[StringTable.GetString(-301176081)] = AutoShapeType.FlowChartDelay;
        map[StringTable.GetString(-301176110)] = AutoShapeType.FlowChartAlternateProcess;
        map[StringTable.GetString(-301176270)] = AutoShapeType.FlowChartOffpageConnector;
        // The action-button shapes, from BlankActionButton to MovieActionButton.
        map[StringTable.GetString(-301176302)] = AutoShapeType.BlankActionButton;
        map[StringTable.GetString(-301176198)] = AutoShapeType.HomeActionButton;
        map[StringTable.GetString(-301176221)] = AutoShapeType.HelpActionButton;
        map[StringTable.GetString(-301176236)] = AutoShapeType.InformationActionButton;
        map[StringTable.GetString(-301175882)] = AutoShapeType.ForwardNextActionButton;
        map[StringTable.GetString(-301175920)] = AutoShapeType.BackPreviousActionButton;
        map[StringTable.GetString(-301175823)] = AutoShapeType.EndActionButton;
        map[StringTable.GetString(-301175845)] = AutoShapeType.BeginningActionButton;
        map[StringTable.GetString(-301175865)] = AutoShapeType.ReturnActionButton;
        map[StringTable.GetString(-301176018)] = AutoShapeType.DocumentActionButton;
        map[StringTable.GetString(-301176053)] = AutoShapeType.SoundActionButton;
        map[StringTable.GetString(-301175949)] = AutoShapeType.MovieActionButton;
        // Gears, Funnel, the math operator shapes, the three tab shapes and the chart marker
        // shapes close the table.
        map[StringTable.GetString(-301175973)] = AutoShapeType.Gear6;
        map[StringTable.GetString(-301175977)] = AutoShapeType.Gear9;
        map[StringTable.GetString(-301128061)] = AutoShapeType.Funnel;
        map[StringTable.GetString(-301175997)] = AutoShapeType.MathPlus;
        map[StringTable.GetString(-301176644)] = AutoShapeType.MathMinus;
        map[StringTable.GetString(-301176660)] = AutoShapeType.MathMultiply;
        map[StringTable.GetString(-301176687)] = AutoShapeType.MathDivide;
        map[StringTable.GetString(-301176704)] = AutoShapeType.MathEqual;
        map[StringTable.GetString(-301176592)] = AutoShapeType.MathNotEqual;
        map[StringTable.GetString(-301176603)] = AutoShapeType.CornerTabs;
        map[StringTable.GetString(-301176620)] = AutoShapeType.SquareTabs;
        map[StringTable.GetString(-301176773)] = AutoShapeType.PlaqueTabs;
        map[StringTable.GetString(-301176790)] = AutoShapeType.ChartX;
        map[StringTable.GetString(-301176795)] = AutoShapeType.ChartStar;
        map[StringTable.GetString(-301176811)] = AutoShapeType.ChartPlus;
        // The caller owns the returned dictionary; ParseAutoShapeType stores it in autoShapeTypes
        // and only reads it after that.
        return map;
    }
}
