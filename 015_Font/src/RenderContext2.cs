/// <summary>
/// Mutable bag of rendering state exposed through get/set pairs. The constructor creates a fresh
/// instance for every object-valued member except label and data, which start null; width, height,
/// depth and scale start at 0. The transform is loaded with the six values 1,0,0,1,0,0, and the
/// coefficients get a four-element zero array. Each setter stores the reference it is given without
/// a null check. Each getter returns the stored object itself, so changing a returned object
/// changes this context's state.
/// </summary>
internal sealed class RenderContext2
{
    private StringCollection options;
    private FontInfo buffer;
    private string label;
    private StringLookup cache;
    private int width;
    private int height;
    private AffineMatrix transform;
    private CoordinateBuffer coefficients;
    private int depth;
    private ParameterSet parameters;
    private double scale;
    private RenderOptions filter;
    private StatisticsCollector statistics;
    private byte[] data;

    public RenderContext2()
    {
        options = new StringCollection();
        buffer = new FontInfo();
        cache = new StringLookup();
        transform = new AffineMatrix();
        coefficients = new CoordinateBuffer();
        parameters = new ParameterSet();
        filter = new RenderOptions();
        statistics = new StatisticsCollector();
        transform.fum(new double[] { 1.0, 0.0, 0.0, 1.0, 0.0, 0.0 });
        coefficients.SetValues(new double[4]);
    }

    public byte[] GetData()
    {
        return data;
    }

    public void SetData(byte[] data)
    {
        this.data = data;
    }

    public StringCollection GetOptions()
    {
        return options;
    }

    public void SetOptions(StringCollection options)
    {
        this.options = options;
    }

    public FontInfo GetBuffer()
    {
        return buffer;
    }

    public void SetBuffer(FontInfo buffer)
    {
        this.buffer = buffer;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string label)
    {
        this.label = label;
    }

    internal StringLookup GetCache()
    {
        return cache;
    }

    internal void SetCache(StringLookup cache)
    {
        this.cache = cache;
    }

    public int GetWidth()
    {
        return width;
    }

    public void SetWidth(int width)
    {
        this.width = width;
    }

    public int GetHeight()
    {
        return height;
    }

    public void SetHeight(int height)
    {
        this.height = height;
    }

    public AffineMatrix GetTransform()
    {
        return transform;
    }

    public void SetTransform(AffineMatrix transform)
    {
        this.transform = transform;
    }

    public CoordinateBuffer GetCoefficients()
    {
        return coefficients;
    }

    public void SetCoefficients(CoordinateBuffer coefficients)
    {
        this.coefficients = coefficients;
    }

    public int GetDepth()
    {
        return depth;
    }

    public void SetDepth(int depth)
    {
        this.depth = depth;
    }

    public ParameterSet GetParameters()
    {
        return parameters;
    }

    public void SetParameters(ParameterSet parameters)
    {
        this.parameters = parameters;
    }

    public double GetScale()
    {
        return scale;
    }

    public void SetScale(double scale)
    {
        this.scale = scale;
    }

    public RenderOptions GetFilter()
    {
        return filter;
    }

    public void SetFilter(RenderOptions filter)
    {
        this.filter = filter;
    }

    public StatisticsCollector GetStatistics()
    {
        return statistics;
    }

    public void SetStatistics(StatisticsCollector statistics)
    {
        this.statistics = statistics;
    }
}
