/*
 * A disposable scope with begin and end calls that hands out style declarations, either unnamed or
 * by name.
 */
using System;

internal interface IResourceScope : IDisposable
{
	void Begin();

	ICssStyleDeclaration GetStyle();

	ICssStyleDeclaration GetStyle(string name);

	void End();
}
