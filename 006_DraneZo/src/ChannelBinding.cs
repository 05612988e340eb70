/*
 * Wraps a PDF object that is either an array or a single flow node and resolves its entries
 * through the given resource handler. An array yields a member list and leaves first null. A lone
 * flow node yields first and leaves members null. Anything else leaves both null. The
 * parameterless constructor gives the same all-null state.
 */
using System.Collections.Generic;

internal sealed class ChannelBinding : IObjectGroup
{
    private PdfObject source;
    private INode2 first;
    private List<INode2> members;

    public ChannelBinding()
    {
        this.source = null;
        this.first = null;
        this.members = null;
    }

    public ChannelBinding(PdfObject tfp, IDocumentNode3 resHandler)
    {
        source = tfp;

        IItemList3 toUnitArray = tfp.AsArray();
        if (toUnitArray != default(IItemList3))
        {
            first = null;
            members = new List<INode2>();

            IFlowNode iFontDict;
            foreach (PdfObject arrayItem in toUnitArray)
            {
                // Array items that are flow nodes are resolved through FindObject and cast to
                // INode2.
                if ((iFontDict = arrayItem.AsFlowNode()) != default(IFlowNode))
                {
                    members.Add((INode2)resHandler.FindObject(iFontDict));
                }
                else
                {
                    // Other items get an EmptyNode placeholder, so the member count always equals
                    // the array length and the indices stay aligned with the source array.
                    members.Add((INode2)new EmptyNode());
                }
            }
        }
        else
        {
            IFlowNode fontResource;
            if ((fontResource = tfp.AsFlowNode()) != default(IFlowNode))
            {
                members = null;
                first = resHandler.FindObject(fontResource);
            }
            else
            {
                first = null;
                members = null;
            }
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public List<INode2> GetMembers()
    {
        return this.members;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public INode2 GetFirst()
    {
        return this.first;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsEmpty()
    {
        return this.members != null;
    }
}
