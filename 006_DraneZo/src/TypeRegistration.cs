using System;
using System.Runtime.Serialization;

/// <summary>
/// The TypeRegistration.
/// </summary>
[Serializable]
internal sealed class TypeRegistration : LargeRuleSet
{
    /// <summary>
    /// The value of counter.
    /// </summary>
    private bool counter = false;

    /// <summary>
    /// Initializes a new instance of the <see cref="TypeRegistration"/> class.
    /// </summary>
    public TypeRegistration()
    {
        // Counter is always false on a new instance, so AddType runs in every parameterless
        // construction.
        bool needAddType = !counter;
        if (needAddType)
        {
            AddType();
            counter = true;
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TypeRegistration"/> class.
    /// </summary>
    /// <param name="info">The serialization info.</param>
    /// <param name="context">The streaming context.</param>
    public TypeRegistration(SerializationInfo info, StreamingContext context)
    {
    }

    /// <summary>
    /// Get the name of the element node.
    /// </summary>
    /// <returns>The kind name.</returns>
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581234034);
    }

    /// <summary>
    /// Register the allowed types.
    /// </summary>
    private void AddType()
    {
        // Only IntegerValue6 is listed as allowed.
        allowedTypes = new Type[] { typeof(IntegerValue6) };
    }

    /// <summary>
    /// Process data by reporting a fault.
    /// </summary>
    /// <param name="context">The execution context.</param>
    /// <returns>Ok.</returns>
    public override bool Process(ExecutionContext context)
    {
        // Processing always sends a fault yet still returns true.
        ProtocolMessage.SendError(context, new SerializableFault());
        return true;
    }
}
