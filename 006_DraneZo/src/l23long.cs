/*
 * Holds several unrelated internal types that share no state with one another. ResourceLoader2
 * hands every member's work to a shared EmbeddedResourceLoader instance, passing a string key and
 * an argument array. ExportContext stores three node references and exposes them as output and
 * binding items. ScaleCalculator picks shrink factors for large bitmaps from their pixel volume
 * and from how many forced garbage collections have already run. DctTransform runs a
 * two-dimensional discrete cosine transform on one square block of grayscale values by matrix
 * multiplication, and the remaining classes are small data or formatting types built on base
 * classes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;

/// <summary>
/// Each member makes a single call on EmbeddedResourceLoader.GetInstance(), passing
/// GetResourceStream(), a key string and an argument array. acoj serves the void members and acrm
/// the returning ones, whose result is cast to the declared type, so the result acrm produces must
/// match that type. Instance members put `this` first in the array; static members pass only their
/// parameters, or null when they have none.
/// </summary>
internal sealed class ResourceLoader2
{
    /// <summary>
    /// Immutable pair: both fields are readonly and set only by the constructor.
    /// </summary>
    internal struct ResourceEntry
    {
        internal readonly string Name;

        internal readonly string Path;

        internal ResourceEntry(string name, string path)
        {
            this.Name = name;
            this.Path = path;
        }
    }

    private bool initialized;

    internal string[] ResourceNames;

    internal string productVersion;

    internal DateTime startDate;

    internal DateTime endDate;

    internal SettingsNode settings;

    /// <summary>
    /// Stays null until SetInstance is called, because static reference fields start as null.
    /// </summary>
    private static ResourceLoader2 instance;

    internal static ItemList<string> LoadedNames;

    internal static ItemList<string> PendingNames;

    internal static readonly ResourceEntry[] Entries;

    /// <summary>
    /// The runtime runs this once, before the first instance is created or any static member is
    /// used, so the keyed call happens ahead of every other member below.
    /// </summary>
    static ResourceLoader2()
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "18:P<V51#Y", null);
    }

    /// <summary>
    /// The array order (this, version, assembly, flag) is what the keyed call receives; reordering
    /// the parameters here changes which value lands in which slot.
    /// </summary>
    internal void WriteEventWithFlag(string pProductVersion, Assembly pAssembly, bool pIsTrial)
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "Jtf$7V51#W", new object[]{this, pProductVersion, pAssembly, pIsTrial});
    }

    internal void WriteEventWithAssembly(string pProductVersion, Assembly pAssembly)
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), ",GLs-V51#W", new object[]{this, pProductVersion, pAssembly});
    }

    internal static void LogStartup()
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "I%mC1V51#V", null);
    }

    private static Stream OpenResource(string name, Assembly assembly)
    {
        return (Stream)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "\\>#amV51\":", new object[]{name, assembly});
    }

    internal void WriteStreamEvent(Stream stream)
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "gS1I;V51\"8", new object[]{this, stream});
    }

    internal static SettingsNode LoadConfig()
    {
        return (SettingsNode)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), ")ks+%V51#$", null);
    }

    internal static SettingsNode LoadDefaultConfig()
    {
        return (SettingsNode)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "\\tYsoV51#\"", null);
    }

    internal bool Validate(Stream stream)
    {
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "h4g[=V51##", new object[]{this, stream});
    }

    internal static string ResolveName(string name)
    {
        return (string)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "fqP79V51#.", new object[]{name});
    }

    internal static bool IsMatch(string value, string pattern)
    {
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "RA-INV51#/", new object[]{value, pattern});
    }

    internal static bool IsMatchAny(string value, string pattern, string alternative)
    {
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "';D7rV51\"U", new object[]{value, pattern, alternative});
    }

    internal static bool VerifySignature(byte[] data, byte[] signature, string key)
    {
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "<hc@`V51\"j", new object[]{data, signature, key});
    }

    private static Stream OpenResourceWithFlag(string name, Assembly assembly, bool flag)
    {
        return (Stream)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "H(q(.V51\"p", new object[]{name, assembly, flag});
    }

    private static string GetResourcePath(string name, Assembly assembly)
    {
        return (string)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "-DI90V51\"l", new object[]{name, assembly});
    }

    private static string GetAssemblyName(Assembly assembly)
    {
        return (string)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "Z(n(gV51#d", new object[]{assembly});
    }

    private static Stream OpenAssemblyResource(Assembly assembly, string name)
    {
        return (Stream)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "aePW*V51#d", new object[]{assembly, name});
    }

    private static Stream OpenNamedStream(string name)
    {
        return (Stream)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "i1m'AV51#e", new object[]{name});
    }

    internal static ItemList<string> LoadNames(string source, string section)
    {
        return (ItemList<string>)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "rhH6_V51#b", new object[]{source, section});
    }

    private static XmlNodeList SelectNodes(string path)
    {
        return (XmlNodeList)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "d%dA1V51#s", new object[]{path});
    }

    internal static bool HasEntry(string name)
    {
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), ":nse[V51#s", new object[]{name});
    }

    /// <summary>
    /// Returns whatever SetInstance last stored, so it returns null before the first SetInstance
    /// call.
    /// </summary>
    private static ResourceLoader2 GetCurrent()
    {
        return instance;
    }

    internal static void SetInstance(ResourceLoader2 value)
    {
        instance = value;
    }
}

/// <summary>
/// Plain holder: the setters must run before GetFonts or the binding method, or those items wrap
/// null references.
/// </summary>
internal sealed class ExportContext : IResourceProvider
{
    private DataNode source;

    private ReportTarget target;

    private DataNode output;

    internal DataNode GetSource()
    {
        return this.source;
    }

    internal void SetSource(DataNode source)
    {
        this.source = source;
    }

    internal ReportTarget GetTarget()
    {
        return this.target;
    }

    internal void SetTarget(ReportTarget target)
    {
        this.target = target;
    }

    internal DataNode GetOutput()
    {
        return this.output;
    }

    internal void SetOutput(DataNode output)
    {
        this.output = output;
    }

    /// <summary>
    /// Returns a one-element array whose item pairs a StringTable key with the output node, viewed
    /// through IIdentifiable.
    /// </summary>
    public OutputItem[] GetFonts()
    {
        return new OutputItem[]{new OutputItem(StringTable.bcuv(516026686), (IIdentifiable)output)};
    }

    /// <summary>
    /// Builds exactly two items in a fixed order, source first and then target, each labelled by
    /// its own StringTable key.
    /// </summary>
    public BindingItem[] __nbbab0e82345cd3328f7d1545()
    {
        List<BindingItem> arrayList = new List<BindingItem>();
        arrayList.Add(new BindingItem(StringTable.bcuv(516026627), (IResourceProvider)source));
        arrayList.Add(new BindingItem(StringTable.bcuv(516026632), (IResourceProvider)target));
        return arrayList.ToArray();
    }
}

internal sealed partial class ScaleCalculator
{
    /// <summary>
    /// Counts forced collections made through TryCollectMemory. It is also the row index into
    /// scaleFactors, so it must stay in the range 0 to 3.
    /// </summary>
    internal int CollectionCount;

    /// <summary>
    /// When false, FitToBounds skips the table lookup and only applies its halving loop.
    /// </summary>
    internal bool UseAdaptiveScaling = true;

    /// <summary>
    /// Caps TryCollectMemory at three collections, which keeps CollectionCount within the four rows
    /// of scaleFactors.
    /// </summary>
    private int maxCollections = 3;

    /// <summary>
    /// Adaptive calls, with ao true, leave the size unchanged until at least this many collections
    /// have run.
    /// </summary>
    private int adaptiveThreshold = 2;

    /// <summary>
    /// Rows are indexed by collection count and columns by size class 0 to 3. Size class 4 is
    /// handled separately through maxDimension.
    /// </summary>
    private float[][] scaleFactors;

    /// <summary>
    /// Bounds of the size classes, measured in width × height × channels. A value strictly between
    /// two limits selects the class of the upper limit.
    /// </summary>
    private double smallSizeLimit = 1e7;

    private double mediumSizeLimit = 1e8;

    private double largeSizeLimit = 1e9;

    private double hugeSizeLimit = 1e11;

    private int depth;

    /// <summary>
    /// For size class 4, the factor is chosen so the longer side becomes this many pixels.
    /// </summary>
    private float maxDimension = 3000f;

    private ScaleCalculator()
    {
        // Row 0 is all 1, so nothing shrinks before the first collection. Each later row shrinks
        // harder, and column 0 is 1 in every row, so the smallest class is never scaled.
        scaleFactors = new float[4][];
        scaleFactors[0] = new float[4];
        scaleFactors[0][0] = 1f;
        scaleFactors[0][1] = 1f;
        scaleFactors[0][2] = 1f;
        scaleFactors[0][3] = 1f;
        scaleFactors[1] = new float[4];
        scaleFactors[1][0] = 1f;
        scaleFactors[1][1] = 0.7f;
        scaleFactors[1][2] = 0.5f;
        scaleFactors[1][3] = 0.15f;
        scaleFactors[2] = new float[4];
        scaleFactors[2][0] = 1f;
        scaleFactors[2][1] = 0.5f;
        scaleFactors[2][2] = 0.3f;
        scaleFactors[2][3] = 0.1f;
        scaleFactors[3] = new float[4];
        scaleFactors[3][0] = 1f;
        scaleFactors[3][1] = 0.3f;
        scaleFactors[3][2] = 0.15f;
        scaleFactors[3][3] = 0.1f;
    }

    /// <summary>
    /// With the default int.MinValue, no count can be ≤ the limit, so the throw in
    /// ComputeScaleWithOptions never fires unless a caller raises this value.
    /// </summary>
    internal static int MemoryLimit = int.MinValue;

    /// <summary>
    /// Makes the memory-limit check apply to adaptive calls too.
    /// </summary>
    internal static bool ForceScaling = false;

    /// <summary>
    /// Overrides the table: any call that reaches the scaling branch gets a flat factor of 0.5.
    /// </summary>
    internal static bool DisableScaling = false;

    public static ScaleCalculator FromProvider(IPropertyTable provider)
    {
        return provider.__nce7cd642c2dbaf38d94bf69a();
    }

    public static ScaleCalculator Create()
    {
        return new ScaleCalculator();
    }

    /// <summary>
    /// Enter and Exit must be called in pairs; IsReentrant reports true while any Enter is still
    /// unmatched.
    /// </summary>
    internal void Enter()
    {
        depth++;
    }

    internal void Exit()
    {
        depth--;
    }

    internal bool IsReentrant()
    {
        return depth > 0;
    }

    /// <summary>
    /// OutOfMemoryException always counts. ArgumentException and OverflowException count only when
    /// their full ToString text contains a particular StringTable string; all other exceptions
    /// return false.
    /// </summary>
    internal static bool IsMemoryException(Exception e)
    {
        if (e is OutOfMemoryException)
        {
            return true;
        }
        if (((e is System.ArgumentException) || (e is OverflowException)))
        {
            // ToString includes the type name, the message and the stack trace, so the search
            // covers all three.
            return e.ToString().IndexOf(StringTable.bcuv(516436983)) >= 0;
        }
        return false;
    }

    /// <summary>
    /// Returns LimitReached without collecting once maxCollections is hit, so callers know retrying
    /// will not free more memory.
    /// </summary>
    internal CollectResult TryCollectMemory()
    {
        if (CollectionCount >= maxCollections)
        {
            return CollectResult.LimitReached;
        }
        GC.Collect();
        // The first collection queues finalizable objects. Waiting lets their finalizers run, and
        // the second collection then reclaims those objects.
        GC.WaitForPendingFinalizers();
        GC.Collect();
        CollectionCount++;
        return CollectResult.Collected;
    }

    public static Bitmap CreateBitmap(int width, int height)
    {
        return new Bitmap(width, height);
    }

    public static Bitmap CreateBitmapWithFormat(int width, int height, PixelFormat format)
    {
        return new Bitmap(width, height, format);
    }

    internal void ComputeScale(int a, int b, int c, out int d, out int e, out float f)
    {
        ComputeScaleWithOptions(a, b, c, out d, out e, out f, false);
    }

    /// <summary>
    /// Outputs d and e are the scaled width and height, and f is the factor applied to both. c is
    /// the channel count used only in the volume estimate.
    /// </summary>
    internal void ComputeScaleWithOptions(int a, int b, int c, out int d, out int e, out float f, bool ao)
    {
        // Throws only when MemoryLimit has been raised to at least CollectionCount, and the call
        // is non-adaptive or ForceScaling is set. For example, with MemoryLimit = 0 and no
        // collections yet, a non-adaptive call throws.
        if ((!ao || ForceScaling) && CollectionCount <= MemoryLimit)
        {
            throw new OutOfMemoryException(StringTable.bcuv(516436929));
        }
        // Multiplying as doubles avoids int overflow. For example, 40000 × 40000 × 3 is 4.8e9, far
        // beyond int.MaxValue.
        double num1 = (double)a * (double)b * c;
        int num2;
        // For example, 2000 × 2000 × 3 = 1.2e7 lies between 1e7 and 1e8, so it falls in class 1.
        if (num1 < smallSizeLimit)
        {
            num2 = 0;
        }
        else if ((num1 > smallSizeLimit) && (num1 < mediumSizeLimit))
        {
            num2 = 1;
        }
        else if ((num1 > mediumSizeLimit) && (num1 < largeSizeLimit))
        {
            num2 = 2;
        }
        else if ((num1 > largeSizeLimit) && (num1 < hugeSizeLimit))
        {
            num2 = 3;
        }
        else
        {
            // Class 4 also catches any volume exactly equal to one of the limits, because none of
            // the strict comparisons above holds for it.
            num2 = 4;
        }
        // Non-adaptive calls always scale. Adaptive calls scale only once CollectionCount has
        // reached adaptiveThreshold (2); before that, they keep factor 1.
        if (!ao || (CollectionCount >= adaptiveThreshold))
        {
            if (DisableScaling)
            {
                f = 0.5f;
            }
            else
            {
                if (num2 < 4)
                {
                    // Continuing the 2000 × 2000 × 3 example after two collections:
                    // scaleFactors[2][1] = 0.5, giving an output of 1000 × 1000.
                    f = scaleFactors[CollectionCount][num2];
                }
                else if (a > b)
                {
                    // For example, 400000 × 100000 × 3 = 1.2e11 is class 4, so f = 3000 / 400000 =
                    // 0.0075, giving 3000 × 750.
                    f = maxDimension / (float)a;
                }
                else
                {
                    f = maxDimension / (float)b;
                }
            }
        }
        else
        {
            // Leaves the size as it is.
            f = 1;
        }
        // The int casts truncate toward zero, so 999.9 becomes 999.
        d = (int)(a * f);
        e = (int)(b * f);
    }

    /// <summary>
    /// ds_ and e are a width and height in units of 72 per inch, converted with resolutions b1 and
    /// c. They come back in the same units, shrunk to fit the budget. b1 or c equal to zero makes
    /// the final divisions yield infinity or NaN.
    /// </summary>
    public void FitToBounds(IElement a, double b1, double c, ref double ds_, ref double e)
    {
        // When the style lookup returns null, ds_ and e are left exactly as passed in.
        if (a.GetStyle2().__naedcb5249b0d7c252f5f9930() == null)
        {
            return;
        }
        // Pixel budget: the product of 842 and 595, each scaled by AngleHelper.gdtk and divided by
        // 72. Integer arithmetic multiplies first and then truncates each dimension.
        int num1 = (842 * AngleHelper.gdtk / 72) * (595 * AngleHelper.gdtk / 72);
        // For example, 1000 units at b1 = 144 becomes 2000 pixels.
        ds_ = (ds_ * b1) / 72;
        e = (e * c) / 72;
        // Each pass halves both sides, which quarters the area and keeps the aspect ratio, until
        // the area is within the budget.
        while ((ds_ * e) > num1)
        {
            ds_ = ds_ / 2;
            e = e / 2;
        }
        if (UseAdaptiveScaling)
        {
            int num2;
            int num3;
            float single;
            // Runs as an adaptive call with 3 channels, so nothing shrinks further until two
            // collections have happened.
            ComputeScaleWithOptions((int)ds_, (int)e, 3, out num2, out num3, out single, true);
            // Takes the truncated integer size only when it actually shrinks; a factor of 1 keeps
            // the non-truncated values.
            if (single < 1f)
            {
                ds_ = num2;
                e = num3;
            }
        }
        // Converts back from pixels to the caller's units.
        ds_ = (ds_ * 72) / b1;
        e = (e * 72) / c;
    }
}

/// <summary>
/// Immutable after construction, since every setter is private. The target and converter may be
/// null, but both types are required.
/// </summary>
internal sealed class Binding : BindingBase
{
    private object target;

    private Type sourceType;

    private Type targetType;

    private ScalarStyle converter;

    public Binding(object a, Type b, Type c, ScalarStyle d)
    {
        SetTarget(a);
        // Validation happens in order, so a null source type throws before the target type and
        // converter are stored.
        if (b == null)
        {
            throw new ArgumentNullException(StringTable.bcuv(517142639));
        }
        SetSourceType(b);
        if (c == null)
        {
            throw new ArgumentNullException(StringTable.bcuv(517142644));
        }
        SetTargetType(c);
        SetConverter(d);
    }

    [SpecialName]
    public object Target()
    {
        return target;
    }

    private void SetTarget(object a)
    {
        target = a;
    }

    [SpecialName]
    public Type SourceType()
    {
        return sourceType;
    }

    private void SetSourceType(Type a)
    {
        sourceType = a;
    }

    [SpecialName]
    public Type TargetType()
    {
        return targetType;
    }

    private void SetTargetType(Type a)
    {
        targetType = a;
    }

    [SpecialName]
    public ScalarStyle Converter()
    {
        return converter;
    }

    private void SetConverter(ScalarStyle a)
    {
        converter = a;
    }
}

/// <summary>
/// A token that carries one chunk index parsed from text and applies it to a content context.
/// </summary>
internal sealed class NumericToken : TokenBase
{
    /// <summary>
    /// -1 marks no index, and WriteTo ignores it.
    /// </summary>
    private int chunkIndex = -1;

    public NumericToken()
        : base()
    {
    }

    [SpecialName]
    public override string GetDisplayName()
    {
        return StringTable.bcuv(516492688);
    }

    public int GetChunkIndex()
    {
        return chunkIndex;
    }

    public void SetChunkIndex(int a)
    {
        chunkIndex = a;
    }

    public override int ParseHeader(string source)
    {
        // Drops the first two characters and the last one. For example, "xy42z" gives Substring(2,
        // 2) = "42", so the index is 42. Text of length 3 leaves an empty string, so int.Parse
        // throws FormatException; shorter text throws ArgumentOutOfRangeException.
        chunkIndex = int.Parse(source.Substring(2, source.Length - 1 - 2));
        return 0;
    }

    /// <summary>
    /// The bounds check against the target's array length skips -1 and any index past the end
    /// instead of passing it on.
    /// </summary>
    public override void WriteTo(ContentContext target)
    {
        if ((chunkIndex > -1) && (chunkIndex < target.__n9d981465af007abcb6d4fce0().__na1de7d3e6ea6ebfb746f4729().__nc43a14625dcb8d8baaf2fe4f()
            .Length))
        {
            target.__n9d981465af007abcb6d4fce0().__n227e0b1383f918a37f332666(chunkIndex);
        }
    }

    /// <summary>
    /// Substitutes the formatted index for a placeholder in a template string and prefixes cdri.
    /// </summary>
    public override string ToString()
    {
        string str = __n457d52d3ac16a51b292adebc(chunkIndex, cdrk);
        return (cdri + StringTable.bcuv(516492774).Replace((StringTable.bcuv(516003264)), str));
    }
}

/// <summary>
/// Format ignores its argument and returns an empty string for any input, including null.
/// </summary>
internal sealed class NullTextFormatter : FormatterBase
{
    public string Format(FormatSource a)
    {
        return string.Empty;
    }
}

internal sealed class ScaleField : FieldBase
{
    /// <summary>
    /// djcj runs after the base constructor, so the base state is ready before the field
    /// initialises itself.
    /// </summary>
    public ScaleField(IServiceLocator a, FieldDefinition b, IDataSource2 c)
        : base(a, b, c)
    {
        djcj();
    }

    protected override string GetKeyName()
    {
        return StringTable.bcuv(515998045);
    }

    /// <summary>
    /// Derives djcb from the key name by passing it through NumberParser.bxzb and then
    /// NumberFactory.cmhy.
    /// </summary>
    protected override void __n8add14cd07c8f0b4b8916130()
    {
        djcb = NumberFactory.cmhy(NumberParser.bxzb(GetKeyName()));
    }
}

/// <summary>
/// Defaults to radius 50 and tolerance 0.1.
/// </summary>
internal sealed class Shape : ShapeBase
{
    internal float radius = 50;

    internal float tolerance = 0.1f;

    public Shape()
    {
    }

    public Shape(float a)
    {
        radius = a;
    }

    public Shape(float a, float b)
    {
        radius = a;
        bhcs = b;
    }

    /// <summary>
    /// Parameter order is radius, base value bhcs, then tolerance, which differs from the order of
    /// the assignments below.
    /// </summary>
    public Shape(float a, float b, float c)
    {
        radius = a;
        tolerance = c;
        bhcs = b;
    }

    public float GetRadius()
    {
        return radius;
    }

    public void SetRadius(float a)
    {
        radius = a;
    }

    public float GetTolerance()
    {
        return tolerance;
    }

    public void SetTolerance(float a)
    {
        tolerance = a;
    }

    /// <summary>
    /// Copies the base state through one base routine, then the three fields declared here, onto an
    /// existing Shape.
    /// </summary>
    internal void __n8eddc117f0dbc05ef2405424(Shape a)
    {
        base.__n8eddc117f0dbc05ef2405424(a);
        a.radius = radius;
        a.tolerance = tolerance;
        a.fdzk = fdzk;
    }

    /// <summary>
    /// Same field copy as above, but the base state goes through the other base routine.
    /// </summary>
    internal void CopyStateToTyped(Shape a)
    {
        base.__ncf3d6b866a61ed0bcb6cb2dd(a);
        a.radius = radius;
        a.tolerance = tolerance;
        a.fdzk = fdzk;
    }

    /// <summary>
    /// Builds a fresh Shape and fills it as the first copy method does.
    /// </summary>
    public override ShapeBase Clone()
    {
        Shape _item = new Shape();
        base.__n8eddc117f0dbc05ef2405424(_item);
        _item.radius = radius;
        _item.tolerance = tolerance;
        _item.fdzk = fdzk;
        return _item;
    }

    /// <summary>
    /// Builds a fresh Shape and fills it as CopyStateToTyped does.
    /// </summary>
    public override object __nd5649dcea597cd3d2ac55f54()
    {
        Shape a = new Shape();
        base.__ncf3d6b866a61ed0bcb6cb2dd(a);
        a.radius = radius;
        a.tolerance = tolerance;
        a.fdzk = fdzk;
        return a;
    }
}

/// <summary>
/// Works on a single square block. Multiply takes every loop bound from its left operand, so values
/// must be at least blockSize × blockSize, and the coefficients come out blockSize × blockSize.
/// </summary>
internal sealed class DctTransform
{
    private readonly int width;

    private readonly int height;

    private readonly int blockSize;

    private int[,] pixels;

    private double[,] values;

    private double[,] coefficients;

    private double[,] reconstructed;

    private double[,] dctMatrix;

    private readonly Bitmap image;

    /// <summary>
    /// Takes the size from the bitmap and reads its gray levels at once.
    /// </summary>
    public DctTransform(Bitmap a, int b)
    {
        image = a;
        width = a.Width;
        height = a.Height;
        blockSize = b;
        LoadPixels();
    }

    /// <summary>
    /// The input array is kept as pixels, and a double copy is made as the transform input.
    /// </summary>
    public DctTransform(int[,] a, int b)
    {
        pixels = a;
        width = a.GetLength(0);
        height = a.GetLength(1);
        values = new double[width, height];
        for (int i = 0; i <= (width - 1); i++)
        {
            for (int j = 0; j <= (height - 1); j++)
            {
                values[i, j] = a[i, j];
            }
        }
        blockSize = b;
    }

    /// <summary>
    /// Starts from existing coefficients, so only InverseTransform and ToIntMatrix are usable;
    /// values stays null.
    /// </summary>
    public DctTransform(double[,] a)
    {
        coefficients = a;
        width = a.GetLength(0);
        height = a.GetLength(1);
    }

    /// <summary>
    /// Arrays are indexed [x, y], while GetPixel is called column-first with (j, i).
    /// </summary>
    private void LoadPixels()
    {
        pixels = new int[width, height];
        values = new double[width, height];
        Bitmap image = this.image;
        for (int i = 0; i < image.Height; i++)
        {
            for (int j = 0; j < image.Width; j++)
            {
                Color c = image.GetPixel(j, i);
                // Gray level is the channel mean, truncated. For example, pure red (255, 0, 0)
                // gives 85.
                pixels[j, i] = (int)(((c.R + c.G) + c.B) / 3.0);
                values[j, i] = pixels[j, i];
            }
        }
    }

    /// <summary>
    /// Computes D·X·Dᵀ with D the DCT basis matrix, transforming rows and columns in one pass.
    /// </summary>
    public void ForwardTransform()
    {
        double[,] C = new double[width, height];
        coefficients = new double[width, height];
        dctMatrix = new double[width, height];
        dctMatrix = CreateDctMatrix(blockSize);
        C = Multiply(dctMatrix, values);
        coefficients = Multiply(C, Transpose(dctMatrix));
    }

    /// <summary>
    /// D is orthonormal, so its inverse is its transpose: this computes Dᵀ·C·D to undo
    /// ForwardTransform.
    /// </summary>
    public void InverseTransform()
    {
        double[,] C = new double[width, height];
        reconstructed = new double[width, height];
        dctMatrix = new double[width, height];
        dctMatrix = Transpose(CreateDctMatrix(blockSize));
        C = Multiply(dctMatrix, coefficients);
        reconstructed = Multiply(C, Transpose(dctMatrix));
    }

    /// <summary>
    /// Row u holds the u-th cosine basis vector sampled at N points. With π taken as 3.14159, the
    /// matrix is only approximately orthonormal.
    /// </summary>
    private static double[,] CreateDctMatrix(int a)
    {
        int x, u;
        int N = a;
        double[,] C = new double[N, N];
        for (x = 0; x <= (N - 1); x++)
        {
            // Row 0 is constant. For N = 8, each entry is √(1/8) ≈ 0.3536, which gives it unit
            // length.
            C[0, x] = Math.Sqrt((1.0) / N);
        }
        double c = Math.Sqrt((2.0) / N);
        double v = 2 * N;
        for (x = 0; x <= (N - 1); x++)
        {
            for (u = 1; u <= (N - 1); u++)
            {
                // Rows 1 and up use the scale √(2/N), which is 0.5 for N = 8, to give each row
                // unit length.
                C[u, x] = c * Math.Cos((2 * x + 1) * u * 3.14159 / v);
            }
        }
        return C;
    }

    /// <summary>
    /// Plain triple loop, O(n³) in the block size. Both operands must be square and of the same
    /// size for the indexing to stay in bounds.
    /// </summary>
    private static double[,] Multiply(double[,] a, double[,] b)
    {
        int i, j, k;
        double sum;
        int s = a.GetLength(0);
        int v = s;
        int c = s;
        double[,] temp = new double[c, v];
        for (i = 0; i <= (c - 1); i++)
        {
            for (j = 0; j <= (v - 1); j++)
            {
                // Pumps the Windows Forms message queue for every output element so the UI keeps
                // responding during long multiplications.
                System.Windows.Forms.Application.DoEvents();
                sum = 0;
                for (k = 0; k <= (c - 1); k++)
                {
                    sum += a[i, k] * b[k, j];
                }
                temp[i, j] = sum;
            }
        }
        return temp;
    }

    /// <summary>
    /// The result keeps the input's dimensions, so only square matrices, such as the DCT matrix,
    /// are passed in.
    /// </summary>
    private static double[,] Transpose(double[,] a)
    {
        int i, j;
        int N = a.GetLength(0);
        int c = a.GetLength(1);
        double[,] temp = new double[a.GetLength(0), a.GetLength(1)];
        for (i = 0; i <= (c - 1); i++)
        {
            for (j = 0; j <= (N - 1); j++)
            {
                temp[j, i] = a[i, j];
            }
        }
        return temp;
    }

    /// <summary>
    /// Casts truncate toward zero, so -3.7 becomes -3. The result is sized width × height, while
    /// only the coefficient area is filled.
    /// </summary>
    public int[,] ToIntMatrix()
    {
        int i, j;
        int m = coefficients.GetLength(0);
        int n = coefficients.GetLength(1);
        int[,] c = new int[width, height];
        for (i = 0; i <= (m - 1); i++)
        {
            for (j = 0; j <= (n - 1); j++)
            {
                c[i, j] = (int)coefficients[i, j];
            }
        }
        return c;
    }
}
