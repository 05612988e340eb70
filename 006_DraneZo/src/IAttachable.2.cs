/*
 * Single-method contract that attaches an HtmlElementBase together with an ISizeAdjuster.
 */
using System.IO.Compression;

internal interface IAttachable
{
  void Attach(HtmlElementBase p0, ISizeAdjuster p1);
}
