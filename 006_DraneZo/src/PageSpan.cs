/*
 * Holds two half-open position ranges, A and B, and tests whether a position or a whole record
 * falls inside them. ContainsRecord follows a reference to its target node. It takes the length
 * from the appearance content or from the node, and checks the record's first and last positions.
 * SortByEnd orders spans by the end of range B, the same value that End returns.
 */
using System;

internal sealed class PageSpan
{
    internal readonly int startA;
    
    internal readonly int lengthA;
    
    internal readonly int startB;
    
    internal readonly int lengthB;
    
    internal PageSpan(int startA, int lengthA, int startB, int lengthB)
    {
        this.startA = startA;
        this.lengthA = lengthA;
        this.startB = startB;
        this.lengthB = lengthB;
    }
    
    internal bool Contains(long position)
    {
        // Start 100 with length 20 covers 100 to 119, so 120 is outside range A.
        if (position >= this.startA && position < this.startA + this.lengthA)
        {
            return true;
        }
        
        if (position >= this.startB)
        {
            return position < this.startB + this.lengthB;
        }
        
        return false;
    }
    
    internal bool ContainsRecord(IFlowNode node)
    {
        Annotation3 annotation;
        
        annotation = node.GetOwner2();
        
        if (annotation == null)
        {
            return false;
        }
        
        // A reference with a nonzero id is followed through FindById. A missing target, or a
        // target without an owner, yields false.
        if (annotation.IsReference() && annotation.GetReferenceId() != 0)
        {
            IIndexedList3 entry = node.GetStyle().FindById(annotation.GetReferenceId());
            
            if (entry == null)
            {
                return false;
            }
            
            node = entry.GetCurrent();
            
            if (node.GetOwner2() == null)
            {
                return false;
            }
        }
        
        Appearance appearance = node.GetAppearance();
        long length;
        
        if (appearance != null)
        {
            length = appearance.GetContent().GetTimestamp();
        }
        else
        {
            length = node.GetTimestamp();
        }
        
        // Both ends are tested separately, so a record that starts in A and ends in B also passes.
        // Offset 100 with length 20 checks positions 100 and 119.
        return Contains(node.GetOwner2().GetOffset()) && Contains(node.GetOwner2().GetOffset() + length - 1L);
    }
    
    internal int End()
    {
        return this.startB + this.lengthB;
    }
    
    internal static void SortByEnd(PageSpan[] spans)
    {
        // Array.Sort is not stable, so spans with equal ends may come out in any relative order.
        Array.Sort<PageSpan>(spans, (left, right) => (left.startB + left.lengthB).CompareTo(right.startB + right.lengthB));
    }
}
