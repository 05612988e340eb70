/*
 * Disposable, cloneable, subscribable picture data that reports whether it is empty or valid, and
 * returns copied, appended, prepended or trimmed IBlipData.
 */
using System;

internal interface IBlipData : ISubscribable, ICloneable, IDisposable
{
	bool IsEmpty();

	bool IsValid();

	IBlipData Copy();

	IBlipData Append();

	IBlipData Prepend();

	IBlipData Trim();
}
