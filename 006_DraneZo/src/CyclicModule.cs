/*
 * Links and evaluates a graph of modules that may import each other in cycles. It uses a
 * depth-first walk that numbers each module (dfsIndex) and tracks the lowest number still on the
 * stack that it can reach (dfsAncestorIndex), so each strongly connected group is finished as one
 * unit. Reset drives the linking walk through CountTokens, and CreateCopy drives the evaluation
 * walk through ParseSegment, returning a promise held on the group's root. Modules with top-level
 * await, or that wait on such modules, get an async order number and register in their
 * dependencies' asyncParentModules. OnAsyncFulfilled and OnAsyncRejected later follow those parent
 * lists to run or fail the waiting modules.
 */
using System;
using System.Collections.Generic;

internal abstract class CyclicModule : ExpressionBase2
{
    /// <summary>
    /// Non-Normal completion recorded when this module, or the group it belongs to, fails
    /// evaluation; null means no failure has been recorded.
    /// </summary>
    private GraphicsState6 errorCompletion;

    /// <summary>
    /// Visit number handed out by the linking or evaluation walk; each walk overwrites it, and a
    /// failed link sets it to -1.
    /// </summary>
    private int dfsIndex;

    /// <summary>
    /// Smallest dfsIndex reachable from this module through modules still on the walk stack; when
    /// it equals dfsIndex, this module is the root of its group and pops the whole group.
    /// </summary>
    private int dfsAncestorIndex;

    /// <summary>
    /// Requests resolved one by one to dependency modules through context.fiti, in the same order
    /// during linking and evaluation.
    /// </summary>
    internal HashSet<NamedSet> RequestedModules;

    /// <summary>
    /// Root of the evaluated group, assigned to every member when the root pops the group; callers
    /// read the group's error and promise from here.
    /// </summary>
    private CyclicModule cycleRoot;

    protected bool hasTopLevelAwait;

    /// <summary>
    /// Set when the module gets an async order number and cleared when it finishes successfully;
    /// ParseSegment refuses to set it twice.
    /// </summary>
    private bool asyncEvaluation;

    /// <summary>
    /// Capability created by CreateCopy on the module it evaluates from; its first part is the
    /// returned promise, the second is called on success and the third with the error on failure.
    /// </summary>
    private LayoutParts topLevelCapability;

    /// <summary>
    /// Modules that imported this async module and are counted as waiting on it through their
    /// pendingAsyncDependencies.
    /// </summary>
    private readonly List<CyclicModule> asyncParentModules = new List<CyclicModule>();

    /// <summary>
    /// Value of the shared counter when this module went async; waiting ancestors are run in
    /// ascending order of it.
    /// </summary>
    private int asyncEvaluationOrder;

    /// <summary>
    /// Count of async dependencies not yet finished; the module can run only once it falls back to
    /// zero.
    /// </summary>
    private int pendingAsyncDependencies;

    internal ScriptValue2 hostDefined;

    private LinkState status;

    private SourceRange evaluationError;

    /// <summary>
    /// Called once per module during linking, after all its dependencies have been walked and
    /// before its group may be popped.
    /// </summary>
    protected abstract void InitializeEnvironment();

    /// <summary>
    /// Runs the module body; ExecuteAsyncModule passes a capability, while synchronous runs pass
    /// null.
    /// </summary>
    internal abstract GraphicsState6 ExecuteModule(LayoutParts capability);

    internal LinkState GetStatus()
    {
        return status;
    }

    private void SetStatus(LinkState value)
    {
        status = value;
    }

    internal SourceRange GetEvaluationError()
    {
        return evaluationError;
    }

    private void SetEvaluationError(SourceRange value)
    {
        evaluationError = value;
    }

