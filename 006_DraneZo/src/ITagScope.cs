/*
 * A disposable scope with Begin and End calls and a style lookup, with or without a string
 * argument.
 */
using System;

internal interface ITagScope : IDisposable
{
	void Begin();

	ICssStyleDeclaration GetStyle();

	ICssStyleDeclaration GetStyle(string p0);

	void End();
}
