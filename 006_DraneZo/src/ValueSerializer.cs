/*
 * Runs one stack operation based on the type at the top of the context. A TextSegment2 or
 * SignableDocumentStream is asked to Create a ProtocolMessage from the context's enabled flag and
 * binding table. On success the result and a true flag are appended, and when Create returns null,
 * false is appended. Any other top type, and each caught exception kind, is reported through
 * ProtocolMessage.SendError with its own error object, and Process returns true in every case.
 */
using System;
using System.IO;

/// <summary>
/// Replaces the top of the stack by its signable stream form and pushes whether that succeeded.
/// </summary>
[Serializable]
internal sealed class ValueSerializer : ArrayOperationBase
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580436853);
    }

    public override bool Process(ExecutionContext context)
    {
        try
        {
            if (context.IsTopOfType(typeof(TextSegment2)))
            {
                TextSegment2 segment = context.PeekAbei();
                ProtocolMessage created = segment.Create(context.GetIsEnabled(), context.GetBindingTable());
                if (created != null)
                {
                    // On success the segment is appended before the created message and the flag,
                    // so true ends on top with the message beneath it.
                    context.Append((ProtocolMessage)segment);
                    context.Append(created);
                    context.Append(true);
                }
                else
                {
                    context.Append(false);
                }
            }
            else if (context.IsTopOfType(typeof(RecordBase2)))
            {
                // Casting through object makes a mismatch fail at run time with
                // InvalidCastException, which is reported as the DefaultStringProvider error.
                SignableDocumentStream stream = (SignableDocumentStream)(object)context.PeekJgd();
                ProtocolMessage result = stream.Create(context.GetIsEnabled(), context.GetBindingTable());
                if (result != null)
                {
                    context.Append(result);
                    context.Append(true);
                }
                else
                {
                    context.Append(false);
                }
            }
            else
            {
                ProtocolMessage.SendError(context, new NameOnlyHandler());
            }
        }
        catch (InvalidCastException)
        {
            ProtocolMessage.SendError(context, new DefaultStringProvider());
        }
        catch (IOException)
        {
            ProtocolMessage.SendError(context, new DescribedItem3());
        }
        catch (CodedException)
        {
            ProtocolMessage.SendError(context, new StringSerializer());
        }
        catch (GroupException)
        {
            ProtocolMessage.SendError(context, new TypeTokenTwo());
        }
        return true;
    }
}
