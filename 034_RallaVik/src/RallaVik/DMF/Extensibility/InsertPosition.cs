/*
 * A two-way choice, `Before` (0) or `After` (1), for placing a command next to another entry.
 */
using System.Runtime.InteropServices;

namespace RallaVik.DMF.Extensibility;

[Guid("4CDA59D7-684F-40D7-B873-13BF0D917CC6")]
[TypeIdentifier("58ec1461-2129-4db5-8690-9b4d2f63a537", "RallaVik.DMF.Extensibility.InsertPosition")]
public enum InsertPosition
{
	Before,
	After
}
