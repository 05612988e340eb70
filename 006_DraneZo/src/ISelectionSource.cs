/*
 * Returns a Selection object on request.
 */
using System.Windows.Markup;

internal interface ISelectionSource
{
	Selection GetSelection();
}
