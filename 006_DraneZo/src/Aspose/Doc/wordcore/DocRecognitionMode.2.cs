/*
 * Two recognition modes: Textbox (0, the default) and Flow (1).
 */
namespace Aspose.Doc.wordcore;

internal enum DocRecognitionMode
{
	Textbox,
	Flow
}
