/*
 * Describes an item command to add: the command itself, WPF routed handlers for execute and
 * can-execute checks, where it goes relative to another entry by name, an icon, and child
 * definitions.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using System.Windows.Input;

namespace RallaVik.DMF.Extensibility.Commands;

[ComImport]
[Guid("28355526-F2DD-4A59-BE6E-B556646998AC")]
[TypeIdentifier]
public interface IExternalItemCommandDefinition
{
    IExternalItemCommand Command { get;}

    ExecutedRoutedEventHandler CommandExecuted { get; }

    CanExecuteRoutedEventHandler CommandCanExecute { get; }

    string InsertBefore { get; }

    string InsertAt { get; }

    InsertPosition InsertPosition { get; }

    Image Icon { get; }

    /// <summary>
    /// Each child is itself a definition, so definitions can nest to any depth.
    /// </summary>
    IEnumerable<IExternalItemCommandDefinition> Children { get; }
}
