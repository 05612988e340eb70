/*
 * Adds selection rules to a command: whether several items may be selected, whether any selection
 * is required, and which item kinds apply.
 */
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace RallaVik.DMF.Extensibility.Commands;

[ComImport]
[Guid("BD732F98-2FD2-4B4D-9BE5-A462CB49E204")]
[TypeIdentifier]
public interface IDMFItemCommand : IDMFCommand, ICommand
{
	bool SupportsMultipleSelection { get; }

	bool RequiresItemSelection { get; }

	/// <summary>
	/// A flag set, so one command can cover several kinds, e.g. `Default | Folder` = 0x21.
	/// </summary>
	ItemTypes SupportedItemTypes { get; }
}
