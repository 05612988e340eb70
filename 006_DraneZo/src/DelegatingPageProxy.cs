/*
 * Forwards every position, length and item call to whatever ApplyPendingTarget returns, cast to
 * IStreamWriter, so each access goes through that method before reaching a writer.
 */
using System.Collections.Generic;

internal sealed class DelegatingPageProxy : DelegatingNode2, IStreamWriter, IContentWriter, IPropertySet, System.IDisposable, IIrxSource
{
    public int GetPosition()
    {
        // If the returned object does not implement IStreamWriter, the cast throws
        // InvalidCastException.
        return ((IStreamWriter)ApplyPendingTarget()).GetPosition();
    }

    public void SetPosition(int position)
    {
        ((IStreamWriter)ApplyPendingTarget()).SetPosition(position);
    }

    public int GetLength()
    {
        return ((IStreamWriter)ApplyPendingTarget()).GetLength();
    }

    public void SetLength(int length)
    {
        ((IStreamWriter)ApplyPendingTarget()).SetLength(length);
    }

    public IEnumerable<IExtendedWriter> GetItems()
    {
        return ((IStreamWriter)ApplyPendingTarget()).GetItems();
    }
}
