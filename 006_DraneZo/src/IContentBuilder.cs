/*
 * Fluent content builder: each method returns IContentBuilder so tag, marked-content and
 * named-text calls chain, and two of them take a PdfValue dictionary of extra entries.
 */
using System.Collections.Generic;

#nullable disable
internal interface IContentBuilder : IPageFactory
{
  IContentBuilder BeginTag(string p0);

  IContentBuilder AddMarkedContent(string p0, Dictionary<string, PdfValue> p1);

  IContentBuilder BeginMarkedContent();

  IContentBuilder ShowNamedText(string p0);

  IContentBuilder ShowNamedTextWithOptions(string p0, Dictionary<string, PdfValue> p1);
}
