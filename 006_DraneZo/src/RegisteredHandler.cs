/*
 * Command that registers itself under a fixed name and runs a query wrapped around a truncated
 * fragment, always returning null.
 */
using System.Collections.Generic;

internal sealed class RegisteredHandler : CommandBase
{
    internal override string RenderFragment(string target, string text)
    {
        ApplyTarget(target);
        ExecuteQuery(StringDecoder2.GetString(1579455919) + TruncateAt(target, text) + StringDecoder2.GetString(1579455926));
        Cleanup();
        return null;
    }

    internal override string ResolveName(string name)
    {
        return null;
    }

    internal override void Register(Dictionary<string, ResourceScope4> handlers)
    {
        // Dictionary.Add throws if this name is already registered.
        handlers.Add(StringDecoder2.GetString(1580689161), this);
    }
}
