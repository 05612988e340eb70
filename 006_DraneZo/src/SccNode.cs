/*
 * Links and evaluates a graph of nodes whose edges are listed in Dependencies. It uses Tarjan's
 * strongly connected components algorithm, so each cycle is handled as one component. Link runs
 * StrongConnect depth-first and marks nodes Linked one whole component at a time. Evaluate runs
 * EvaluateCycle the same way: each body runs after its dependencies, and every member records its
 * component root in cycleRoot. Nodes with an async body, or that depend on an async node, wait
 * through pendingAsyncDependencies and asyncParents; ExecuteAsync starts a body, and
 * OnAsyncFulfilled or OnAsyncRejected later releases or fails the waiting parents. Evaluate's
 * result comes from an IResponder held on the component root, settled through aomx on success or
 * aomz on failure.
 */
using System;
using System.Collections.Generic;

internal abstract class SccNode : IWrappedAdapter
{
    /// <summary>
    /// Set when this node's component failed; later visits return it instead of running the node
    /// again.
    /// </summary>
    private ValueBinding2 evaluationError;
    /// <summary>
    /// Tarjan index and lowest reachable index for the current traversal; equal values mark the
    /// root of a component.
    /// </summary>
    private int dfsIndex;
    private int dfsAncestorIndex;
    internal HashSet<ExportKey> Dependencies;
    /// <summary>
    /// Root of the component this node was popped with in EvaluateCycle. Evaluate and dependents
    /// read results and errors from there.
    /// </summary>
    private SccNode cycleRoot;
    protected bool hasAsyncBody;
    private bool asyncEvaluation;
    /// <summary>
    /// Responder created by Evaluate on the node it starts from; repeated Evaluate calls return its
    /// aomv result.
    /// </summary>
    private IResponder capability;
    /// <summary>
    /// Nodes whose evaluation waits on this async node; each one counted this node once in its own
    /// pendingAsyncDependencies.
    /// </summary>
    private readonly List<SccNode> asyncParents = new List<SccNode>();
    /// <summary>
    /// Order in which async nodes finished their EvaluateCycle visit. A node visited as a
    /// dependency finishes first and so gets a lower number.
    /// </summary>
    private int asyncEvaluationOrder;
    /// <summary>
    /// Async dependencies not yet finished; the body waits until this reaches zero.
    /// </summary>
    private int pendingAsyncDependencies = 0;
    internal Value2 EvaluationResult;
    private LinkState state;
    private CallSite failureSite;
    protected abstract void __n36bd109ac57115b6edba3dc1();

    internal abstract ValueBinding2 __n5452f302b434656fdad49189(IResponder waiting);

    internal LinkState State()
    {
        return this.state;
    }

    private void SetState(LinkState value)
    {
        this.state = value;
    }

    internal CallSite Failure()
    {
        return this.failureSite;
    }

    private void SetFailure(CallSite value)
    {
        this.failureSite = value;
    }

    public override void Link()
    {
        if (this.State() == LinkState.Linking || this.State() == LinkState.Evaluating)
        {
            Diagnostics2.dxgl(StringTable5.Lookup(-843792407), null);
        }

        var stack = new Stack<SccNode>();
        try
        {
            this.StrongConnect(stack, 0);
        }
        catch
        {
            // On failure, every node still on the stack belongs to an unfinished component. Each
            // is put back to Unlinked with indices -1 and fsbf cleared, so a later Link can start
            // over; the exception is then rethrown.
            foreach (var node in stack)
            {
                node.fsbf = null;
                if (node.State() != LinkState.Linking)
                {
                    Diagnostics2.dxgl(StringTable5.Lookup(-843792456), null);
                }

                node.SetState(LinkState.Unlinked);
                node.dfsIndex = -1;
                node.dfsAncestorIndex = -1;
            }
            if (State() != LinkState.Unlinked)
            {
                Diagnostics2.dxgl(StringTable5.Lookup(-843794411), null);
            }

            throw;
        }

        // A successful run must leave this node finished and the stack empty, because each
        // component root pops everything it pushed.
        if (this.State() != LinkState.Linked && this.State() != LinkState.EvaluatingAsync && this.State() != LinkState.Evaluated)
        {
            Diagnostics2.dxgl(StringTable5.Lookup(-843794178), null);
        }

        if (stack.Count > 0)
        {
            Diagnostics2.dxgl(StringTable5.Lookup(-843794092), null);
        }
    }

