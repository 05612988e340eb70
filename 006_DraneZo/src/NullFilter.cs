/*
 * Operator whose processing leaves the execution context untouched and always reports success.
 */
using System;
using System.Diagnostics;
using System.Xml.XPath;

[System.Serializable]
internal sealed class NullFilter : StyleSynchronizer
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580225537);
    }
    public override bool Process(ExecutionContext context)
    {
        return true;
    }
}
