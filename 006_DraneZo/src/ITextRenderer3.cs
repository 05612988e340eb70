/*
 * Disposable named renderer reporting integer size and font metrics, offsets and substrings.
 */
using System;

#nullable disable
internal interface ITextRenderer3 : IDisposable, INamedEntity
{
  int GetWidth();

  int GetHeight();

  int GetAscent();

  int GetDescent();

  void Reset();

  int GetOffset();

  int GetOffset(int p0);

  string GetText(int p0, int p1);
}