    public override Value2 Evaluate()
    {
        var node = this;
        if (node.State() != LinkState.Linked)
        {
            if (node.State() != LinkState.EvaluatingAsync && node.State() != LinkState.Evaluated)
            {
                Diagnostics2.dxgl(StringTable5.Lookup(-843794146), null);
            }
        }

        // A finished node shares its component's result, so the responder lookup moves to the root
        // recorded in cycleRoot.
        if (node.State() == LinkState.EvaluatingAsync || node.State() == LinkState.Evaluated)
        {
            node = node.cycleRoot;
        }

        // There is one responder per root: later calls get the same result instead of evaluating
        // again.
        if (node.capability != null)
        {
            return node.capability.aomv();
        }

        var stack = new Stack<SccNode>();
        IResponder waiting = OperationContext.cgek(this.fsbd, fsbe.agqi().emjp());
        node.capability = waiting;
        // Counter for asyncEvaluationOrder, shared by the whole traversal through ref.
        int index = 0;
        ValueBinding2 status = node.EvaluateCycle(stack, 0, ref index);
        // On failure, the nodes left on the stack are those whose component never completed. Each
        // is marked Evaluated with the same error so that later visits report it.
        if (status.Flags != CellFlags.Normal)
        {
            foreach (SccNode i in stack)
            {
                i.SetState(LinkState.Evaluated);
                i.evaluationError = status;
            }
            this.SetFailure(status.ResolveFallback());
            waiting.aomz().__n09f3cffb8e3bc9940e116a6a(Value2.dhbw, new Value2[] {status.Kind});

        }
        else
        {
            if (node.State() != LinkState.EvaluatingAsync && node.State() != LinkState.Evaluated)
            {
                Diagnostics2.dxgl(StringTable5.Lookup(-843794146), null);
            }

            if (node.evaluationError != null)
            {
                Diagnostics2.dxgl(StringTable5.Lookup(-843794146), null);
            }

            // A synchronous result is already complete, so the responder is settled here. For an
            // async one, OnAsyncFulfilled or OnAsyncRejected settles it later.
            if (!node.asyncEvaluation)
            {
                if (node.State() != LinkState.Evaluated)
                {
                    Diagnostics2.dxgl(StringTable5.Lookup(-843794146), null);
                }

                var args = new Value2[0];
                waiting.aomx().__n09f3cffb8e3bc9940e116a6a(Value2.dhbw, args);
            }

            if (stack.Count > 0)
            {
                Diagnostics2.dxgl(StringTable5.Lookup(-843794146), null);
            }
        }

        return waiting.aomv();

    }

    protected internal override int StrongConnect(Stack<SccNode> stack, int index)
    {
        // Nodes already being linked, or done, are not visited again, and index is returned
        // unchanged.
        if (State() == LinkState.Linking || State() == LinkState.Linked || State() == LinkState.EvaluatingAsync || State() == LinkState.Evaluated)
        {
            return index;
        }

        if (State() != LinkState.Unlinked)
        {
            Diagnostics2.dxgl(string.Format(StringTable5.Lookup(-843793957), State()), null);
        }

        SetState(LinkState.Linking);
        this.dfsIndex = index;
        this.dfsAncestorIndex = index;
        ++index;
        stack.Push(this);
        // Each dependency is resolved through fsbd.aldp and connected first, so index keeps
        // increasing depth-first across the traversal.
        foreach (ExportKey i in this.Dependencies)
        {
            IWrappedAdapter reachable = fsbd.aldp.__n8f4d37805d114608acc6d93e(this, i);
            index = reachable.StrongConnect(stack, index);

            if (reachable is SccNode)
            {
                var node = reachable as SccNode;
                if (node.State() != LinkState.Linking && node.State() != LinkState.Linked && node.State() != LinkState.EvaluatingAsync && node.State() != LinkState.Evaluated)
                {
                    Diagnostics2.dxgl(string.Format(StringTable5.Lookup(-843794023), node.State()), null);
                }

                // Checks that a dependency is Linking exactly when it is still on the stack.
                if (node.State() == LinkState.Linking == !stack.Contains(node))
                {
                    Diagnostics2.dxgl(string.Format(StringTable5.Lookup(-843794023), node.State()), null);
                }

                // A dependency still Linking is in this node's component, so its lowest index may
                // lower this node's. Example: A depends on B and B on A. A gets index 0 and B
                // index 1; B sees A Linking and takes ancestor index 0, then A takes min(0, 0).
                if (node.State() == LinkState.Linking)
                {
                    this.dfsAncestorIndex = Math.Min(this.dfsAncestorIndex, node.dfsAncestorIndex);
                }
            }
        }

        // The node's own link step runs only after all its dependencies are connected.
        this.__n36bd109ac57115b6edba3dc1();

        if (CountOnStack(stack) != 1)
        {
            Diagnostics2.dxgl(StringTable5.Lookup(-843793813), null);
        }

        if (this.dfsAncestorIndex > this.dfsIndex)
        {
            Diagnostics2.dxgl(StringTable5.Lookup(-843793813), null);
        }

        // Only the root of a component, whose two indices are equal, pops it. In the example, A
        // pops B and then itself, and both become Linked together.
        if (this.dfsIndex == this.dfsAncestorIndex)
        {
            for (;;)
            {
                SccNode node = stack.Pop();
                node.SetState(LinkState.Linked);

                if (node == this) { break; }
            }
        }

        return index;
    }

