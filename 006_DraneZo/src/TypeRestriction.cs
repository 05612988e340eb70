using System;
using System.Runtime.Serialization;

/// <summary>
/// Restricts handled values to payload nodes. This class cannot be inherited.
/// Implements the <see cref="SerializableTypeRegistry" />
/// </summary>
/// <seealso cref="SerializableTypeRegistry" />
[Serializable]
internal sealed class TypeRestriction : SerializableTypeRegistry
{
    /// <summary>
    /// Whether the allowed types were set
    /// </summary>
    private bool initialized = false;
    /// <summary>
    /// Initializes a new instance of the <see cref="TypeRestriction" /> class.
    /// </summary>
    public TypeRestriction()
    {
        // The flag is always false inside a fresh constructor, so the types are set on every
        // construction.
        if (!initialized)
        {
            this.InitializeTypes();
            initialized = true;
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TypeRestriction" /> class.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
    /// <param name="context">The destination (see <see cref="StreamingContext" />) for this serialization.</param>
    public TypeRestriction(SerializationInfo info, StreamingContext context)
    {
    }

    /// <summary>
    /// Gets the kind name.
    /// </summary>
    /// <returns>System.String.</returns>
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580232980);
    }

    /// <summary>
    /// Sets the allowed types.
    /// </summary>
    private void InitializeTypes()
    {
        this.allowedTypes = new Type[] { typeof(PayloadNode2) };
    }

    /// <summary>
    /// Processes the specified context.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <returns>System.Boolean.</returns>
    public override bool Process(ExecutionContext context)
    {
        PayloadNode2 node = context.PeekOpn();
        int count = node.Count();
        // When the node needs more items than the context holds, an error is sent and nothing is
        // popped, so the stack stays unchanged.
        if (count > context.GetCount())
        {
            ProtocolMessage.SendError(context, new DefaultTitleProvider());
        }
        else
        {
            // Items are popped from the top and filled from the last slot backwards, which keeps
            // them in their original push order. For example, with a count of 3 the pushes a, b, c
            // end up in slots 0, 1 and 2.
            for (int index = count - 1; index >= 0; index--)
            {
                ProtocolMessage item = context.PopTyped();
                node.SetElement(index, item);
            }

            context.Append(node);
        }

        // True is returned even after an error has been sent.
        return true;
    }
}
