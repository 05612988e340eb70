using System;

/// <summary>
/// Key wrapping an integer value.
/// </summary>
internal sealed class ValueKey3 : Node8
{
    /// <summary>
    /// Gets the value.
    /// </summary>
    public readonly int Value;

    /// <summary>
    /// Initializes a new instance of the <see cref="ValueKey3" /> class.
    /// </summary>
    /// <param name="groupGuid">The value.</param>
    public ValueKey3(int groupGuid):base(0)
    {
        this.Value = groupGuid;
    }

    /// <summary>
    /// Gets the value that should be tested for in Equals.
    /// </summary>
    /// <returns> The value to be used in equality testing.</returns>
    public override DynamicArray<object> GetArguments()
    {
        return new DynamicArray<object>(new object[] { this.Value });
    }

    /// <summary>
    /// Gets the type name.
    /// </summary>
    /// <returns> Type name converted to text.</returns>
    public override string GetTypeName()
    {
        return StringDecoder2.GetString(1579334174);
    }

    /// <summary>
    /// Hashes only Value, matching Equals, so equal keys hash alike.
    /// </summary>
    public override int GetHashCode()
    {
        return Signature2.ComputeHash(0, new object[] { this.Value });
    }

    public override bool Equals(object obj)
    {
        ValueKey3 other = default;
        if (this == obj)
        {
            return true;
        }

        other = obj as ValueKey3;
        if (other == null)
        {
            return false;
        }

        // Equality depends on Value alone; the base constructor argument and any base state are
        // not compared.
        if (!TypeHelper.AreEqual<object>(this.Value, other.Value))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Creates a display string for the current value.
    /// </summary>
    /// <returns> String, contains the current value.</returns>
    public override string GetDisplayName()
    {
        return Signature2.FormatCall(StringDecoder2.GetString(1579334174), new object[] { this.Value });
    }
}