    protected internal override ValueBinding2 EvaluateCycle(Stack<SccNode> stack, int index, ref int traversal)
    {
        // A finished node is not run again; it yields its stored error, or a normal status
        // carrying the current index.
        if (State() == LinkState.EvaluatingAsync || State() == LinkState.Evaluated)
        {
            if (evaluationError == null)
            {
                return new ValueBinding2(CellFlags.Normal, index, null);
            }

            return this.evaluationError;
        }

        // An Evaluating node is on the stack in the current cycle, so for now it counts as done.
        if (State() == LinkState.Evaluating)
        {
            return new ValueBinding2(CellFlags.Normal, index, null);
        }

        if (State() != LinkState.Linked)
        {
            Diagnostics2.dxgl(string.Format(StringTable5.Lookup(-843793877), State()), null);
        }

        SetState(LinkState.Evaluating);
        this.dfsIndex = index;
        this.dfsAncestorIndex = index;
        // The pending count restarts for this visit; the dependencies below add to it.
        this.pendingAsyncDependencies = 0;
        ++index;
        stack.Push(this);
        foreach (ExportKey i in this.Dependencies)
        {
            IWrappedAdapter reachable = fsbd.aldp.__n8f4d37805d114608acc6d93e(this, i);
            ValueBinding2 status = reachable.EvaluateCycle(stack, index, ref traversal);

            // The first failure returns at once, leaving this node on the stack for Evaluate to
            // mark as failed.
            if (status.Flags != CellFlags.Normal)
            {
                return status;
            }

            // A normal status carries the next index, read back from its Kind, so numbering
            // continues across dependencies.
            index = NameFormatter2.fnkh(status.Kind);

            var node = reachable as SccNode;
            if (node != null)
            {
                if (node.State() != LinkState.Evaluating && node.State() != LinkState.EvaluatingAsync && node.State() != LinkState.Evaluated)
                {
                    Diagnostics2.dxgl(string.Format(StringTable5.Lookup(-843793877), node.State()), null);
                }

                if (node.State() == LinkState.Evaluating && !stack.Contains(node))
                {
                    Diagnostics2.dxgl(string.Format(StringTable5.Lookup(-843793877), node.State()), null);
                }

                if (node.State() == LinkState.Evaluating)
                {
                    this.dfsAncestorIndex = Math.Min(this.dfsAncestorIndex, node.dfsAncestorIndex);
                }
                else
                {
                    // A finished dependency is judged by its component root. An error there fails
                    // this node, and the root's async flag decides the wait below.
                    node = node.cycleRoot;
                    if (node.State() != LinkState.EvaluatingAsync && node.State() != LinkState.Evaluated)
                    {
                        Diagnostics2.dxgl(StringTable5.Lookup(-843794146), null);
                    }

                    if (node.evaluationError != null)
                    {
                        return node.evaluationError;
                    }
                }

                // Each async dependency raises the pending count once and records this node as a
                // parent to release later.
                if (node.asyncEvaluation)
                {
                    ++this.pendingAsyncDependencies;
                    node.asyncParents.Add(this);
                }
            }
        }

        ValueBinding2 result;

        // A node is async when it has an async body or waits on an async dependency; it takes the
        // next traversal number for later ordering.
        if (this.pendingAsyncDependencies > 0 || hasAsyncBody)
        {
            if (this.asyncEvaluation)
            {
                Diagnostics2.dxgl(StringTable5.Lookup(-843793677), null);
            }
            this.asyncEvaluation = true;
            this.asyncEvaluationOrder = traversal++;

            // The body starts now only when nothing is pending; otherwise execution waits for
            // GatherAvailableAncestors.
            if (pendingAsyncDependencies == 0)
            {
                result = ExecuteAsync();
            }
            else
            {
                result = new ValueBinding2(CellFlags.Normal, index, null);
            }

        }
        else
        {
            // Synchronous nodes run their body now, with no responder.
            result = __n5452f302b434656fdad49189(null);
        }

        if (CountOnStack(stack) != 1)
        {
            Diagnostics2.dxgl(StringTable5.Lookup(-843793579), null);
        }

        if (this.dfsAncestorIndex > this.dfsIndex)
        {
            Diagnostics2.dxgl(StringTable5.Lookup(-843793616), null);
        }

        // The root pops its component. Each member becomes Evaluated, or EvaluatingAsync if it is
        // still async, and every member records this node as cycleRoot.
        if (this.dfsIndex == this.dfsAncestorIndex)
        {
            var first = false;
            while (!first)
            {
                var node = stack.Pop();
                if (!node.asyncEvaluation)
                {
                    node.SetState(LinkState.Evaluated);
                }
                else
                {
                    node.SetState(LinkState.EvaluatingAsync);
                }
                first = node == this;
                node.cycleRoot = this;
            }
        }


        return result;
    }

