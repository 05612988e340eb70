using System.Collections.Generic;

internal interface IRangeMerger
{
    ILinkedItems Merge(IMetadataHeader first, IMetadataHeader last);

    /// <summary>
    /// The node overload can reach neighbours through Next and Previous without searching the list.
    /// </summary>
    ILinkedItems Merge(LinkedListNode<IMetadataHeader> first, LinkedListNode<IMetadataHeader> last);
}
