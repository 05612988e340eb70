/*
 * Holds one set of display settings in private fields, each read and written through a Get/Set
 * method pair. Most setters store the value as given. SetOpacity rejects values outside 0 to 100.
 * Content has only a private setter, and the buffer has no setter, so only the constructor assigns
 * them. ValidateTarget and HasExtendedMode compute their answers from the stored target and mode
 * and keep no state of their own.
 */
using System;
using System.Drawing;

[System.Runtime.InteropServices.ComVisible(true)]
[ConfigAttribute(ElementFlags.Class)]
internal class DisplayOptions : OptionsBase
{
    private TargetInfo m_target;

    private int m_revision;

    private LayoutKind m_layout;

    private bool m_isActive;

    private DisplayMode m_mode;

    private bool m_isVisible;

    private ThemeInfo m_theme;

    private bool m_isEnabled;

    private ContentInfo m_content;

    private AlignmentKind m_alignment;

    /// <summary>
    /// Field initializers run before the constructor body, so a new instance starts with a Center
    /// anchor, opacity 95, its own padding object, Solid style, a transparent background and border
    /// width 8; fields without an initializer keep their type defaults, such as a null target and
    /// theme and false flags.
    /// </summary>
    private AnchorKind m_anchor = AnchorKind.Center;

    private int m_opacity = 95;

    private PaddingInfo m_padding = new PaddingInfo();

    private readonly BufferData m_buffer = new BufferData();

    private StyleKind m_style = StyleKind.Solid;

    private Color m_backColor = Color.Transparent;

    private uint m_borderWidth = 8u;

    /// <summary>
    /// Alignment is set to Left and content to a new ContentInfo; since SetContent is private and
    /// called only here, GetContent does not return null.
    /// </summary>
    public DisplayOptions()
    {
        SetAlignment(AlignmentKind.Left);
        SetContent(new ContentInfo());
    }

    public ContentInfo GetContent()
    {
        return m_content;
    }

    private void SetContent(ContentInfo value)
    {
        m_content = value;
    }

    public AlignmentKind GetAlignment()
    {
        return m_alignment;
    }

    public void SetAlignment(AlignmentKind value)
    {
        m_alignment = value;
    }

    /// <summary>
    /// Returns without error when there is no target, or when its name or its path is null or
    /// empty; it throws ArgumentException only when a target is present with both name and path
    /// filled in.
    /// </summary>
    internal void ValidateTarget()
    {
        if (m_target == null)
        {
            return;
        }
        if (StringHelper.IsNullOrEmpty(m_target.GetName()))
        {
            return;
        }
        if (StringHelper.IsNullOrEmpty(m_target.GetPath()))
        {
            return;
        }
        throw new ArgumentException(StringTable2.GetString2(2121868218));
    }

    internal int GetRevision()
    {
        return m_revision;
    }

    internal void SetRevision(int value)
    {
        m_revision = value;
    }

    internal AnchorKind GetAnchor()
    {
        return m_anchor;
    }

    internal void SetAnchor(AnchorKind value)
    {
        m_anchor = value;
    }

    internal LayoutKind GetLayout()
    {
        return m_layout;
    }

    internal void SetLayout(LayoutKind value)
    {
        m_layout = value;
    }

    public int GetOpacity()
    {
        return m_opacity;
    }

    public void SetOpacity(int value)
    {
        // Both ends are inclusive: 0 and 100 are accepted, while -1 or 101 throw before
        // assignment, leaving the previous opacity in place.
        if (value < 0 || value > 100)
        {
            throw new ArgumentException(StringTable2.GetString2(2122306366));
        }
        m_opacity = value;
    }

    internal bool GetIsActive()
    {
        return m_isActive;
    }

    internal void SetIsActive(bool value)
    {
        m_isActive = value;
    }

    internal DisplayMode GetMode()
    {
        return m_mode;
    }

    internal void SetMode(DisplayMode value)
    {
        m_mode = value;
    }

    internal PaddingInfo GetPadding()
    {
        return m_padding;
    }

    internal void SetPadding(PaddingInfo value)
    {
        m_padding = value;
    }

    /// <summary>
    /// True for Extended and Full only; any other mode gives false.
    /// </summary>
    internal bool HasExtendedMode()
    {
        DisplayMode mode = m_mode;
        return mode == DisplayMode.Extended || mode == DisplayMode.Full;
    }

    public TargetInfo GetTarget()
    {
        return m_target;
    }

    public void SetTarget(TargetInfo value)
    {
        m_target = value;
    }

    internal bool HasTarget()
    {
        return m_target != null;
    }

    internal Color GetBackColor()
    {
        return m_backColor;
    }

    internal void SetBackColor(Color value)
    {
        m_backColor = value;
    }

    internal bool GetIsVisible()
    {
        return m_isVisible;
    }

    internal void SetIsVisible(bool value)
    {
        m_isVisible = value;
    }

    internal ThemeInfo GetTheme()
    {
        return m_theme;
    }

    internal void SetTheme(ThemeInfo value)
    {
        m_theme = value;
    }

    internal BufferData GetBuffer()
    {
        return m_buffer;
    }

    internal StyleKind GetStyle()
    {
        return m_style;
    }

    internal void SetStyle(StyleKind value)
    {
        m_style = value;
    }

    internal uint GetBorderWidth()
    {
        return m_borderWidth;
    }

    internal void SetBorderWidth(uint value)
    {
        m_borderWidth = value;
    }

    public bool GetIsEnabled()
    {
        return m_isEnabled;
    }

    public void SetIsEnabled(bool value)
    {
        m_isEnabled = value;
    }
}
