/*
 * Action that pushes a new surrogate, built from a table string and the target's current position,
 * onto the target and always reports success.
 */
using System;

[Serializable]
internal sealed class AddItemAction : ActionBase
{
    public override string GetKind()
    {
        return StringTable.GetString(516022929);
    }

    public override bool Execute(IIndexedTarget target)
    {
        IIndexedTarget current = target;
        current.Push(new GlyphSurrogate(StringTable.GetString(516525838), target.GetPosition()));
        return true;
    }
}
