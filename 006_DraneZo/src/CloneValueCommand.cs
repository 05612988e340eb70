/*
 * Stack command that replaces the top item with a disabled clone of it and declares one
 * DocumentItem argument type.
 */
using System;

[Serializable]
internal sealed class CloneValueCommand : CommandBase6
{
    private bool initialized;

    public CloneValueCommand()
    {
        if (!initialized)
        {
            InitializeArgumentTypes();
            initialized = true;
        }
    }

    public override string GetTypeName()
    {
        return StringTable5.Lookup(-845030038);
    }

    private void InitializeArgumentTypes()
    {
        ArgumentTypes = new Type[] { typeof(DocumentItem) };
    }

    public override bool Execute(EvalStack stack)
    {
        DocumentItem copy = (DocumentItem)stack.Pop().Clone();
        // Only the clone is disabled; the popped item itself is not changed here.
        copy.Disable();
        stack.Push(copy);
        return true;
    }
}
