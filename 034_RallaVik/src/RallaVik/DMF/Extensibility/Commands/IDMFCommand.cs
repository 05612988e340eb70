/*
 * Extends WPF `ICommand` with a name, editable display text, the `BasePermissions` a caller needs,
 * an explicit-disable flag and keyboard or mouse gestures; the item and module command interfaces
 * build on it.
 */
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace RallaVik.DMF.Extensibility.Commands;

[ComImport]
[Guid("355866B3-CD72-4CD0-90A0-8EAC73573D22")]
[TypeIdentifier]
public interface IDMFCommand : ICommand
{
	string Name { get; }

	string Text { get; set; }

	BasePermissions RequiredPermissions { get; }

	bool ExplicitlyDisabled { get; }

	InputGestureCollection InputGestures { get; }
}
