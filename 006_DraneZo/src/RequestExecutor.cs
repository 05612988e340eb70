/// <summary>
/// Runs a page factory on the context's enabled flag and binding table, then places the result.
/// Compound results go through context.Append, and other results are appended to the value stack
/// view. It returns false only when a non-null result was placed, and a null result returns true
/// with no error. IOException, CodedException and GroupException each send their own error and
/// return true. A CodedException also stores its code and message as a two-element payload in the
/// error table.
/// </summary>
internal sealed class RequestExecutor
{
    public static bool TryExecute(ExecutionContext context, IPageFactory2 factory)
    {
        try
        {
            var result = factory.Create(context.GetIsEnabled(), context.GetBindingTable());

            if (result == null)
            {
                return true;
            }

            if (result.IsCompound())
            {
                context.Append(result);
            }
            else
            {
                ((ObjectArrayList)context.GetValueStackView()).Append(result);
            }

            return false;
        }
        catch (System.IO.IOException)
        {
            ProtocolMessage.SendError(context, new DescribedItem3());
            return true;
        }
        catch (CodedException ex)
        {
            var payload = new PayloadNode2(2, context.GetAllocator());

            payload.SetElement(0, new IntegerValue6(ex.GetErrorCode()));
            payload.SetElement(1, new TextSegment2(ex.Message, context.GetAllocator()));
            context.GetBindingTable().GetErrorTable().SetEntry(StringDecoder2.GetString(1580221636), payload);
            ProtocolMessage.SendError(context, new StringSerializer());
            return true;
        }
        catch (GroupException)
        {
            ProtocolMessage.SendError(context, new TypeTokenTwo());
            return true;
        }
    }
}
