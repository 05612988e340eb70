/*
 * Records, per page, which tag structures appear on it and, per tag structure, which children it
 * points to, then trims each list down to one surviving entry. RegisterCall and RegisterReference
 * fill blockSuccessors and operations, and RegisterCall also fills branchTargets through
 * AddOperandWithLink. The Reduce methods then keep the first entry of each list and rework the
 * objects behind the dropped entries, using contentByKey to find them. Every list is created
 * holding one item, so the reduce steps never see an empty list.
 */
using System.Collections.Generic;

internal sealed class FlowGraphBuilder
{
    private readonly IConversionContext context;
    private Dictionary<int, TextCollector2> contentByKey;
    /// <summary>
    /// Page object number to the tag structure ids seen on that page, in first-seen order and
    /// without repeats.
    /// </summary>
    internal readonly SortedDictionary<int, List<int>> blockSuccessors = new SortedDictionary<int, List<int>>();
    /// <summary>
    /// Tag structure id to its children: a LinkedOperand for a linked child index, otherwise a
    /// ValueOperand; repeats are filtered by ValueKey equality.
    /// </summary>
    internal readonly SortedDictionary<int, List<ValueKey>> operations = new SortedDictionary<int, List<ValueKey>>();
    /// <summary>
    /// Child index to the page object numbers it was linked with; after reduction only the first
    /// one remains.
    /// </summary>
    internal readonly SortedDictionary<int, List<int>> branchTargets = new SortedDictionary<int, List<int>>();
    internal readonly Dictionary<int, int> targetIndices = new Dictionary<int, int>();

    public FlowGraphBuilder(IConversionContext pdfOptimizer, Dictionary<int, TextCollector2> tagStructDictionary)
    {
        this.context = pdfOptimizer;
        this.contentByKey = tagStructDictionary;
    }

    /// <summary>
    /// Returns without recording anything when the page structure gives null, so items without a
    /// page never enter the maps.
    /// </summary>
    public void RegisterCall(IContentNode literalNode, PdfStream pageStructure, TextCollector2 tagStruct)
    {
        if (pageStructure.__n83105f9f05433dc44be515ee() == null)
        {
            return;
        }
        
        int pageObjectNumber = pageStructure.__n83105f9f05433dc44be515ee().__n36ed031f86baed71a7a0b0b7();
        int tagStructId = literalNode.__nd86d8eada2174952ac675c12().__n36ed031f86baed71a7a0b0b7();
        int tagStructChildIndex = literalNode.__n36ed031f86baed71a7a0b0b7();
        
        List<int> structIds;
        if ((!blockSuccessors.ContainsKey(pageObjectNumber)))
        {
            structIds = new List<int>();
            structIds.Add(tagStructId);
            blockSuccessors.Add(pageObjectNumber, structIds);
        }
        else
        {
            structIds = blockSuccessors[pageObjectNumber];
            if ((!structIds.Contains(tagStructId)))
            {
                structIds.Add(tagStructId);
            }
        }

        // The child goes in as a linked operand, and the tagStruct content's number becomes its
        // branch target.
        this.AddOperandWithLink(tagStructId, tagStructChildIndex, tagStruct.GetContent().__n36ed031f86baed71a7a0b0b7());
    }
    
    /// <summary>
    /// Same bookkeeping as RegisterCall, except the child is stored as a plain ValueOperand and no
    /// branch target is added.
    /// </summary>
    public void RegisterReference(BoundElement markedContent, PdfStream pageStructure)
    {
        if (pageStructure.__n83105f9f05433dc44be515ee() == null)
        {
            return;
        }
        
        int pageObjectNumber = pageStructure.__n83105f9f05433dc44be515ee().__n36ed031f86baed71a7a0b0b7();
        int tagStructId = markedContent.__nd86d8eada2174952ac675c12().__n36ed031f86baed71a7a0b0b7();
        int tagStructChildIndex = markedContent.__n36ed031f86baed71a7a0b0b7();

        List<int> structIds;
        if ((!this.blockSuccessors.ContainsKey(pageObjectNumber)))
        {
            structIds = new List<int>();
            structIds.Add(tagStructId);
            this.blockSuccessors.Add(pageObjectNumber, structIds);
        }
        else
        {
            structIds = this.blockSuccessors[pageObjectNumber];
            if ((!structIds.Contains(tagStructId)))
            {
                structIds.Add(tagStructId);
            }
        }
        this.AddOperand(tagStructId, tagStructChildIndex);
    }
    /// <summary>
    /// Creates the list on first use, otherwise appends only if an equal LinkedOperand is not
    /// already there, then records the branch target either way.
    /// </summary>
    public void AddOperandWithLink(int tagStructId, int tagStructChildIndex, int tagPageObjectNumber)
    {
        List<ValueKey> children;
        if ((!this.operations.ContainsKey(tagStructId)))
        {
            children = new List<ValueKey>();
            children.Add(new LinkedOperand(tagStructChildIndex));
            this.operations.Add(tagStructId, children);
        }
        else
        {
            children = this.operations[tagStructId];
            ValueKey child = new LinkedOperand(tagStructChildIndex);
            if ((!children.Contains(child)))
            {
                children.Add(child);
            }
        }
        this.AddBranchTarget(tagStructChildIndex, tagPageObjectNumber);
    }

