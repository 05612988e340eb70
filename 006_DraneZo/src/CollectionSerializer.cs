/*
 * Reads values from a Directive source into a TextSegment6 buffer taken from the evaluation stack,
 * then pushes the filled segment and a completion flag. ReadFrom stores one value from GetVersion
 * per buffer slot, stops early on a negative value, and flushes the source as a DocumentStream on
 * both the early and full paths. After a full read, HandlePrefix may push the text back into the
 * source. The constructor sets ParameterTypes once, guarded by the initialized flag.
 */
using System;
using System.IO;
using System.Text;

[Serializable]
internal sealed class CollectionSerializer : Command2
{
    private bool initialized;

    public CollectionSerializer()
    {
        if (!this.initialized)
        {
            this.InitializeParameterTypes();
            this.initialized = true;
        }
    }

    public override string GetTypeName()
    {
        return StringTable5.Lookup(-844233654);
    }

    private void InitializeParameterTypes()
    {
        this.ParameterTypes = new Type[] { typeof(Directive), typeof(TextSegment6) };
    }

    public override bool ReadFrom(EvalStack stack)
    {
        TextSegment6 buffer = stack.PeekAsArrayRef();
        Directive source = stack.PeekAsEventValue();

        // A buffer with no slots reports an error instead of reading, and the method still returns
        // true.
        if (buffer.GetCount() <= 0)
        {
            DocumentItem.ReportError(stack, new DisplayNameProvider());
        }
        else
        {
            try
            {
                int value = -1;
                for (int i = 0; i < buffer.GetCount(); i++)
                {
                    value = source.GetVersion();
                    // A negative value ends input early, so only the i values already stored are
                    // pushed, followed by false; with a 10-slot buffer and input ending after 4
                    // values, Slice(0, 4) and false are pushed.
                    if (value < 0)
                    {
                        ((DocumentStream)source).Flush();
                        stack.Push(buffer.Slice(0, i));
                        stack.Push(false);
                        return true;
                    }
                    // Only the low 8 bits are kept, so a value of 0x1FF is stored as 0xFF.
                    buffer.SetCharAt(i, value & 255);
                }
                ((DocumentStream)source).Flush();
                TextSegment6 result = buffer.Tail(0);
                stack.Push(result);
                stack.Push(true);
                this.HandlePrefix(stack, source, result.GetString());
            }
            catch (IOException)
            {
                DocumentItem.ReportError(stack, new ErrorInfo());
            }
        }
        return true;
    }

    private void HandlePrefix(EvalStack stack, Directive source, string text)
    {
        // The text is pushed back as UTF-8 bytes only when flag C is set and the text starts with
        // the looked-up prefix.
        if (stack.GetFlagC() && text.StartsWith(StringTable5.Lookup(-845034639)))
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            ((DocumentStream)source).Unread(bytes);
        }
    }
}
