using System;

using GalnoRas.Watermark.Common;
using GalnoRas.Watermark.Exceptions;
using GalnoRas.Watermark.Internal;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Watermarks;

namespace GalnoRas.Watermark;

/// <summary>
/// Represents base class for all watermarks.
/// </summary>
public abstract class Watermark
{
    private double height;
    private Margins margins;
    private PagesSetup pagesSetup;
    private double scaleFactor;
    private double width;
    private double opacity;
    private double y;
    private double x;
    private VerticalAlignment verticalAlignment;
    private HorizontalAlignment horizontalAlignment;
    private double rotateAngle;
    private bool isBackground;
    private SizingType sizingType;
    private bool considerParentMargins;
    private TileOptions tileOptions;

    /// <summary>
    /// Gets or sets the opacity.
    /// </summary>
    /// <exception cref="System.ArgumentOutOfRangeException">Specified <paramref name="value" /> is less than 0 or greater than 1.</exception>
    public double Opacity
    {
        get => opacity;
        set
        {
            // Inclusive range 0 to 1; an out-of-range value throws before assignment, so the old
            // opacity is kept.
            ArgumentChecker.CheckInRange(StringLookup.GetString(1145195239), value, 0.0, 1.0);
            opacity = value;
        }
    }

    /// <summary>
    /// Gets or sets the y-coordinate of watermark position.
    /// </summary>
    public double Y
    {
        get => y;
        set => y = value;
    }

    /// <summary>
    /// Gets or sets the x-coordinate of watermark position.
    /// </summary>
    public double X
    {
        get => x;
        set => x = value;
    }

    /// <summary>
    /// Gets or sets the vertical alignment of watermark.
    /// </summary>
    public VerticalAlignment VerticalAlignment
    {
        get => verticalAlignment;
        set => verticalAlignment = value;
    }

    /// <summary>
    /// Gets or sets the horizontal alignment of watermark.
    /// </summary>
    public HorizontalAlignment HorizontalAlignment
    {
        get => horizontalAlignment;
        set => horizontalAlignment = value;
    }

    /// <summary>
    /// Gets or sets rotation angle.
    /// </summary>
    public double RotateAngle
    {
        get => rotateAngle;
        set => rotateAngle = value;
    }

    /// <summary>
    /// Gets or sets whether watermark is placed in background.
    /// </summary>
    public bool IsBackground
    {
        get => isBackground;
        set => isBackground = value;
    }

    /// <summary>
    /// Gets margins.
    /// </summary>
    public Margins Margins => margins;

    /// <summary>
    /// Gets pages setup.
    /// </summary>
    public PagesSetup PagesSetup => pagesSetup;
    
    /// <summary>
    /// Gets or sets the height of watermark. If <see cref="Width">Width</see> property value set to zero or less than zero, watermark width will be calculated based on aspect ratio considering the actual image height.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">Specified <paramref name="value" /> is less than zero.</exception>
    public double Height
    {
        get => height;
        set
        {
            ArgumentChecker.CheckNotLessThan(StringLookup.GetString(1145195239), value, 0.0);
            // Any positive height switches sizing to Absolute; zero keeps the current SizingType.
            // Of Height, Width and ScaleFactor, the last one set to a positive value decides
            // SizingType.
            if (value > 0) SizingType = SizingType.Absolute;
            height = value;
        }
    }

    /// <summary>
    /// Gets or sets the width of watermark. If <see cref="Height">Height</see> property value set to zero or less than zero, watermark height will be calculated based on aspect ratio considering the actual image width.
    /// </summary>
    public double Width
    {
        get => width;
        set
        {
            ArgumentChecker.CheckNotLessThan(StringLookup.GetString(1145195239), value, 0.0);
            // Same rule as Height: non-negative only, and a positive width forces Absolute sizing.
            if (value > 0) SizingType = SizingType.Absolute;
            width = value;
        }
    }

