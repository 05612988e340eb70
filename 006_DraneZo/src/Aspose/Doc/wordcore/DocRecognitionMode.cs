/*
 * Two recognition modes: Textbox, the default at value 0, and Flow at 1.
 */
namespace Aspose.Doc.wordcore
{
internal enum DocRecognitionMode
  {
    Textbox,
    Flow,
  }
}
