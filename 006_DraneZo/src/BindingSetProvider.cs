/*
 * Offers four BorderProperties fields as link entries under fixed names in a fixed order, each
 * cast to IResources, while BuildEntries reports no plain entries at all.
 */
using System.Collections.Generic;

internal sealed class BindingSetProvider : IResources
{
    private BorderProperties designProvider;
    private BorderProperties taggingProvider;
    private BorderProperties signatureProvider;
    private BorderProperties policyProvider;

    public ItemDescriptor2[] BuildEntries()
    {
        return new ItemDescriptor2[] { };
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        var qrcs = new List<ItemDescriptor4>();
        // A null field yields an entry holding null rather than being skipped.
        qrcs.Add(new ItemDescriptor4("DesignProvider", (IResources)designProvider));
        qrcs.Add(new ItemDescriptor4("TaggingProvider", (IResources)taggingProvider));
        qrcs.Add(new ItemDescriptor4("SignatureProvider", (IResources)signatureProvider));
        qrcs.Add(new ItemDescriptor4("PolicyProvider", (IResources)policyProvider));
        return qrcs.ToArray();
    }
}