    /// <summary>
    /// Gets or sets the scale factor.
    /// </summary>
    public double ScaleFactor
    {
        get => scaleFactor;
        set
        {
            // Inclusive range 0 to 1. A positive value moves sizing to ScaleToParentDimensions
            // unless a scale-to-parent mode is already chosen, so an explicit ScaleToParentArea is
            // kept. Zero keeps the sizing type.
            ArgumentChecker.CheckInRange(StringLookup.GetString(1145195239), value, 0.0, 1.0);
            if (value > 0)
            {
                if (SizingType != SizingType.ScaleToParentArea && SizingType != SizingType.ScaleToParentDimensions)
                {
                    SizingType = SizingType.ScaleToParentDimensions;
                }
            }
            scaleFactor = value;
        }
    }

    /// <summary>
    /// Gets or sets the sizing type.
    /// </summary>
    public SizingType SizingType
    {
        get => sizingType;
        set => sizingType = value;
    }

    /// <summary>
    /// Gets or sets whether watermark considers parent margins
    /// </summary>
    public bool ConsiderParentMargins
    {
        get => considerParentMargins;
        set => considerParentMargins = value;
    }

    internal abstract bool HasContent();

    /// <summary>
    /// Example: opacity 0.3 gives 0.7; opacity 1 gives 0.
    /// </summary>
    internal double GetOpacityComplement()
    {
        return 1.0 - opacity;
    }

    /// <summary>
    /// Gets or sets the TileOptions.
    /// </summary>
    public TileOptions TileOptions
    {
        get => tileOptions;
        set => tileOptions = value;
    }

    /// <summary>
    /// Defaults: no alignment, foreground, no rotation, origin, full scale and full opacity. Scale
    /// and opacity are set through their fields so the ScaleFactor setter cannot switch SizingType
    /// to ScaleToParentDimensions for the default value 1.
    /// </summary>
    internal Watermark()
    {
        VerticalAlignment = VerticalAlignment.None;
        HorizontalAlignment = HorizontalAlignment.None;
        IsBackground = false;
        RotateAngle = 0;
        Y = 0;
        X = 0;
        scaleFactor = 1;
        opacity = 1.0;
        margins = new Margins();
        pagesSetup = new PagesSetup();
    }

    /// <summary>
    /// Height, width, scale and opacity are copied through their fields, so no setter re-derives
    /// SizingType; it is copied as is. Margins get a new instance with the same values, so the two
    /// watermarks never share one.
    /// </summary>
    internal static void CopySettings(Watermark primary, Watermark secondary)
    {
        secondary.X = primary.X;
        secondary.Y = primary.Y;
        secondary.IsBackground = primary.IsBackground;
        secondary.VerticalAlignment = primary.VerticalAlignment;
        secondary.HorizontalAlignment = primary.HorizontalAlignment;
        secondary.RotateAngle = primary.RotateAngle;
        secondary.height = primary.height;
        secondary.width = primary.width;
        secondary.scaleFactor = primary.scaleFactor;
        secondary.SizingType = primary.SizingType;
        secondary.margins = new Margins(primary.margins.MarginType, primary.margins.Left, primary.margins.Right, primary.margins.Top, primary.margins.Bottom);
        secondary.opacity = primary.opacity;
        secondary.ConsiderParentMargins = primary.ConsiderParentMargins;
    }

    /// <summary>
    /// Compares the settings CopySettings copies, margins field by field. Doubles must match
    /// exactly, so a coordinate of 0.1 + 0.2 does not equal 0.3.
    /// </summary>
    internal virtual bool SettingsEqual(Watermark other)
    {
        if (X.Equals(other.X) && Y.Equals(other.Y) && IsBackground.Equals(other.IsBackground) && VerticalAlignment.Equals(other.VerticalAlignment) && HorizontalAlignment.Equals(other.HorizontalAlignment) && RotateAngle.Equals(other.RotateAngle) && height.Equals(other.height) && width.Equals(other.width) && scaleFactor.Equals(other.scaleFactor) && SizingType.Equals(other.SizingType) && opacity.Equals(other.opacity) && margins.Left.Equals(other.margins.Left) && margins.Right.Equals(other.margins.Right) && margins.Top.Equals(other.margins.Top) && margins.Bottom.Equals(other.margins.Bottom) && margins.MarginType.Equals(other.margins.MarginType))
            {
                return ConsiderParentMargins.Equals(other.ConsiderParentMargins);
            }

        return false;
    }
    internal abstract WatermarkPlacementBase CreateMatch(PageItemBase applyWatermarkToHeader);
}
