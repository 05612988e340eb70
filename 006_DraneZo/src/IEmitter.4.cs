/*
 * Emits a list of tokens to a writer under the given options.
 */
using System.Collections.Generic;

internal interface IEmitter
{
	void Emit(IWriter2 cbObject, IOptions pm, List<IToken> glyphsLst);
}
