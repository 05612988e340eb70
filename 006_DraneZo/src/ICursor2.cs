/*
 * Disposable, cloneable, positioned cursor contract with start and end checks; Copy, Advance,
 * Retreat and Fork each return an ICursor2.
 */
using System;

internal interface ICursor2 : IPositionedObject, ICloneable, IDisposable
{
	bool IsStart();

	bool IsEnd();

	ICursor2 Copy();

	ICursor2 Advance();

	ICursor2 Retreat();

	ICursor2 Fork();
}
