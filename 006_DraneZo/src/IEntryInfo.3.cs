/*
 * Describes an entry by its kind, validity, name, source, path, URI and MIME type.
 */
using DraneZo.Text;

internal interface IEntryInfo
{
  EntryKind GetKind();

  bool IsValid();

  string GetName();

  EntrySource GetSource();

  string GetPath();

  string GetUri();

  string GetMimeType();
}
