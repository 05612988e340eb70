/*
 * A mutable set of rendering options whose defaults come from field initializers: empty caption,
 * 1000 max items, transparent back color, uncompressed, header shown and opacity 0.5. Stream, file
 * name, converter, resolver and layout start as null. Getters and setters pass values through
 * unchanged, with no validation. File name, converter and resolver can be set only from within the
 * assembly, and converter and resolver can also be read only from there.
 */
using System.Drawing;
using System.IO;

class RenderOptions5
{
    /// <summary>
    /// Starts as an empty string, so GetCaption returns non-null unless null is set explicitly.
    /// </summary>
    private string caption = string.Empty;

    /// <summary>
    /// No bound is enforced, so zero or negative values are stored as given.
    /// </summary>
    private int maxItems = 1000;

    /// <summary>
    /// Default value is transparent.
    /// </summary>
    private Color backColor = Color.Transparent;

    /// <summary>
    /// Stays null until SetOutputStream is called. This class only holds the reference and neither
    /// opens nor disposes it.
    /// </summary>
    private Stream outputStream;

    private string fileName;

    private bool compressed = false;

    private ItemList11 converter = null;

    private IResourceSource3 resolver = null;

    private IConnectionFactory layout = null;

    private bool showHeader = true;

    private float opacity = 0.5f;

    public RenderOptions5()
    {
    }

    public string GetCaption()
    {
        return caption;
    }

    public void SetCaption(string value)
    {
        caption = value;
    }

    public int GetMaxItems()
    {
        return maxItems;
    }

    public void SetMaxItems(int value)
    {
        maxItems = value;
    }

    /// <summary> 
    /// Default value is <see cref="F:System.Drawing.Color.Transparent"/>. 
    /// </summary> 
    public Color GetBackColor()
    {
        return backColor;
    }

    public void SetBackColor(Color value)
    {
        backColor = value;
    }

    public Stream GetOutputStream()
    {
        return outputStream;
    }

    public void SetOutputStream(Stream value)
    {
        outputStream = value;
    }

    public bool GetCompressed()
    {
        return compressed;
    }

    public void SetCompressed(bool value)
    {
        compressed = value;
    }

    public string GetFileName()
    {
        return fileName;
    }

    internal void SetFileName(string value)
    {
        fileName = value;
    }

    public IConnectionFactory GetLayout()
    {
        return layout;
    }

    public void SetLayout(IConnectionFactory value)
    {
        layout = value;
    }

    public bool GetShowHeader()
    {
        return showHeader;
    }

    public void SetShowHeader(bool value)
    {
        showHeader = value;
    }

    internal ItemList11 GetConverter()
    {
        return converter;
    }

    internal void SetConverter(ItemList11 value)
    {
        converter = value;
    }

    internal IResourceSource3 GetResolver()
    {
        return resolver;
    }

    internal void SetResolver(IResourceSource3 value)
    {
        resolver = value;
    }

    /// <summary>
    /// The default value is 0.5.
    /// </summary>
    public float GetOpacity()
    {
        return opacity;
    }

    /// <summary>
    /// Not clamped, so values outside 0 to 1 are stored as given.
    /// </summary>
    public void SetOpacity(float value)
    {
        opacity = value;
    }
}
