/*
 * Stack command that deletes the file named by a text operand. An empty stack reports an error,
 * and a name starting with '%' reports a file-not-found result without touching the file system;
 * each path that completes returns true.
 */
using System;

[Serializable]
internal sealed class TempFileCleaner : Command2
{
    private bool initialized;

    public TempFileCleaner()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public override string GetName()
    {
        return StringTable5.Lookup(-845029809);
    }

    private void InitializeTypes()
    {
        OperandTypes = new Type[] { typeof(TextSegment6) };
    }

    public override bool Process(EvalStack a)
    {
        if (!a.HasItems())
        {
            DocumentItem.ReportError(a, new LabelProvider4());
            return true;
        }
        TextSegment6 segment = a.PeekAsArrayRef();
        if (segment.GetCharAt(0) == '%')
        {
            DocumentItem.ReportError(a, new FileNotFoundResult());
        }
        else
        {
            // File.Delete raises no error when the file does not exist.
            System.IO.File.Delete(segment.GetString());
        }
        return true;
    }
}
