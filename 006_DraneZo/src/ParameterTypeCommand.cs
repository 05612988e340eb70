/*
 * Command taking a ConfigSection and a ValueList3. On execution it reads both from the evaluation
 * stack and builds a glyph from the section and the list's values as floats. It then pushes the
 * result as a DocumentItem.
 */
using System;

[Serializable]
internal sealed class ParameterTypeCommand : FontEmbedder
{
    private bool initialized;

    public ParameterTypeCommand()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public override string GetName()
    {
        return StringTable5.Lookup(-845025514);
    }

    private void InitializeTypes()
    {
        ParameterTypes = new[]
        {
            typeof(ConfigSection), typeof(ValueList3)
        };
    }

    public override bool ThrowUnsupported(EvalStack a)
    {
        ValueList3 values = a.PeekAsOperation();
        ConfigSection section = a.PeekAsBinding();
        a.Push((DocumentItem)BuildGlyph(section, values.ToFloatArray(), a));
        return true;
    }
}
