/*
 * Serializable rule that sets allowedTypes to SerializableFlag and TextSegment2 when built with
 * the parameterless constructor. registeredOnce is a per-instance field initialized to false, so
 * every such construction registers.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class KnownTypeSurrogate : LargeRuleSet
{
    public KnownTypeSurrogate()
    {
        if (!registeredOnce)
        {
            Register();
            registeredOnce = true;
        }
    }

    public KnownTypeSurrogate(SerializationInfo info, StreamingContext context) { }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581230924);
    }

    private void Register()
    {
        allowedTypes = new Type[] { typeof(SerializableFlag), typeof(TextSegment2) };
    }

    /// <summary>
    /// Peeks two values from the context, appends false and always reports success.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        context.PeekAbei();
        context.PeekTmr();
        context.Append(false);
        return true;
    }

    private bool registeredOnce = false;
}
