/*
 * Holds the appearance settings of a form button as plain get/set properties with no validation:
 * rotation, border and background colors, a caption and an icon for each of the normal, rollover
 * and alternate states, icon scaling, and placement of the icon relative to the caption.
 */
using System;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Data.SqlTypes;
using DraneZo;
using System.Security.Cryptography;
using DraneZo.Forms;

internal sealed class ButtonAppearance
{
    /// <summary>
    /// Rotation, the two colors and the caption position are nullable, so null can mean the setting
    /// was never given, as distinct from any real value.
    /// </summary>
    private System.Nullable<DraneZo.Rotation> rotate;
    private System.Nullable<System.Drawing.Color> borderColor;
    private System.Nullable<System.Drawing.Color> backgroundColor;
    /// <summary>
    /// Captions and icons come in threes, one per button state; each is stored independently and
    /// may be left null.
    /// </summary>
    private string normalCaption;
    private string rolloverCaption;
    private string alternateCaption;
    private FormXObject normalIcon;
    private FormXObject rolloverIcon;
    private FormXObject alternateIcon;
    private ScalingSettings iconFit;
    private System.Nullable<DraneZo.Forms.IconCaptionPosition> iconCaptionPosition;
    public System.Nullable<DraneZo.Rotation> Rotate {
        get { return rotate; }
        set { rotate = value; }
    }
    public System.Nullable<System.Drawing.Color> BorderColor {
        get { return borderColor; }
        set { borderColor = value; }
    }
    public System.Nullable<System.Drawing.Color> BackgroundColor {
        get { return backgroundColor; }
        set { backgroundColor = value; }
    }
    public string NormalCaption {
        get { return normalCaption; }
        set { normalCaption = value; }
    }
    public string RolloverCaption {
        get { return rolloverCaption; }
        set { rolloverCaption = value; }
    }
    public string AlternateCaption {
        get { return alternateCaption; }
        set { alternateCaption = value; }
    }
    public FormXObject NormalIcon {
        get { return normalIcon; }
        set { normalIcon = value; }
    }
    public FormXObject RolloverIcon {
        get { return rolloverIcon; }
        set { rolloverIcon = value; }
    }
    public FormXObject AlternateIcon {
        get { return alternateIcon; }
        set { alternateIcon = value; }
    }
    public ScalingSettings IconFit {
        get { return iconFit; }
        set { iconFit = value; }
    }
    /// <summary>
    /// ICPosition stores and returns the iconCaptionPosition value exactly as given.
    /// </summary>
    public System.Nullable<DraneZo.Forms.IconCaptionPosition> ICPosition {
        get { return iconCaptionPosition; }
        set { iconCaptionPosition = value; }
    }
}
