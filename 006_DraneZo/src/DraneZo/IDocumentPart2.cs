/*
 * Contract with a read-write settings pair and read-only access to relations.
 */
#nullable disable
namespace DraneZo;

[System.Runtime.InteropServices.ComVisible(true)]
internal interface IDocumentPart2
{
  cbz GetSettings();

  void SetSettings(cbz arg0);

  sji GetRelations();
}