    /// <summary>
    /// Keeps the page numbers for one child index unique and in insertion order. For example, calls
    /// (3,10), (3,12), (3,10) leave branchTargets[3] = [10, 12].
    /// </summary>
    public void AddBranchTarget(int tagSructChildIndex, int tagPageObjectNumber)
    {
        List<int> pageNumbers;
        if ((!this.branchTargets.ContainsKey(tagSructChildIndex)))
        {
            pageNumbers = new List<int>();
            pageNumbers.Add(tagPageObjectNumber);
            this.branchTargets.Add(tagSructChildIndex, pageNumbers);
            return;
        }
        
        pageNumbers = this.branchTargets[tagSructChildIndex];
        if ((!pageNumbers.Contains(tagPageObjectNumber)))
        {
            pageNumbers.Add(tagPageObjectNumber);
        }
    }
    
    /// <summary>
    /// Despite the parameter name, RegisterReference passes the child index here, and it is wrapped
    /// unchanged in a ValueOperand.
    /// </summary>
    private void AddOperand(int tagStructId, int pageObjectNumber)
    {
        List<ValueKey> children;
        if ((!this.operations.ContainsKey(tagStructId)))
        {
            children = new List<ValueKey>();
            children.Add(new ValueOperand(pageObjectNumber));
            this.operations.Add(tagStructId, children);
            return;
        }
        
        children = this.operations[tagStructId];
        ValueKey child = new ValueOperand(pageObjectNumber);
        if ((!children.Contains(child)))
        {
            children.Add(child);
        }
    }

    /// <summary>
    /// Keeps the first page number and gives each later one its own FontFile through
    /// CloneWrappedTarget, working from the end of the list. For example, [5, 9, 12] clones for 12
    /// and then 9, leaves [5] and returns 5. Every number must be a key of contentByKey holding a
    /// PdfFontWrapper. Once reduced, a second call just returns the survivor.
    /// </summary>
    private int ReduceTarget(int rootTagStructChildKey)
    {
        List<int> pageNumbers = this.branchTargets[rootTagStructChildKey];
        int count = pageNumbers.Count;
        if (count == 1)
        {
            return pageNumbers[0];
        }

        for (int i = count - 1; i > 0; --i)
        {
            int pageNumber = pageNumbers[i];
            PdfFontWrapper wrapper = (this.contentByKey[pageNumber].GetContent() as PdfFontWrapper);
            this.CloneWrappedTarget(wrapper!);
        }
        pageNumbers.RemoveRange(1, count - 1);
        return pageNumbers[0];
    }

    /// <summary>
    /// Only the list contents change while the keys are enumerated, so the SortedDictionary itself
    /// is not modified during the loop.
    /// </summary>
    public void ReduceAllTargets()
    {
        int targetKey = 0;
        foreach (int key in this.branchTargets.Keys)
        {
            targetKey = key;
            this.ReduceTarget(targetKey);
        }
    }

    /// <summary>
    /// Keeps the first child and reworks each later one before removing it. A linked child first
    /// has its target list reduced, then the surviving wrapper's descriptor is rebuilt. A plain
    /// child's key is looked up in contentByKey as a BoundElement and its descriptor rebuilt. The
    /// result is the first child's resolved key.
    /// </summary>
    private int ReduceOperand(int tagStructKey)
    {
        List<ValueKey> children = this.operations[tagStructKey];
        int count = children.Count;
        if (count == 1)
        {
            return this.ResolveKey(children[0]);
        }

        for (int i = count - 1; i > 0; --i)
        {
            ValueKey child = children[i];
            if ((child as LinkedOperand) != null)
            {
                int targetKey = this.ReduceTarget(child.GetKey());
                this.RefreshWrappedTarget((this.contentByKey[targetKey].GetContent() as PdfFontWrapper)!);
                continue;
            }
            
            this.RefreshElement((this.contentByKey[child.GetKey()].GetContent() as BoundElement)!);
        }
        children.RemoveRange(1, count - 1);
        return this.ResolveKey(children[0]);
    }
    
    /// <summary>
    /// Plain operands resolve to their own key. Linked ones resolve to the page number that
    /// survives reduction of their branch target list.
    /// </summary>
    private int ResolveKey(ValueKey tagStructChild)
    {
        if (!(tagStructChild is LinkedOperand))
        {
            return tagStructChild.GetKey();
        }

        int pageNumber = ReduceTarget(tagStructChild.GetKey());
        return pageNumber;
    }

