/*
 * Two disposition choices; Inline is 0 and therefore the default value.
 */
namespace Aspose.Cells
{
	public enum ContentDisposition
	{
		Inline,
		Attachment
	}
}
