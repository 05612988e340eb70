/*
 * Operator that removes a key's entry from the session's current section, using the key given at
 * construction or else one popped from the evaluation stack.
 */
using System;

[Serializable]
internal sealed class LowSurrogate : FontEmbedder
{
    private bool initialized;

    private NamedKey key;

    public LowSurrogate()
    {
        if (!initialized)
        {
            InitializeArgumentTypes();
            initialized = true;
        }
    }

    public LowSurrogate(NamedKey namedKey)
    {
        if (!initialized)
        {
            InitializeArgumentTypes();
            initialized = true;
        }
        key = namedKey;
    }

    private void InitializeArgumentTypes()
    {
        ArgumentTypes = new Type[1] { typeof(NamedKey) };
    }

    public override string GetName()
    {
        return StringTable5.Lookup(-844232482);
    }

    public override bool ThrowUnsupported(EvalStack stack)
    {
        if (key == null)
        {
            key = stack.PopKey();
        }
        stack.GetSessionState().GetCurrentSection().RemoveEntry((DocumentItem)key);
        // The stored key is cleared after each run, so later runs pop their key from the stack.
        key = null;
        return true;
    }
}
