using Aspose.Diagram;

/// <summary>
/// Base class for diagram exporters.
/// </summary>
internal abstract class DiagramExporterBase
{
  #region constructors

  /// <summary>
  /// Initializes a new instance of the <see cref="DiagramExporterBase"/> class.
  /// </summary>
  protected DiagramExporterBase()
  {
  }

  #endregion

  #region methods

  /// <summary>
  /// Creates the stream from diagram object.
  /// </summary>
  internal System.IO.Stream SaveToStream(Diagram source, FileFormat2 type)
  {
    SaveFileFormat format = FormatMapper3.ToSaveFormat(type);
    System.IO.MemoryStream tempStream = new System.IO.MemoryStream();
    source.Save(tempStream, format);
    tempStream.Position = 0;

    return tempStream;
  }

  /// <summary>
  /// Removes the pages exceeding the limit for the free mode.
  /// </summary>
  /// <param name="source">A source data.</param>
  internal void TrimPages(Diagram source)
  {
    if (!GalnoRas.Merger.License.CheckLicense() && source.Pages.Count > 3)
    {
      for (int index = source.Pages.Count; index > 3; --index)
      {
        Page tempPage = source.Pages[index - 1];
        source.Pages.Remove(tempPage);
      }
    }
  }

  #endregion
}
