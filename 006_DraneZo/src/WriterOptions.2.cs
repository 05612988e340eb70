/*
 * Mutable set of image-writing settings with plain getters and setters; only SetQuality checks its
 * input. Every boolean starts true except tiled, and width, height, depth, offset and stride start
 * at zero. The five string dictionaries are created for each instance and exposed only through
 * getters, so callers fill them in place.
 */
using System.Collections.Generic;


internal sealed class WriterOptions
{
    /// <summary>
    /// Nothing runs here; all defaults come from the field initializers.
    /// </summary>
    public WriterOptions()
    {
    }

    public bool GetSmoothing() => smoothing;

    public void SetSmoothing(bool value)
    {
        smoothing = value;
    }

    public bool GetDithering() => dithering;

    public void SetDithering(bool value)
    {
        dithering = value;
    }

    public int GetWidth() => width;

    public void SetWidth(int value)
    {
        width = value;
    }

    public int GetHeight() => height;

    public void SetHeight(int value)
    {
        height = value;
    }

    public int GetDepth() => depth;

    public void SetDepth(int value)
    {
        depth = value;
    }

    public bool GetInterlaced() => interlaced;

    public void SetInterlaced(bool value)
    {
        interlaced = value;
    }

    public bool GetProgressive() => progressive;

    public void SetProgressive(bool value)
    {
        progressive = value;
    }

    public bool GetTransparent() => transparent;

    public void SetTransparent(bool value)
    {
        transparent = value;
    }

    public bool GetGrayscale() => grayscale;

    public void SetGrayscale(bool value)
    {
        grayscale = value;
    }

    public bool GetReversible() => reversible;

    public void SetReversible(bool value)
    {
        reversible = value;
    }

    public bool GetPremultiplied() => premultiplied;

    public void SetPremultiplied(bool value)
    {
        premultiplied = value;
    }

    public bool GetOptimized() => optimized;

    public void SetOptimized(bool value)
    {
        optimized = value;
    }

    public bool GetTiled() => tiled;

    public void SetTiled(bool value)
    {
        tiled = value;
    }

    public bool GetStrict() => strict;

    public void SetStrict(bool value)
    {
        strict = value;
    }

    public bool GetVerbose() => verbose;

    public void SetVerbose(bool value)
    {
        verbose = value;
    }

    public int GetOffset() => offset;

    public void SetOffset(int value)
    {
        offset = value;
    }

    public int GetStride() => stride;

    public void SetStride(int value)
    {
        stride = value;
    }

    /// <summary>
    /// The payload array is stored and returned as the same reference, so later changes made by the
    /// caller show through.
    /// </summary>
    public byte[] GetPayload() => payload;

    public void SetPayload(byte[] value)
    {
        payload = value;
    }

    public string GetTitle() => title;

    public void SetTitle(string value)
    {
        title = value;
    }

    public string GetPrefix() => prefix;

    public void SetPrefix(string value)
    {
        prefix = value;
    }

    /// <summary>
    /// The dictionaries have no setters, so every getter returns the instance created at
    /// construction.
    /// </summary>
    public Dictionary<string, string> GetHeaders() => headers;

    public Dictionary<string, string> GetMetadata() => metadata;

    public Dictionary<string, string> GetAliases() => aliases;

    public Dictionary<string, string> GetParameters() => parameters;

    public Dictionary<string, string> GetMappings() => mappings;

    public int GetQuality() => quality;

    public void SetQuality(int value)
    {
        // Accepts 0 through 100 inclusive. A value of 100 is stored, while 101 or -1 throws
        // ArgumentException and leaves the previous value (95 by default) in place.
        if (value < 0 || value > 100)
        {
            string msg = StringTable5.Lookup(-844755475);

			throw new System.ArgumentException(msg);
        }
        quality = value;
    }

	/// <summary>
	/// The default of 95 lies inside the range that SetQuality enforces.
	/// </summary>
	private int quality = 95;
	private bool smoothing = true;
	private bool dithering = true;
	private int width;
	private int height;
	private int depth;
	private bool interlaced = true;
	private int offset;
	private int stride;
	private bool progressive = true;
	private bool transparent = true;
	private bool grayscale = true;
	private bool reversible = true;
	private bool premultiplied = true;
	private bool optimized = true;
	/// <summary>
	/// tiled is the only flag left false by default.
	/// </summary>
	private bool tiled;
	private bool strict = true;
	private bool verbose = true;
	private byte[] payload;
	private string title;
	/// <summary>
	/// prefix is taken from the string table when the instance is created, while title starts null.
	/// </summary>
	private string prefix = StringTable5.Lookup(-844734844);
	private Dictionary<string, string> headers = new Dictionary<string, string>();
	private Dictionary<string, string> metadata = new Dictionary<string, string>();
	private Dictionary<string, string> aliases = new Dictionary<string, string>();
	private Dictionary<string, string> parameters = new Dictionary<string, string>();
	private Dictionary<string, string> mappings = new Dictionary<string, string>();
}
