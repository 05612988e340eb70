/*
 * Disposable scope with commit and rollback that returns CSS style declarations, optionally by
 * text.
 */
using System;

internal interface IResourceScope : IDisposable
{
	void Commit();

	ICssStyleDeclaration GetResource();

	ICssStyleDeclaration GetResource(string text);

	void Rollback();
}
