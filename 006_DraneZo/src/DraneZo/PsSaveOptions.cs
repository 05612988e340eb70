using System;

namespace DraneZo;

/// <summary>
/// Represents PDF to PS file save options.
/// </summary>
public class PsSaveOptions : UnifiedSaveOptions
{
    /// <summary>
    /// Fonts are embedded unless a caller turns this off.
    /// </summary>
    private bool _embedFont = true;
    private string _embedFontAs = "s0";

    /// <summary>
    /// Initializes a new instance of the <see cref="PsSaveOptions"/> class.
    /// </summary>
    public PsSaveOptions()
    {
        // Always PS here; the other constructor is needed for EPS.
        SaveFormat = SaveFormat.Ps;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PsSaveOptions"/> class.
    /// </summary>
    /// <param name="saveFormat">SaveFormat.Ps or SaveFormat.Eps.</param>
    public PsSaveOptions(SaveFormat saveFormat)
    {
        // Any other format throws, so neither constructor yields a non-PS, non-EPS format.
        if (saveFormat == SaveFormat.Eps || saveFormat == SaveFormat.Ps)
        {
            SaveFormat = saveFormat;
        }
        else
        {
            throw new ArgumentException("The save format should be SaveFormat.Ps or SaveFormat.Eps.");
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether embed font in ps.
    /// True to embed font; false otherwise.
    /// </summary>
    public bool EmbedFont
    {
        get => _embedFont;
        set => _embedFont = value;
    }

    /// <summary>
    /// Gets or sets a value indicating name of embedded font.
    /// </summary>
    public string EmbedFontAs
    {
        get => _embedFontAs;
        // Stored without validation; null or empty is accepted.
        set => _embedFontAs = value;
    }
}
