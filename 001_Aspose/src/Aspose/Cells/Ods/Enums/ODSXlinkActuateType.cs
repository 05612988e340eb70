/*
 * When a link is acted on: on load, on request, none or other, with Onload as zero.
 */
namespace Aspose.Cells.Ods.Enums
{
	internal enum ODSXlinkActuateType
	{
		Onload,
		Onrequest,
		None,
		Other
	}
}