    /// <summary>
    /// Links this module and everything it requests. It refuses to start while a link or evaluation
    /// walk is in progress. On any exception, every module still on the stack, which are the
    /// members of groups that never completed, is returned to Unlinked with cleared indices and
    /// summary before the exception is rethrown. On success, this module must be Linked or further
    /// along, and the stack must be empty because every group popped itself.
    /// </summary>
    public override void Reset()
    {
        if (GetStatus() == LinkState.Linking || GetStatus() == LinkState.Evaluating)
            ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579500484), null);
        Stack<CyclicModule> stack = new Stack<CyclicModule>();
        try
        {
            CountTokens(stack, 0);
        }
        catch
        {
            foreach (CyclicModule current in stack)
            {
                current.summary = null;
                if (current.GetStatus() != LinkState.Linking)
                    ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579500439), null);
                current.SetStatus(LinkState.Unlinked);
                current.dfsIndex = -1;
                current.dfsAncestorIndex = -1;
            }
            // The failing walk always pushed this module first, so the rollback must have put it
            // back to Unlinked.
            if (GetStatus() != LinkState.Unlinked)
                ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579500128), null);
            throw;
        }
        if (GetStatus() != LinkState.Linked && GetStatus() != LinkState.EvaluatingAsync && GetStatus() != LinkState.Evaluated)
            ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579500249), null);
        if (stack.Count > 0)
            ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579500195), null);
    }

    /// <summary>
    /// Evaluates the linked graph and returns a promise for the result; only Linked,
    /// EvaluatingAsync or Evaluated modules are accepted.
    /// </summary>
    public override ScriptValue2 CreateCopy()
    {
        CyclicModule module = this;
        if (module.GetStatus() != LinkState.Linked)
        {
            if (module.GetStatus() != LinkState.EvaluatingAsync && module.GetStatus() != LinkState.Evaluated)
                ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579502969), null);
        }
        // Members of an evaluated group defer to its root, so every module in one cycle shares one
        // promise.
        if (module.GetStatus() == LinkState.EvaluatingAsync || module.GetStatus() == LinkState.Evaluated)
            module = module.cycleRoot;
        // A repeat call returns the promise created by the first call instead of evaluating again.
        if (module.topLevelCapability != null)
            return module.topLevelCapability.GetFirst();
        Stack<CyclicModule> stack = new Stack<CyclicModule>();
        LayoutParts capability = PromiseConstructor.CreateCapability(context, owner.dasf().glzx());
        int asyncOrder = 0;
        // Stored before the walk so that async completions triggered later can settle this same
        // capability.
        module.topLevelCapability = capability;
        GraphicsState6 result = module.ParseSegment(stack, 0, ref asyncOrder);
        if (result.mode != ResultKind2.Normal)
        {
            // Only members of unfinished groups remain on the stack; each one is closed as
            // Evaluated with the same failing completion, so later requests see the error.
            foreach (CyclicModule current in stack)
            {
                current.SetStatus(LinkState.Evaluated);
                current.errorCompletion = result;
            }
            SetEvaluationError(result.GetColor());
            capability.GetThird().ReportError(ScriptValue2.dpwy, new ScriptValue2[1] { result.ggur });
        }
        else
        {
            if (module.GetStatus() != LinkState.EvaluatingAsync && module.GetStatus() != LinkState.Evaluated)
                ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579502969), null);
            if (module.errorCompletion != null)
                ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579502969), null);
            // A module that never went async is already finished, so the promise is resolved now;
            // otherwise OnAsyncFulfilled or OnAsyncRejected settles it later.
            if (!module.asyncEvaluation)
            {
                if (module.GetStatus() != LinkState.Evaluated)
                    ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579502969), null);
                ScriptValue2[] array = Array.Empty<ScriptValue2>();
                capability.GetSecond().ReportError(ScriptValue2.dpwy, array);
            }
            if (stack.Count > 0)
                ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579502969), null);
        }
        return capability.GetFirst();
    }

    /// <summary>
    /// One linking step; returns the next free visit number. Modules already linking or further
    /// along are skipped unchanged. Example with A importing B and B importing A: A gets 0 and B
    /// gets 1; B finds A Linking, so B's ancestor index drops to 0 and B stays on the stack; back
    /// in A, min(0, 0) leaves A equal to its own index, so A pops B and then itself, marking both
    /// Linked.
    /// </summary>
    protected internal override int CountTokens(Stack<CyclicModule> stack, int index)
    {
        if (GetStatus() == LinkState.Linking || GetStatus() == LinkState.Linked || GetStatus() == LinkState.EvaluatingAsync || GetStatus() == LinkState.Evaluated)
            return index;
        if (GetStatus() != LinkState.Unlinked)
            ThrowHelper2.ThrowInvalidOperation(string.Format(StringDecoder2.GetString(1579502906), GetStatus()), null);
        SetStatus(LinkState.Linking);
        dfsIndex = index;
        dfsAncestorIndex = index;
        index++;
        stack.Push(this);
        foreach (NamedSet request in RequestedModules)
        {
            ExpressionBase2 required = context.fiti.__n91179e211b35a626bb40ad25(this, request);
            index = required.CountTokens(stack, index);
            if (required is CyclicModule dependency)
            {
                if (dependency.GetStatus() != LinkState.Linking && dependency.GetStatus() != LinkState.Linked && dependency.GetStatus() != LinkState.EvaluatingAsync && dependency.GetStatus() != LinkState.Evaluated)
                    ThrowHelper2.ThrowInvalidOperation(string.Format(StringDecoder2.GetString(1579503092), dependency.GetStatus()), null);
                // A Linking dependency must still be on the stack, and any other dependency must
                // not be; comparing the two conditions checks both cases at once.
                if ((dependency.GetStatus() == LinkState.Linking) == !stack.Contains(dependency))
                    ThrowHelper2.ThrowInvalidOperation(string.Format(StringDecoder2.GetString(1579503092), dependency.GetStatus()), null);
                // Only dependencies still on the stack can pull this module into their group;
                // finished ones leave the ancestor index alone.
                if (dependency.GetStatus() == LinkState.Linking)
                    dfsAncestorIndex = Math.Min(dfsAncestorIndex, dependency.dfsAncestorIndex);
            }
        }
        InitializeEnvironment();
        if (CountInStack(stack) != 1)
            ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579502666), null);
        // The ancestor index starts at dfsIndex and only ever takes a minimum, so a larger value
        // means the bookkeeping is broken.
        if (dfsAncestorIndex > dfsIndex)
            ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579502666), null);
        if (dfsIndex == dfsAncestorIndex)
        {
            CyclicModule popped;
            do
            {
                popped = stack.Pop();
                popped.SetStatus(LinkState.Linked);
            } while (!(popped == this));
        }
        return index;
    }

    /// <summary>
    /// One evaluation step. It returns a Normal completion whose value is the next free visit
    /// number, or the first failing completion. Finished modules return their stored error or the
    /// unchanged index. A module already Evaluating is on the current path, so the cycle edge just
    /// returns the index.
    /// </summary>
    protected internal override GraphicsState6 ParseSegment(Stack<CyclicModule> stack, int index, ref int asyncOrder)
    {
        if (GetStatus() == LinkState.EvaluatingAsync || GetStatus() == LinkState.Evaluated)
        {
            if (errorCompletion == null)
                return new GraphicsState6(ResultKind2.Normal, (ScriptValue2)index, (PropertyBagBase)null);
            return errorCompletion;
        }
        if (GetStatus() == LinkState.Evaluating)
            return new GraphicsState6(ResultKind2.Normal, (ScriptValue2)index, (PropertyBagBase)null);
        if (GetStatus() != LinkState.Linked)
            ThrowHelper2.ThrowInvalidOperation(string.Format(StringDecoder2.GetString(1579502602), GetStatus()), null);
        SetStatus(LinkState.Evaluating);
        dfsIndex = index;
        dfsAncestorIndex = index;
        // Recounted from zero on every evaluation, because each dependency below adds one if it is
        // still async.
        pendingAsyncDependencies = 0;
        index++;
        stack.Push(this);
        foreach (NamedSet request in RequestedModules)
        {
            ExpressionBase2 required = context.fiti.__n91179e211b35a626bb40ad25(this, request);
            GraphicsState6 result = required.ParseSegment(stack, index, ref asyncOrder);
            if (result.mode != ResultKind2.Normal)
                return result;
            // The index travels back inside the completion value and is converted to an int here.
            index = Checks.gaox(result.ggur);
            if (required is CyclicModule model)
            {
                if (model.GetStatus() != LinkState.Evaluating && model.GetStatus() != LinkState.EvaluatingAsync && model.GetStatus() != LinkState.Evaluated)
                    ThrowHelper2.ThrowInvalidOperation(string.Format(StringDecoder2.GetString(1579502602), model.GetStatus()), null);
                if (model.GetStatus() == LinkState.Evaluating && !stack.Contains(model))
                    ThrowHelper2.ThrowInvalidOperation(string.Format(StringDecoder2.GetString(1579502602), model.GetStatus()), null);
                if (model.GetStatus() == LinkState.Evaluating)
                    dfsAncestorIndex = Math.Min(dfsAncestorIndex, model.dfsAncestorIndex);
                else
                {
                    // A finished dependency is judged by its group root, which holds any error
                    // recorded for the whole cycle.
                    model = model.cycleRoot;
                    if (model.GetStatus() != LinkState.EvaluatingAsync && model.GetStatus() != LinkState.Evaluated)
                        ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579502969), null);
                    if (model.errorCompletion != null)
                        return model.errorCompletion;
                }
                // A dependency or group root that is still running asynchronously makes this
                // module wait: it is counted and registered so that completion of the dependency
                // can count it down.
                if (model.asyncEvaluation)
                {
                    pendingAsyncDependencies++;
                    model.asyncParentModules.Add(this);
                }
            }
        }
        GraphicsState6 node2;
        // A module goes async if it waits on async dependencies or has its own top-level await. It
        // runs now only when nothing is pending; otherwise it returns a plain Normal completion
        // and is started later from OnAsyncFulfilled.
        if (pendingAsyncDependencies > 0 || hasTopLevelAwait)
        {
            if (asyncEvaluation)
                ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579502786), null);
            asyncEvaluation = true;
            asyncEvaluationOrder = asyncOrder++;
            node2 = (pendingAsyncDependencies == 0) ? ExecuteAsyncModule() : new GraphicsState6(ResultKind2.Normal, (ScriptValue2)index, (PropertyBagBase)null);
        }
        else
            node2 = ExecuteModule(null);
        if (CountInStack(stack) != 1)
            ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579502752), null);
        if (dfsAncestorIndex > dfsIndex)
            ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579503391), null);
        // The root pops its group down to itself. Each member becomes EvaluatingAsync if it is
        // still waiting, or Evaluated otherwise, and all of them record this module as cycleRoot,
        // including the root itself, which is assigned after the loop flag is set.
        if (dfsIndex == dfsAncestorIndex)
        {
            bool flag = false;
            while (!flag)
            {
                CyclicModule popped = stack.Pop();
                if (!popped.asyncEvaluation)
                    popped.SetStatus(LinkState.Evaluated);
                else
                    popped.SetStatus(LinkState.EvaluatingAsync);
                flag = ReferenceEquals(popped, this);
                popped.cycleRoot = this;
            }
        }
        return node2;
    }

    /// <summary>
    /// Counts reference-equal entries; the walks require exactly one, so a module pushed twice is
    /// detected.
    /// </summary>
    private int CountInStack(Stack<CyclicModule> stack)
    {
        int num = 0;
        foreach (CyclicModule current in stack)
        {
            if (ReferenceEquals(current, this))
                num++;
        }
        return num;
    }

    /// <summary>
    /// Starts a module with top-level await. It creates a capability, attaches OnAsyncFulfilled and
    /// OnAsyncRejected to its promise through PromiseContinuations.Await, and then runs the body
    /// with that capability so the body's outcome reaches the callbacks.
    /// </summary>
    private GraphicsState6 ExecuteAsyncModule()
    {
        if (GetStatus() != LinkState.Evaluating && GetStatus() != LinkState.EvaluatingAsync || !hasTopLevelAwait)
            ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579502969), null);
        LayoutParts capability = PromiseConstructor.CreateCapability(context, owner.dasf().glzx());
        CallbackFunction onFulfilled = new CallbackFunction(context, StringDecoder2.GetString(1579507768), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(OnAsyncFulfilled), 1, BindingFlags2.Configurable);
        CallbackFunction onRejected = new CallbackFunction(context, StringDecoder2.GetString(1579507912), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(OnAsyncRejected), 1, BindingFlags2.Configurable);
        PromiseContinuations.Await(context, (PendingPromise)capability.GetFirst(), onFulfilled, onRejected, null);
        return ExecuteModule(capability);
    }

    /// <summary>
    /// Success callback; argument 0 is the module. It marks the module Evaluated, resolves its
    /// top-level promise if it has one, and then runs the ancestors that no longer wait on
    /// anything, in async order. For example, ready ancestors with orders 3, 1 and 2 run as 1, 2,
    /// 3. Ancestors with top-level await are only started, and finish through their own callbacks.
    /// Synchronous ancestors either fail through OnAsyncRejected or become Evaluated and resolve
    /// their own promise.
    /// </summary>
    private static ScriptValue2 OnAsyncFulfilled(ScriptValue2 thisValue, ScriptValue2[] arguments)
    {
        CyclicModule module = (CyclicModule)MfnArrayExtensions.ElementAt(arguments, 0);
        // A module that has already failed ignores a later success.
        if (module.GetStatus() == LinkState.Evaluated)
        {
            if (module.errorCompletion == null)
                ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579502969), null);
            return ScriptValue2.dpwy;
        }
        if (module.GetStatus() != LinkState.EvaluatingAsync || !module.asyncEvaluation || module.errorCompletion != null)
            ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579502969), null);
        module.asyncEvaluation = false;
        module.SetStatus(LinkState.Evaluated);
        if (module.topLevelCapability != null)
        {
            if (module.cycleRoot == null)
                ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579502969), null);
            ScriptValue2[] array = Array.Empty<ScriptValue2>();
            module.topLevelCapability.GetSecond().ReportError(ScriptValue2.dpwy, array);
        }
        List<CyclicModule> list = new List<CyclicModule>();
        module.GatherAvailableAncestors(list);
        list.Sort((CyclicModule left, CyclicModule right) => left.asyncEvaluationOrder - right.asyncEvaluationOrder);
        for (int i = 0; i < list.Count; i++)
        {
            CyclicModule ancestor = list[i];
            // An ancestor can already be Evaluated only by failing earlier in this loop, through
            // the rejection of another ancestor.
            if (ancestor.GetStatus() == LinkState.Evaluated)
            {
                if (ancestor.errorCompletion == null)
                    ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579502969), null);
            }
            else if (ancestor.hasTopLevelAwait)
            {
                ancestor.ExecuteAsyncModule();
            }
            else
            {
                GraphicsState6 result = ancestor.ExecuteModule(null);
                if (result.mode != ResultKind2.Normal)
                {
                    OnAsyncRejected(ScriptValue2.dpwy, new ScriptValue2[2] { ancestor, result.ggur });
                }
                else
                {
                    ancestor.asyncEvaluation = false;
                    ancestor.SetStatus(LinkState.Evaluated);
                    if (ancestor.topLevelCapability != null)
                    {
                        if (ancestor.cycleRoot == null)
                            ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579502969), null);
                        ScriptValue2[] array2 = Array.Empty<ScriptValue2>();
                        ancestor.topLevelCapability.GetSecond().ReportError(ScriptValue2.dpwy, array2);
                    }
                }
            }
        }
        return ScriptValue2.dpwy;
    }

    /// <summary>
    /// Failure callback; argument 0 is the module and argument 1 is the error. It records a Throw
    /// completion, marks the module Evaluated, passes the same error recursively to every parent,
    /// and rejects the module's top-level promise if it has one. Parents reached twice return early
    /// because they are already Evaluated.
    /// </summary>
    private static ScriptValue2 OnAsyncRejected(ScriptValue2 thisValue, ScriptValue2[] arguments)
    {
        ModuleSymbol module = (ModuleSymbol)MfnArrayExtensions.ElementAt(arguments, 0);
        ScriptValue2 error = MfnArrayExtensions.ElementAt(arguments, 1);
        if (module.GetStatus() == LinkState.Evaluated)
        {
            if (module.errorCompletion == null)
                ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579502969), null);
            return ScriptValue2.dpwy;
        }
        if (module.GetStatus() != LinkState.EvaluatingAsync || !module.asyncEvaluation || module.errorCompletion != null)
            ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579502969), null);
        module.errorCompletion = new GraphicsState6(ResultKind2.Throw, error, (PropertyBagBase)null);
        module.SetStatus(LinkState.Evaluated);
        List<CyclicModule> list = module.asyncParentModules;
        for (int i = 0; i < list.Count; i++)
        {
            CyclicModule parent = list[i];
            OnAsyncRejected(thisValue, new ScriptValue2[2] { parent, error });
        }
        if (module.topLevelCapability != null)
        {
            if (module.cycleRoot == null)
                ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579502969), null);
            module.topLevelCapability.GetThird().ReportError(ScriptValue2.dpwy, new ScriptValue2[1] { error });
        }
        return ScriptValue2.dpwy;
    }

    /// <summary>
    /// Counts down each parent's pendingAsyncDependencies and adds the parent to execList when the
    /// count reaches zero. For example, a parent waiting on two modules is added only on the second
    /// completion. Parents without top-level await will finish synchronously, so their own parents
    /// are counted down in the same pass. Parents already listed, or whose group root has failed,
    /// are skipped.
    /// </summary>
    private void GatherAvailableAncestors(List<CyclicModule> execList)
    {
        foreach (CyclicModule current in asyncParentModules)
        {
            if (execList.Contains(current))
                continue;
            if (current.cycleRoot.errorCompletion == null)
            {
                if (current.GetStatus() != LinkState.EvaluatingAsync || current.errorCompletion != null || !current.asyncEvaluation || current.pendingAsyncDependencies <= 0)
                    ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579502969), null);
                if (--current.pendingAsyncDependencies == 0)
                {
                    execList.Add(current);
                    if (!current.hasTopLevelAwait)
                        current.GatherAvailableAncestors(execList);
                }
            }
        }
    }
}
