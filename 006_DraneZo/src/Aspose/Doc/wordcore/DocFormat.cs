namespace Aspose.Doc.wordcore
{
  /// <summary>  Specifies the possible document type formats.</summary>
internal enum DocFormat
  {
    /// <summary>
    /// Doc is zero and therefore the default format.
    /// </summary>
    Doc,
    DocX,
  }
}
