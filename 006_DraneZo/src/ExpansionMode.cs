/*
 * Three expansion levels; None is 0, Small 1, All 2.
 */
using System.Runtime.CompilerServices;


internal enum ExpansionMode
{

	None,

	Small,

	All
}
