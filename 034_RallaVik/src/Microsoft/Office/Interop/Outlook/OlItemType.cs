/*
 * Item kinds numbered from 0 in declaration order, so `olMailItem` is 0 and
 * `olDistributionListItem` is 7.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook;

[TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlItemType")]
public enum OlItemType
{
	olMailItem,
	olAppointmentItem,
	olContactItem,
	olTaskItem,
	olJournalItem,
	olNoteItem,
	olPostItem,
	olDistributionListItem,
	/// <summary>
	/// The count jumps to 11, so 8–10 name nothing and `olMobileItemMMS` becomes 12.
	/// </summary>
	olMobileItemSMS = 11,
	olMobileItemMMS
}
