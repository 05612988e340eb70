/*
 * Instruction that takes a string key, picks a declaring value by the type of the next stream
 * item, and resolves a target from the two. When nothing resolves, it pops an attributes value and
 * appends a code, then -1 and true. A DisplayNameSupplement target appends false, and any other
 * target goes to SendError. Process returns true in every case.
 */
using System;

[Serializable]
sealed class TypeCheckInstruction : PluginRegistry
{
    public override string GetKindName() { return StringDecoder2.GetString(1581228624); }

    public override bool Process(ExecutionContext stream)
    {
        StringLiteral key = stream.PeekIxt();
        IsKnownName(key.GetText());

        ProtocolMessage declaringClass = null;

        if (stream.IsNextOfType(typeof(StringLiteral)))
            declaringClass = stream.PeekIxt();
        else if (stream.IsNextOfType(typeof(TextSegment2)))
            declaringClass = stream.PeekAbei();
        else
            declaringClass = stream.PopTyped();

        DescriptorBase3 type = ResolveTarget(stream, key, declaringClass);

        if (type == null)
        {
            ProtocolMessage attribs = stream.PopTyped();

            // Code 2 is appended only when the key equals DefaultName, the attributes table has
            // the decoded entry, and that entry's font full name matches the declaring value's
            // text; every other case appends 1.
            if (key.GetText().Equals(DefaultName))
            {
                ConfigTable table = (ConfigTable)(object)attribs;

                if (table.GetEntries().ContainsKey(new StringLiteral(StringDecoder2.GetString(1580211350))))
                {
                    FontReference attrib = ((StateOperator)(object)table.GetItem(StringDecoder2.GetString(1580211350))).GetState();

                    if (attrib.GetFontSpec().GetFullName().Equals(declaringClass.ToString()))
                        stream.Append(2);
                    else
                        stream.Append(1);
                }
                else
                    stream.Append(1);
            }
            else
                stream.Append(1);

            stream.Append(-1);
            stream.Append(true);
        }
        else if (type is DisplayNameSupplement)
            stream.Append(false);
        else
            ProtocolMessage.SendError(stream, type);

        return true;
    }
}
