/*
 * Filters keys from a lookup frame by regex and runs an array once for each key it accepts, in two
 * modes chosen by whether continuation is set. In setup mode it reads a lookup name, a name, the
 * array and a pattern from the operand stack, collects keys from one or two lookups, and queues a
 * new instance carrying them on the command queue. That instance handles one key per Process call,
 * pushing each accepted key as a TextSegment2 and queueing the array after it, until the keys run
 * out and Reset clears it.
 */
using System;
using System.Text.RegularExpressions;

[Serializable()]
internal sealed class StructReferenceAction : PluginRegistry
{
    internal ProtocolMessage[] inputs;
    internal ArrayNode continuation;
    /// <summary>
    /// Index of the next entry in inputs; Reset puts it back to 0.
    /// </summary>
    internal int position;
    internal Regex pattern;
    internal TextSegment2 key;
    public StructReferenceAction(ProtocolMessage[] operands, ArrayNode markedContent, Regex filteredList, TextSegment2 name)
    {
        this.inputs = operands;
        this.continuation = markedContent;
        this.pattern = filteredList;
        this.key = name;
    }

    public override string GetKindName()
    {
        return "deviceAGetStructOpReference";
    }

    public override bool Process(ExecutionContext context)
    {
        ConfigTable pdfinfo;
        ProtocolMessage[] operands1, operands2;
        // A null continuation selects setup mode; otherwise this instance is the iterating one.
        if (this.continuation == null)
        {
            // Operands are read in this order: the string literal first, then a name, the array to
            // run per key, and the name that becomes the regex.
            StringLiteral iop = context.PeekIxt();
            IsKnownName(iop.GetText());
            TextSegment2 _n = context.PeekAbei();
            ArrayNode _markedContent = context.PeekAnb();
            TextSegment2 _action = context.PeekAbei();
            Regex reg = PluginRegistry.CreatePattern(_action);
            ProtocolMessage[] operandsInt = null;
            operands1 = new ProtocolMessage[0];
            operands2 = new ProtocolMessage[0];
            pdfinfo = null;
            // The default name takes keys from the FindScope frame followed by those of the
            // CreateDefaultFrame frame.
            if (iop.GetText().Equals(PluginRegistry.DefaultName))
            {
                pdfinfo = context.GetBindingTable().FindScope();
                operands1 = pdfinfo.GetKeys();
                pdfinfo = context.GetBindingTable().CreateDefaultFrame();
                operands2 = pdfinfo.GetKeys();
            }
            else
            {
                // The false lookup goes first; on a miss the true lookup is tried only with
                // logging on, and a miss there, or logging off, sends a TypeTokenTwo error and
                // ends the action.
                pdfinfo = __n7edda528510945e0961db5d3(context, iop.GetText(), false);
                if (pdfinfo == null)
                {
                    if (context.GetIsLogging())
                    {
                        pdfinfo = __n7edda528510945e0961db5d3(context, iop.GetText(), true);
                        if (pdfinfo == null)
                        {
                            ProtocolMessage.SendError(context, new TypeTokenTwo());
                            return true;
                        }
                        operands2 = pdfinfo.GetKeys();
                    }
                    else
                    {
                        ProtocolMessage.SendError(context, new TypeTokenTwo());
                        return true;
                    }
                }
                else
                {
                    operands1 = pdfinfo.GetKeys();
                    // With logging on, keys from the true lookup are added after those from the
                    // false lookup.
                    if (context.GetIsLogging())
                    {
                        pdfinfo = __n7edda528510945e0961db5d3(context, iop.GetText(), true);
                        if (pdfinfo != null)
                        {
                            operands2 = pdfinfo.GetKeys();
                        }
                    }
                }
            }
            // now we need to create our own operands array
            operandsInt = new ProtocolMessage[operands1.Length + operands2.Length];
            // Keys from operands1 come first: 2 keys and 3 keys give a 5-entry array whose first
            // two come from operands1.
            Array.Copy(operands1, 0, operandsInt, 0, operands1.Length);
            Array.Copy(operands2, 0, operandsInt, operands1.Length, operands2.Length);
            context.GetValueStackView().__n8c4763d5e04cbe367d5eecd8();
            ((ObjectArrayList)context.GetValueStackView()).Append(new StructReferenceAction(operandsInt, _markedContent, reg, _n));
            // The queued instance does the iteration, so setup reports false.
            return false;
        }
        else
        {
            // A string or name key is pushed and the array queued only when the regex matches its
            // text; any other key is accepted only when the pattern text is exactly "*".
            if (this.position < this.inputs.Length)
            {
                ProtocolMessage res = (ProtocolMessage)this.inputs[this.position];
                if (res is StringLiteral  || res is TextSegment2)
                {
                    string _key = ((res is StringLiteral ) == true ? ((StringLiteral )res).GetText() : ((TextSegment2)res).ToText());
                    if (pattern.IsMatch(_key))
                    {
                        context.Push((ProtocolMessage)new TextSegment2(_key, context.GetIsLogging()));
                        ((ObjectArrayList)context.GetValueStackView()).Append(continuation);
                    }
                }
                else
                { 
                    if("*".Equals(pattern.ToString()))
                    {
                        context.Push((ProtocolMessage)res);
                        ((ObjectArrayList)context.GetValueStackView()).Append(continuation);
                    }
                }
                this.position++;
                return false;
            }
            else
            {
                // Reset leaves continuation null, so a later Process call on this instance would
                // start in setup mode again.
                Reset();
                return true;
            }
        }
    }

    private void Reset()
    {
        this.position = 0;
        this.inputs = null;
        this.pattern = null;
        this.key = null;
        this.continuation = null;
    }
}
