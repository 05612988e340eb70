/*
 * Two export entry points, each taking a document, save options and a target path.
 */
using DraneZo;

internal interface IExporter
{
  void Export2(Document document, SaveOptions2 options, string path);

  void Export(Document document, SaveOptions2 options, string path);
}
