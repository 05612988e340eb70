/*
 * Disposable contract that accepts an IVisitor2 through Submit.
 */
using System;

internal interface ISubmitter : IDisposable
{
	void Submit(IVisitor2 visitor);
}
