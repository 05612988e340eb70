/*
 * Attachment kinds whose explicit numbers are what crosses the COM boundary, so renumbering breaks
 * calls; 2 and 3 are unused.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook;

[TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlAttachmentType")]
public enum OlAttachmentType
{
	olByValue = 1,
	olByReference = 4,
	olEmbeddeditem = 5,
	olOLE = 6
}