    /// <summary>
    /// Counts how often this node appears on the stack; both callers expect exactly one.
    /// </summary>
    private int CountOnStack(Stack<SccNode> stack)
    {
        var count = 0;
        foreach (var item in stack)
        {
            if (item == this)
            {
                ++count;
            }
        }

        return count;
    }

    private ValueBinding2 ExecuteAsync()
    {
        if (State() != LinkState.Evaluating && State() != LinkState.EvaluatingAsync || !hasAsyncBody)
        {
            Diagnostics2.dxgl(StringTable5.Lookup(-843794146), null);
        }

        // The body gets a new responder. The fulfilled and rejected callbacks are chained to that
        // responder's result before the body runs, and both read the node from their first
        // argument.
        IResponder waiting = OperationContext.cgek(fsbd, fsbe.agqi().emjp());
        var handler = new ComputedNode(fsbd, StringTable5.Lookup(-843800867), OnAsyncFulfilled, 1);
        var faulted = new ComputedNode(fsbd, StringTable5.Lookup(-843800851), OnAsyncRejected, 1);

        PromiseChain.Then(this.fsbd, waiting.aomv(), handler, faulted, null);

        return __n5452f302b434656fdad49189(waiting);
    }

    private static Value2 OnAsyncFulfilled(Value2 instance, Value2[] args)
    {
        var node = (SccNode)PropertyKeys.ffff(args, 0);
        // A node that is already Evaluated here must have failed earlier, so a late fulfillment is
        // ignored.
        if (node.State() == LinkState.Evaluated)
        {
            if (node.evaluationError == null)
            {
                Diagnostics2.dxgl(StringTable5.Lookup(-843794146), null);
            }

            return Value2.dhbw;
        }

        if (node.State() != LinkState.EvaluatingAsync || !node.asyncEvaluation || node.evaluationError != null)
        {
            Diagnostics2.dxgl(StringTable5.Lookup(-843794146), null);
        }

        // The node now counts as finished for the parents gathered below.
        node.asyncEvaluation = false;
        node.SetState(LinkState.Evaluated);

        if (node.capability != null)
        {
            if (node.cycleRoot == null)
            {
                Diagnostics2.dxgl(StringTable5.Lookup(-843794146), null);
            }

            var empty = new Value2[0];
            node.capability.aomx().__n09f3cffb8e3bc9940e116a6a(Value2.dhbw, empty);
        }

        // Collects the parents whose last pending dependency was this node, then runs them in
        // asyncEvaluationOrder.
        var list = new List<SccNode>();
        node.GatherAvailableAncestors(list);
        list.Sort((a, b) => a.asyncEvaluationOrder - b.asyncEvaluationOrder);

        for (var i = 0; i < list.Count; ++i)
        {
            var item = list[i];
            // A gathered node may have been failed by a rejection earlier in this loop; it is
            // skipped.
            if (item.State() == LinkState.Evaluated)
            {
                if (item.evaluationError == null)
                {
                    Diagnostics2.dxgl(StringTable5.Lookup(-843794146), null);
                }
            }
            else if (item.hasAsyncBody)
            {
                // An async body is only started here; its own callbacks continue the chain.
                item.ExecuteAsync();
            }
            else
            {
                // A synchronous body runs now. Failure goes through OnAsyncRejected; success marks
                // the node Evaluated and settles its responder.
                var status = item.__n5452f302b434656fdad49189(null);
                if (status.Flags != CellFlags.Normal)
                {
                    OnAsyncRejected(Value2.dhbw, new Value2[] {item, status.Kind});
                }
                else
                {
                    item.asyncEvaluation = false;
                    item.SetState(LinkState.Evaluated);


                    if (item.capability != null)
                    {
                        if (item.cycleRoot == null)
                        {
                            Diagnostics2.dxgl(StringTable5.Lookup(-843794146), null);
                        }

                        var empty = new Value2[0];
                        item.capability.aomx().__n09f3cffb8e3bc9940e116a6a(Value2.dhbw, empty);
                    }
                }
            }
        }

        return Value2.dhbw;
    }

