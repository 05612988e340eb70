/*
 * Exposes records over a buffer window by resolving them through an attached resolver. Enumeration
 * wraps ReadNext in a SentinelEnumerator, so each step calls Cursor().Resolve(this).
 */
using System.Runtime.CompilerServices;
using System;
using System.Collections;
using System.Collections.Generic;

internal abstract class RecordSequence2 : IEnumerable<IRecordReader>, IEnumerable
{
	/// <summary>
	/// Null until AttachCursor is called, so ReadCurrent and enumeration need a cursor attached
	/// first.
	/// </summary>
	private IResolver cursor;
	private IBufferWindow descriptor;
	protected RecordSequence2(IBufferWindow window)
	{
		SetDescriptor(window);
	}
	public IResolver Cursor()
	{
		return cursor;
	}
	private void SetCursor(IResolver resolver)
	{
		cursor = resolver;
	}
	public IBufferWindow Descriptor()
	{
		return descriptor;
	}
	private void SetDescriptor(IBufferWindow window)
	{
		descriptor = window;
	}
	public IRecordReader ReadCurrent()
	{
		return Cursor().Resolve(this);
	}
	public string DescriptorName()
	{
		return Descriptor().GetName();
	}
	public void AttachCursor(IResolver resolver)
	{
		SetCursor(resolver);
	}
	public IEnumerator<IRecordReader> GetEnumerator()
	{
		// Each step of the returned enumerator goes through ReadNext, so it resolves against
		// whichever cursor is attached at that moment.
		return new SentinelEnumerator(new Func<IRecordReader>(ReadNext));
	}
	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
	private IRecordReader ReadNext()
	{
		return ReadCurrent();
	}
}
