/*
 * Supplies a single name string through GetName.
 */
using System.Drawing.Drawing2D;

internal interface INameProvider
{
	string GetName();
}
