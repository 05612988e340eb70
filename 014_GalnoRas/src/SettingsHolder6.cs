/*
 * A content segment and document processor that only stores the converter settings it was given.
 */
using GalnoRas.Conversion;

internal sealed class SettingsHolder6:ContentSegment, IDocumentProcessor{
  private readonly ConverterSettings settings;
  public SettingsHolder6(ConverterSettings settings)
  {
    this.settings=settings;
  }
}
