/*
 * Document node with a read-only name and a settable string value.
 */
using DraneZo;

internal interface INamedText : IDocumentNode3
{
  string GetName();

  string GetValue();

  void SetValue(string value);

  string ToString();
}
