/*
 * A two-phase step over an execution context. On the first pass it needs an array node on top of
 * the stack. It duplicates the top binding-table entry, replaces the array with a disabled clone,
 * and appends a resuming instance beneath that clone. On its own pass, the resuming instance pops
 * the binding entry, so each push is matched by one pop.
 */
using System;


using System.Linq;


[Serializable]
internal sealed class TypedObjectReader : ElementSet
{
    private bool isResuming;

    private TypedObjectReader(bool resuming)
    {
        isResuming = resuming;
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581233215);
    }

    public override bool Process(ExecutionContext context)
    {
        bool result;
        if (!isResuming)
        {
            // Without an array node on top, it sends an error and returns true, and changes
            // neither the binding table nor the value stack.
            if (!context.IsTopOfType(typeof(ArrayNode)))
            {
                ProtocolMessage.SendError(context, new NameOnlyHandler());
                result = true;
            }
            else
            {
                ArrayNode top = context.PeekAnb();
                context.GetBindingTable().Append(context.GetBindingTable().Peek());
                ArrayNode copy = (ArrayNode)top.CloneMessage();
                copy.Disable();
                context.GetValueStackView().Pop();
                ((ObjectArrayList)context.GetValueStackView()).Append(new TypedObjectReader(true));
                ((ObjectArrayList)context.GetValueStackView()).Append(copy);
                result = false;
            }
        }
        else
        {
            context.GetBindingTable().Pop();
            result = true;
        }

        return result;
    }
}
