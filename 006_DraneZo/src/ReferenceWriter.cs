/*
 * Stack operation that pushes two named settings entries and then the settings object itself,
 * which leaves the settings on top.
 */
using System;
using System.Linq;

[Serializable]
internal sealed class ReferenceWriter : ProviderRegistry
{
    public override string GetName()
    {
        return StringTable5.Lookup(-845030336);
    }

    public override bool Execute(EvalStack stack)
    {
        stack.Push(this.settings.GetEntryByName(StringTable5.Lookup(-845030308)));
        stack.Push(settings.GetEntryByName(StringTable5.Lookup(-844952768)));
        stack.Push((DocumentItem)settings);
        return true;
    }
}
