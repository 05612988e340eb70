using System.Windows.Input;

namespace RallaVik.DMF.Extensibility.Commands;

/// <summary>
/// An item command supplied by a plug-in; the client places it through its definition.
/// </summary>
public interface IExternalItemCommand : IDMFItemCommand, IDMFCommand, ICommand
{
}
