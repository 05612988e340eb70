/*
 * Initializer whose Apply replaces the shared InitializerBase.Defaults with a new DefaultTable and
 * always returns true.
 */
using System;

[Serializable]
internal sealed class DefaultInitializer : InitializerBase
{
    public override string GetTypeName()
    {
        return StringTable2.GetString2(2122279071);
    }

    public override bool Apply(Container container)
    {
        InitializerBase.Defaults = new DefaultTable();
        return true;
    }
}