    private static Value2 OnAsyncRejected(Value2 instance, Value2[] args)
    {
        var node = (SccNode)PropertyKeys.ffff(args, 0);
        var thrown = PropertyKeys.ffff(args, 1);
        if (node.State() == LinkState.Evaluated)
        {
            if (node.evaluationError == null)
            {
                Diagnostics2.dxgl(StringTable5.Lookup(-843794146), null);
            }

            return Value2.dhbw;
        }

        if (node.State() != LinkState.EvaluatingAsync || !node.asyncEvaluation || node.evaluationError != null)
        {
            Diagnostics2.dxgl(StringTable5.Lookup(-843794146), null);
        }

        // The thrown value is stored as a Throw status, so later visits return it.
        node.evaluationError = new ValueBinding2(CellFlags.Throw, thrown, null);
        node.SetState(LinkState.Evaluated);


        // Failure spreads to every waiting parent. The Evaluated check at the top stops a parent
        // from being failed twice.
        var list = node.asyncParents;
        for (var i = 0; i < list.Count; ++i)
        {
            var parent = list[i];
            OnAsyncRejected(instance, new Value2[] {parent, thrown});
        }

        if (node.capability != null)
        {
            if (node.cycleRoot == null)
            {
                Diagnostics2.dxgl(StringTable5.Lookup(-843794146), null);
            }

            // The responder, if this node holds one, is rejected with the thrown value.
            node.capability.aomz().__n09f3cffb8e3bc9940e116a6a(Value2.dhbw, new Value2[] {thrown});
        }

        return Value2.dhbw;
    }

    private void GatherAvailableAncestors(List<SccNode> list)
    {
        // Walks this node's waiting parents and counts down their pending dependencies; the
        // Contains check skips a parent already gathered.
        foreach (var item in this.asyncParents)
        {
            if (list.Contains(item))
            {
                continue;
            }

            var parent = item;
            // Parents whose component has already failed are left out.
            if (parent.cycleRoot.evaluationError == null)
            {
                if (parent.State() != LinkState.EvaluatingAsync || parent.evaluationError != null || !parent.asyncEvaluation || parent.pendingAsyncDependencies <= 0)
                {
                    Diagnostics2.dxgl(StringTable5.Lookup(-843794146), null);
                }

                if (--parent.pendingAsyncDependencies == 0)
                {
                    list.Add(parent);

                    // A parent without an async body finishes synchronously once run, so its own
                    // parents are counted down now too. Example: C is async, B depends only on C
                    // and has no async body, and A depends only on B. When C fulfills, B and then
                    // A reach zero and both are gathered; B is sorted first by its lower order.
                    if (!parent.hasAsyncBody)
                    {
                        parent.GatherAvailableAncestors(list);
                    }
                }
            }
        }
    }
}