    public void ReduceAllOperands()
    {
        foreach (int key in operations.Keys)
        {
            ReduceOperand(key);
        }
    }

    /// <summary>
    /// A tag structure listed under several pages is reduced on its first visit. Later visits find
    /// a single child and only resolve it.
    /// </summary>
    public void ReduceAllSuccessors()
    {
        int pageKey = default;
        foreach (int key in blockSuccessors.Keys)
        {
            pageKey = key;

            foreach (int structKey in blockSuccessors[pageKey])
            {
                ReduceOperand(structKey);
            }
        }
    }

    /// <summary>
    /// Follows the first item under the decoded key in the wrapper's map to a source object, then
    /// follows another decoded key from there to a parent object. A new FontFile is built over the
    /// source and given a descriptor made from the parent, when one is produced. It then replaces
    /// that first item and becomes the wrapper's wrapped target, so this wrapper stops sharing the
    /// object that the surviving entry keeps.
    /// </summary>
    private void CloneWrappedTarget(PdfFontWrapper tagStruct)
    {
        INamedValueMap source = context.GetDocument().hfra().bnir((IStreamObject)tagStruct.__na9da9eac0c02df734c1add76()[StringDecoder2.GetString(1580229090)].GetSdl()[0].__na9da9eac0c02df734c1add76())
            .__na9da9eac0c02df734c1add76();
        INamedValueMap parent = context.GetDocument().hfra().bnir((IStreamObject)source[StringDecoder2.GetString(1580228935)].__na9da9eac0c02df734c1add76())
            .__na9da9eac0c02df734c1add76();
        
        IDocumentElement? descriptor = PdfObjectFactory.doci(tagStruct, new LazyPdfObject((DocumentContext)context.GetDocument().hfmi.__n269fb76b3df4cc1da017bd42(),
            context.GetDocument().hfmi.__n269fb76b3df4cc1da017bd42().__nbf4de1c10f1baece75e16c6f()
                .__nf1f94fae131207b915e21028(), 0, (IStreamObject)parent));
        
        FontFile copy = new FontFile(new LazyPdfObject((DocumentContext)context.GetDocument().hfmi.__n269fb76b3df4cc1da017bd42(), context.GetDocument().hfmi.__n269fb76b3df4cc1da017bd42().__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, (IStreamObject)source));
        if (descriptor != null)
        {
            copy.SetDescriptorAndStore(descriptor);
        }
        
        copy.ParentFont(tagStruct);
        tagStruct.__na9da9eac0c02df734c1add76()[StringDecoder2.GetString(1580229090)].GetSdl()[0] = copy;
        tagStruct.SetWrappedTarget(copy);
    }

    /// <summary>
    /// Rebuilds the descriptor of the wrapper's current FontFile from the parent entry of that
    /// FontFile's own map, and leaves the old descriptor when none is produced.
    /// </summary>
    private void RefreshWrappedTarget(PdfFontWrapper tagStruct)
    {
        INamedValueMap parent = this.context.GetDocument().hfra().bnir((IStreamObject)tagStruct.GetWrappedTarget().__na9da9eac0c02df734c1add76()[StringDecoder2.GetString(1580228935)].__na9da9eac0c02df734c1add76())
            .__na9da9eac0c02df734c1add76();
        IDocumentElement? descriptor = PdfObjectFactory.doci(tagStruct, new LazyPdfObject((DocumentContext)this.context.GetDocument().hfmi.__n269fb76b3df4cc1da017bd42(), this.context.GetDocument().hfmi.__n269fb76b3df4cc1da017bd42().__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, (IStreamObject)parent));
        if ((descriptor != null))
        {
            ((tagStruct.GetWrappedTarget() as FontFile))!.SetDescriptorAndStore(descriptor);
        }
    }
    
    /// <summary>
    /// Same descriptor rebuild as RefreshWrappedTarget, but read from and stored on the bound
    /// element itself.
    /// </summary>
    private void RefreshElement(BoundElement bdc)
    {
        INamedValueMap parent = this.context.GetDocument().hfra().bnir((IStreamObject)bdc.__na9da9eac0c02df734c1add76()[StringDecoder2.GetString(1580228935)].__na9da9eac0c02df734c1add76())
            .__na9da9eac0c02df734c1add76();
        IDocumentElement? descriptor = PdfObjectFactory.doci(bdc, new LazyPdfObject((DocumentContext)this.context.GetDocument().hfmi.__n269fb76b3df4cc1da017bd42(), this.context.GetDocument().hfmi.__n269fb76b3df4cc1da017bd42().__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, (IStreamObject)parent));
        if ((descriptor != null))
        {
            bdc.SetDescriptorAndStore(descriptor);
        }
    }
}
