using System;

/// <summary>
/// Describes a value. This class cannot be inherited.
/// Implements the <see cref="DescriptorBase3" />
/// </summary>
/// <seealso cref="DescriptorBase3" />
[Serializable]
internal sealed class ValueDescriptor2 : DescriptorBase3
{
    /// <summary>
    /// Gets the description.
    /// </summary>
    /// <returns>System.String.</returns>
    public override string GetDescription()
    {
        // This is the only behaviour the class adds to its base.
        return StringDecoder2.GetString(1580225872);
    }
}
