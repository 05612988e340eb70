/*
 * Selects textbox-based or flow-based recognition of document content.
 */
namespace Aspose.Doc.wordcore
{
	internal enum DocRecognitionMode
	{
		Textbox,
		Flow
	}
}
