/*
 * A timed item with a settable integer index and an enabled flag.
 */
using System;

internal interface IToggleable : ITimedItem
{
	Int32 GetIndex();

	void SetIndex(Int32 index);

	bool IsEnabled();

	void SetEnabled(bool enabled);
}
