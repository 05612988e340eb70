/*
 * Defines a wrapper that pairs a style node with the owner it was created for, and a serializable
 * operation that pushes the container's transform target onto the container's stack.
 */
using System;

internal sealed class RequestContext : Wrapper
{
    private RequestOwner m_owner;

    public RequestContext(IStyleNode node, RequestOwner owner)
        : base(node, null)
    {
        m_owner = owner;
    }

    public RequestOwner GetOwner()
    {
        return m_owner;
    }
}

[Serializable]
internal sealed class StackPushOperation : OperationBase
{
    private bool m_initialized;

    public StackPushOperation()
    {
        if (!m_initialized)
        {
            InitOperandTypes();
            m_initialized = true;
        }
    }

    public override string GetTypeTag()
    {
        return StringTable2.GetString2(2121800906);
    }

    private void InitOperandTypes()
    {
        OperandTypes = new Type[] { typeof(TransformTarget) };
    }

    public override bool Execute(Container container)
    {
        TransformTarget target = container.GetTarget();
        // With a max depth of 3 and 3 entries stacked, an error is raised and nothing is pushed;
        // with 2 entries the target is pushed and the result is its slice from 0 to the new count
        // of 3. Both paths return true.
        if (container.GetStack().GetCount() >= target.GetMaxDepth())
        {
            Item.RaiseError(container, new StackLimitError());
        }
        else
        {
            container.GetStack().Push(target);
            container.SetResult((Item)target.Slice(0, container.GetStack().GetCount()));
        }
        return true;
    }
}
