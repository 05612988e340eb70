using System;
using System.Runtime.InteropServices;

/// <summary>
/// Each string property maps one attribute straight through, with no parsing or checks. A Width of
/// "50%" or "abc" is stored and read back unchanged. Reads pass string.Empty as the fallback for an
/// absent attribute.
/// </summary>
[ComVisible(true)]
[Exposed]
[DomName("HTMLIFrameElement")]
[ComType(ExposureLevel.Standard)]
internal sealed class InlineFrame : HtmlElement
{
    /// <summary>
    /// Gets or sets the value specifying the alignment of the
    /// frame relative to the surrounding content.
    /// </summary>
    [DomName("align")]
    public String Align
    {
        get
        {
            string result = GetAttribute(PropertyKeys.CoreKeys.Align, string.Empty);
            return result;
        }

        set
        {
            SetAttribute(PropertyKeys.CoreKeys.Align, value);
        }
    }

    /// <summary>
    /// Gets or sets the value specifying whether to display a border for the frame.
    /// </summary>
    [DomName("frameBorder")]
    public String FrameBorder
    {
        get
        {
            string result = GetAttribute(PropertyKeys.CoreKeys.FrameBorder, string.Empty);
            return result;
        }

        set
        {
            SetAttribute(PropertyKeys.CoreKeys.FrameBorder, value);
        }
    }

    /// <summary>
    /// Gets or sets the height of the frame in pixels.
    /// </summary>
    [DomName("height")]
    public String Height
    {
        // Kept as text, so a value such as "100" or "100%" is written and read back as the same
        // string.
        get
        {
            string result = GetAttribute(PropertyKeys.CoreKeys.Height, string.Empty);
            return result;
        }

        set
        {
            SetAttribute(PropertyKeys.CoreKeys.Height, value);
        }
    }

    /// <summary>
    /// Gets or sets the URI designating a (typically long) description of the frame.
    /// </summary>
    [DomName("longDesc")]
    public String LongDesc
    {
        get
        {
            string result = GetAttribute(PropertyKeys.CoreKeys.LongDesc, string.Empty);
            return result;
        }

        set
        {
            SetAttribute(PropertyKeys.CoreKeys.LongDesc, value);
        }
    }

    /// <summary>
    /// Gets or sets the bottom and top margin height in pixels for the frame.
    /// </summary>
    [DomName("marginHeight")]
    public String MarginHeight
    {
        get
        {
            string result = GetAttribute(PropertyKeys.CoreKeys.MarginHeight, string.Empty);
            return result;
        }

        set
        {
            SetAttribute(PropertyKeys.CoreKeys.MarginHeight, value);
        }
    }

    /// <summary>
    /// Gets or sets the left and right margin width in pixels for the frame.
    /// </summary>
    [DomName("marginWidth")]
    public String MarginWidth
    {
        get
        {
            string result = GetAttribute(PropertyKeys.CoreKeys.MarginWidth, string.Empty);
            return result;
        }

        set
        {
            SetAttribute(PropertyKeys.CoreKeys.MarginWidth, value);
        }
    }

    /// <summary>
    /// Gets or sets the frame name, useful for scripting.
    /// </summary>
    [DomName("name")]
    public String Name
    {
        get
        {
            string result = GetAttribute(PropertyKeys.CoreKeys.Name, string.Empty);
            return result;
        }

        set
        {
            SetAttribute(PropertyKeys.CoreKeys.Name, value);
        }
    }

    /// <summary>
    /// Gets or sets the value specifying whether to display a scrollbar for the frame.
    /// </summary>
    [DomName("scrolling")]
    public String Scrolling
    {
        get
        {
            string result = GetAttribute(PropertyKeys.CoreKeys.Scrolling, string.Empty);
            return result;
        }

        set
        {
            SetAttribute(PropertyKeys.CoreKeys.Scrolling, value);
        }
    }

    /// <summary>
    /// Gets or sets a URI designating a resource that is to be the initial contents of the frame.
    /// </summary>
    [DomName("src")]
    public String Src
    {
        get
        {
            string result = GetAttribute(PropertyKeys.CoreKeys.Src, string.Empty);
            return result;
        }

        // The URI is stored as given. Nothing here resolves or validates it.
        set
        {
            SetAttribute(PropertyKeys.CoreKeys.Src, value);
        }
    }

    /// <summary>
    /// Gets or sets the width of the frame in pixels.
    /// </summary>
    [DomName("width")]
    public String Width
    {
        get
        {
            string result = GetAttribute(PropertyKeys.CoreKeys.Width, string.Empty);
            return result;
        }

        set
        {
            SetAttribute(PropertyKeys.CoreKeys.Width, value);
        }
    }

    /// <summary>
    /// Get-only, so it can be assigned only during construction. Scripts can read the content
    /// document through this property but can never replace it.
    /// </summary>
    [DomName("contentDocument")]
    internal HtmlDocument ContentDocument
    {
        get;
    }

    /// <summary>
    /// Callers must pass a non-null frame. A null frame throws NullReferenceException when
    /// ContentDocument is read.
    /// </summary>
    internal static class InlineFrameExtensions
    {
        public static HtmlDocument GetContentDocument(InlineFrame frame)
        {
            HtmlDocument document = frame.ContentDocument;
            return document;
        }
    }
}
