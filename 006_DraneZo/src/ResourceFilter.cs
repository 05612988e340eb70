using System;

/// <summary>
/// The resource filter.
/// </summary>
[Serializable]
internal sealed class ResourceFilter : ConfigurableComponent
{
    /// <summary>
    /// Get the name of the element node.
    /// </summary>
    /// <returns>The kind name.</returns>
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580235224);
    }

    /// <summary>
    /// Process data.
    /// </summary>
    /// <param name="context">The execution context.</param>
    /// <returns>Ok.</returns>
    public override bool Process(ExecutionContext context)
    {
        // The settings object is cast to ProtocolMessage; another type throws
        // InvalidCastException.
        context.Push((ProtocolMessage)this.settings);
        return true;
    }
}
