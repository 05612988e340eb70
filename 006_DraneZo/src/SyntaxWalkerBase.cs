/*
 * Base for a syntax walker whose hooks all default to doing nothing, so subclasses override only
 * the events they need.
 */
using System.Collections.Generic;

internal abstract class SyntaxWalkerBase
{
    protected virtual void OnBeforeStart()
    {
    }

    protected virtual void OnAfterEnd()
    {
    }

    /// <summary>
    /// By default returns the two given numbers as a new two-item array, ignoring node and mode.
    /// </summary>
    protected virtual int[] CreatePair(CharCodeNode node, int first, int second, FilterMode mode)
    {
        return new int[] { first, second };
    }

    protected virtual void OnEnterBlock(ResourceHolder4 block)
    {
    }

    protected virtual void OnExitBlock(ResourceHolder4 block)
    {
    }

    protected virtual void OnVisitNode(LeadingSpacing node)
    {
    }

    protected virtual void OnReorder(List<ResourceBase2> items, int index)
    {
    }

    protected virtual void OnBeforeItem(ResourceBase2 item, FilterMode mode)
    {
    }

    protected virtual void OnAfterItem(ResourceBase2 item, FilterMode mode)
    {
    }

    /// <summary>
    /// Returns true for any list; Transform below returns its operator unchanged.
    /// </summary>
    protected virtual bool ShouldContinue(List<ResourceBase2> items)
    {
        return true;
    }

    protected virtual KeywordOperator Transform(KeywordOperator op, int index, FilterMode mode)
    {
        return op;
    }
}
