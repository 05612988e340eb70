using System;

/// <summary>
/// Node that passes its reading and writing state through to the target it wraps.
/// </summary>
internal sealed class StreamWrapperNode : DelegatingNode2, IStreamWrapper, IContentWriter, IPropertySet, IDisposable
{
	/// <summary>
	/// Every member resolves the target through ApplyPendingTarget first and casts it, so a target
	/// not implementing IStreamWrapper throws InvalidCastException.
	/// </summary>
	public bool IsReading()
	{
		return ((IStreamWrapper)ApplyPendingTarget()).IsReading();
	}

	public void SetReading(bool value)
	{
		((IStreamWrapper)ApplyPendingTarget()).SetReading(value);
	}

	public bool IsWriting()
	{
		return ((IStreamWrapper)ApplyPendingTarget()).IsWriting();
	}

	public void SetWriting(bool value)
	{
		((IStreamWrapper)ApplyPendingTarget()).SetWriting(value);
	}
}
