/*
 * A serializable component whose Process step reads the top of the execution context as either a
 * StringLiteral or a TextSegment2. It appends a decoded suffix to that text and pushes the result,
 * followed by a true SerializableFlag. Any other type reports an error through
 * ProtocolMessage.SendError.
 */
using System;

[Serializable()]
internal sealed class RouteSurrogate : ConfigurableComponent
{
    private bool _initialized = false;
    public RouteSurrogate()
    {
        if (!_initialized)
        {
            InitializeAllowedTypes();
            _initialized = true;
        }
    }

    public RouteSurrogate(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) { }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580223530);
    }

    /// <summary>
    /// Restricts allowedTypes to ProtocolMessage; the default constructor calls this.
    /// </summary>
    private void InitializeAllowedTypes()
    {
        allowedTypes = new System.Type[] { typeof(ProtocolMessage) };
    }

    public override bool Process(ExecutionContext context)
    {
        string text = null;
        if (context.PeekIsOfType(typeof(StringLiteral)))
        {
            text = context.PeekIxt().GetText();
        }
        else if (context.PeekIsOfType(typeof(TextSegment2)))
        {
            text = context.PeekAbei().ToText();
        }
        else
        {
            ProtocolMessage.SendError(context, new NameOnlyHandler());
        }

        // The string is pushed before the flag, so the flag ends up on top of the context.
        context.Push((ProtocolMessage)new StringLiteral(text + StringDecoder2.GetString(1580236483)));
        context.Push((ProtocolMessage)new SerializableFlag(true));

        return true;
    }
}
