using System;

namespace DraneZo
{
  /// <summary>
  /// Provides the options that are available when saving a document in PostScript format.
  /// </summary>
  public class PsSaveOptions : UnifiedSaveOptions
  {
    /// <summary>
    /// Fonts are embedded by default, under the name "Base14" unless EmbedFontAs is changed.
    /// </summary>
    private bool _embedFont = true;
    private string _embedFontAs = "Base14";

    /// <summary>Creates a new instance of the class.</summary>
    public PsSaveOptions() => this.FileFormat = SaveFormat.Ps;

    /// <summary>Creates a new instance of the class.</summary>
    /// <param name="saveFormat">PostScript format to use for saving.</param>
    public PsSaveOptions(SaveFormat saveFormat)
    {
      // Any format other than Eps or Ps throws here, before FileFormat is assigned.
      if (saveFormat != SaveFormat.Eps && saveFormat != SaveFormat.Ps)
        throw new ArgumentException("Supported formats are Eps and Ps.");
      this.FileFormat = saveFormat;
    }

    /// <summary>Indicates that fonts should be embedded.</summary>
    public bool EmbedFont
    {
      get => this._embedFont;
      set => this._embedFont = value;
    }

    /// <summary>
    /// The name under which the fonts will be embedded.
    /// </summary>
    public string EmbedFontAs
    {
      get => this._embedFontAs;
      set => this._embedFontAs = value;
    }
  }
}
