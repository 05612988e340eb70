/*
 * Holds the optional appearance settings of a button: rotation, border and background colors,
 * captions and icons for the normal, rollover and alternate states, icon fit, and where the icon
 * sits relative to the caption. Each property reads and writes its own field with no checks, so
 * nothing here validates a value or ties one setting to another.
 */
using System.Drawing;
using DraneZo;
using DraneZo.Forms;

internal sealed class ButtonAppearance
{
    /// <summary>
    /// Rotation, both colors and the icon-caption position are nullable, so null is a valid state
    /// apart from every real value.
    /// </summary>
    private Rotation? rotate;
    private Color? borderColor;
    private Color? backgroundColor;
    /// <summary>
    /// Captions have no initializer, so each stays null until its setter is called.
    /// </summary>
    private string normalCaption;
    private string rolloverCaption;
    private string alternateCaption;
    private wxp normalIcon;
    private wxp rolloverIcon;
    private wxp alternateIcon;
    private yxm iconFit;
    private IconCaptionPosition? iconCaptionPosition;

    public Rotation? Rotate
    {
        get => this.rotate;
        set => this.rotate = value;
    }

    public Color? BorderColor
    {
        get => this.borderColor;
        set => this.borderColor = value;
    }

    public Color? BackgroundColor
    {
        get => this.backgroundColor;
        set => this.backgroundColor = value;
    }

    public string NormalCaption
    {
        get => this.normalCaption;
        set => this.normalCaption = value;
    }

    public string RolloverCaption
    {
        get => this.rolloverCaption;
        set => this.rolloverCaption = value;
    }

    public string AlternateCaption
    {
        get => this.alternateCaption;
        set => this.alternateCaption = value;
    }

    public wxp NormalIcon
    {
        get => this.normalIcon;
        set => this.normalIcon = value;
    }

    public wxp RolloverIcon
    {
        get => this.rolloverIcon;
        set => this.rolloverIcon = value;
    }

    public wxp AlternateIcon
    {
        get => this.alternateIcon;
        set => this.alternateIcon = value;
    }

    public yxm IconFit
    {
        get => this.iconFit;
        set => this.iconFit = value;
    }

    public IconCaptionPosition? ICPosition
    {
        get => this.iconCaptionPosition;
        set => this.iconCaptionPosition = value;
    }
}
