/*
 * Exposes an array of unsigned codes and a dictionary mapping integers to names.
 */
using System.Collections.Generic;

internal interface ISymbolTable
{
	uint[] GetCodes();

	IDictionary<int, string> GetNames();
}
