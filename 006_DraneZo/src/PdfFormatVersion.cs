#nullable disable

/// <summary>An enumeration of available PDF versions</summary>
internal enum PdfFormatVersion
{
  /// <summary>
  /// Pdf15 is 0 and so the default value; the PDF/A values follow as 1 and 2.
  /// </summary>
  Pdf15 = 0,
  /// <summary>
  ///         PDF/A-1a (levels A, AA and AAA) is an ISO standard (ISO 19005-1) for the use of PDF as a long-term archival format.
  ///         It should guarantee that documents look the same today, in one hundred years or in a thousand years.
  /// </summary>
  PdfA1a = 1,
  /// <summary>
  ///         PDF/A-1b (levels B and BB) is an ISO standard (ISO 19005-1) for the use of PDF as a long-term archival format.
  ///         It should guarantee that documents look the same today, in one hundred years or in a thousand years.
  /// </summary>
  PdfA1b = 2,
}
