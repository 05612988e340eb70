/*
 * A disposable consumer whose Accept takes one hic value.
 */
using System;

internal interface IDisposableSink : IDisposable
{
	void Accept(hic p0);
}
