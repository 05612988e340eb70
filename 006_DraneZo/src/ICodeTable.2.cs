/*
 * Pairs an array of unsigned codes with an int-to-name dictionary.
 */
using System.Collections.Generic;

internal interface ICodeTable
{
	uint[] Codes();

	IDictionary<int, string> Names();
}
