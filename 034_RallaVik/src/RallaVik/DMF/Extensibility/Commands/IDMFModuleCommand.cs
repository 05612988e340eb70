/*
 * A marker interface with no members of its own, distinguished from item commands only by its type
 * and `Guid`.
 */
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace RallaVik.DMF.Extensibility.Commands;

[ComImport]
[Guid("3D84AB43-239B-4A29-8278-F44071F562E0")]
[TypeIdentifier]
public interface IDMFModuleCommand : IDMFCommand, ICommand
{
}
