/*
 * Contract with write and save methods that take the same Document, jyy and string parameters.
 */
#nullable disable
namespace DraneZo;

internal interface IPdfWriter
{
  void WriteDocument(Document arg0, jyy arg1, string arg2);

  void SaveDocument(Document arg0, jyy arg1, string arg2);
}
