/*
 * Disposable stream with a settable integer position and length, which can write a sequence of
 * page states.
 */
using System;
using System.Collections.Generic;

internal interface IStreamCounter : xoe, wsx, IDisposable, ptf
{
	int GetPosition();

	void SetPosition(int position);

	int GetLength();

	void SetLength(int length);

	void WriteAll(IEnumerable<IPageState> states);
}
