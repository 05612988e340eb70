/*
 * Disposable over dqz, zrs and aez with a settable integer position and index.
 */
using System;

internal interface IPositionTracker : dqz, zrs, IDisposable, aez
{
	int GetPosition();

	void SetPosition(int position);

	int GetIndex();

	void SetIndex(int index);
}
