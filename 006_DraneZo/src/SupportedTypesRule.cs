using System;

[Serializable]
internal sealed class SupportedTypesRule : nuc
{
    private bool initialized;

    public SupportedTypesRule()
    {
        if (!initialized)
        {
            // Runs once, inside the constructor, so exqv holds its type list as soon as the rule
            // is built.
            InitializeSupportedTypes();
            initialized = true;
        }
    }

    public override string GetRuleName()
    {
        return StringTable2.ezih(936788817);
    }

    private void InitializeSupportedTypes()
    {
        // Replaces exqv with a one-element array that holds only FontSource2.
        exqv = new System.Type[]
        {
            typeof(FontSource2)
        };
    }

    public override bool Evaluate(RenderContext2 context)
    {
        context.__n5594d186d0a794d8ae7226fe();
        // Returns true whatever the call on the context did, so this rule always evaluates as
        // passed.
        return true;
    }
}
