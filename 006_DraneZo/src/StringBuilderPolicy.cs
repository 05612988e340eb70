/*
 * Pooling policy for StringBuilder: Find creates a builder at the initial capacity, and Matches
 * rejects builders grown past the maximum while clearing and accepting the rest.
 */
using System.Text;

internal sealed class StringBuilderPolicy : ResourceBase<StringBuilder>
{
    private int initialCapacity = 100;
    private int maxCapacity = 4096;
    internal int GetInitialCapacity()
    {
        return initialCapacity;
    }

    internal void SetInitialCapacity(int value)
    {
        initialCapacity = value;
    }

    internal int GetMaxCapacity()
    {
        return maxCapacity;
    }

    internal void SetMaxCapacity(int value)
    {
        maxCapacity = value;
    }

    public override StringBuilder Find()
    {
        return new StringBuilder(GetInitialCapacity());
    }

    public override bool Matches(StringBuilder builder)
    {
        // A builder that grew beyond the maximum capacity is turned away so large buffers are not
        // kept.
        if (builder.Capacity > GetMaxCapacity())
        {
            return false;
        }

        // Cleared before acceptance, so a reused builder starts empty but keeps its capacity.
        builder.Clear();
        return true;
    }
}
