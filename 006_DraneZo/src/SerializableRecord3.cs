using System;

[Serializable]
internal sealed class SerializableRecord3 : LargeRuleSet
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580455080);
    }

    /// <summary>
    /// The same new item is pushed as an event and also appended as a message; it always reports
    /// success.
    /// </summary>
    public override bool Process(ExecutionContext a)
    {
        SourceItem b = new SourceItem();
        a.PushEvent(b);
        a.Append((ProtocolMessage)b);
        return true;
    }
}
