/// <summary>
/// Options object whose accessors, apart from IsEnabled, forward to one TextLayoutSettings
/// instance. The FlagOne to FlagFive, ScaleOne, ScaleTwo, payload and recognition-mode accessors
/// map onto its hyphenate, show-grid, keep-together, kerning, visible, line-spacing, tolerance,
/// style and mode values. FlagThree has no setter of its own; SetEnabled writes keep-together.
/// </summary>
internal sealed class DocLoadOptions
{
  internal TextLayoutSettings layoutSettings = new TextLayoutSettings();
  private bool enabled = true;

  public DocLoadOptions()
  {
  }

  internal bool IsEnabled()
  {
    return this.enabled;
  }

  public void SetRecognitionMode(Aspose.Doc.wordcore.DocRecognitionMode mode)
  {
    // The cast converts by underlying numeric value, so DocRecognitionMode and AlignMode2 must
    // keep matching values for GetRecognitionMode to return what was set.
    this.layoutSettings.SetMode((AlignMode2) mode);
  }

  public Aspose.Doc.wordcore.DocRecognitionMode GetRecognitionMode()
  {
    return (Aspose.Doc.wordcore.DocRecognitionMode) this.layoutSettings.GetMode();
  }

  public void SetFlagOne(bool value)
  {
    this.layoutSettings.SetHyphenate(value);
  }

  public bool GetFlagOne()
  {
    return this.layoutSettings.GetHyphenate();
  }

  public bool GetFlagTwo()
  {
    return this.layoutSettings.GetShowGrid();
  }

  public void SetFlagTwo(bool value)
  {
    this.layoutSettings.SetShowGrid(value);
  }

  public object GetPayload()
  {
    return this.layoutSettings.GetStyle();
  }

  public void SetPayload(object value)
  {
    this.layoutSettings.SetStyle(value);
  }

  public bool GetFlagThree()
  {
    return this.layoutSettings.GetKeepTogether();
  }

  /// <summary>
  /// Writes both the local flag and keep-together, so afterwards GetFlagThree matches IsEnabled.
  /// </summary>
  public void SetEnabled(bool value)
  {
    this.enabled = value;
    this.layoutSettings.SetKeepTogether(value);
  }

  public float GetScaleOne()
  {
    return this.layoutSettings.GetLineSpacing();
  }

  public void SetScaleOne(float value)
  {
    this.layoutSettings.SetLineSpacing(value);
  }

  public float GetScaleTwo()
  {
    return this.layoutSettings.GetTolerance();
  }

  public void SetScaleTwo(float value)
  {
    this.layoutSettings.SetTolerance(value);
  }

  public bool GetFlagFour()
  {
    return this.layoutSettings.GetKerning();
  }

  public void SetFlagFour(bool value)
  {
    this.layoutSettings.SetKerning(value);
  }

  public bool GetFlagFive()
  {
    return this.layoutSettings.GetVisible();
  }

  public void SetFlagFive(bool value)
  {
    this.layoutSettings.SetVisible(value);
  }
}
