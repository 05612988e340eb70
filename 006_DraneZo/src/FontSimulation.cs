/*
 * Four font simulation choices; None is 0, the default value of an unset field.
 */
using System.Runtime.CompilerServices;


internal enum FontSimulation
{

	None,

	ItalicSimulation,

	BoldSimulation,

	BoldItalicSimulation
}
