/*
 * Links and evaluates a graph of modules that may import each other in cycles. It uses a
 * depth-first walk that gives each module a visit index and a lowest reachable ancestor index, so
 * each strongly connected group is finished together. Link and Evaluate are the entry points: each
 * seeds a stack and calls the recursive inner walk, which resolves every requested specifier
 * through the engine's module loader. Evaluation returns a promise. Modules with top-level await
 * or async dependencies finish later through promise handlers, which count down pending
 * dependencies in parent modules and run those parents in their recorded order. Evaluate expects
 * the module to be Linked, or already evaluating async or evaluated.
 */
using System;
using System.Collections.Generic;

internal abstract class CyclicModuleRecord : ModuleRecord
{
	/// <summary>
	/// Completion stored when evaluation of this module or its group failed; null means no error.
	/// Later walks and handlers return or check it instead of running the module again.
	/// </summary>
	private EncodedResult evaluationError;

	/// <summary>
	/// Visit number in the current depth-first walk; reset to -1 after a failed link.
	/// </summary>
	private int dfsIndex;

	/// <summary>
	/// Smallest dfsIndex reachable from this module through modules still on the stack; when it
	/// equals dfsIndex, this module roots a group that is popped together.
	/// </summary>
	private int dfsAncestorIndex;

	protected HashSet<string> requestedModules;

	/// <summary>
	/// Module that closed this module's group; it is set for each popped member and holds the
	/// shared error and top-level promise for the group.
	/// </summary>
	private CyclicModuleRecord cycleRoot;

	protected bool hasTopLevelAwait;

	/// <summary>
	/// True while this module waits on async work; cleared once it settles successfully.
	/// </summary>
	private bool asyncEvaluation;

	/// <summary>
	/// Promise capability created by Evaluate on the module it ran for; later Evaluate calls return
	/// its promise.
	/// </summary>
	private ResolvedReference? topLevelCapability;

	/// <summary>
	/// Modules that counted this one in pendingAsyncDependencies and are updated when it settles.
	/// </summary>
	private readonly List<CyclicModuleRecord> asyncParentModules;

	/// <summary>
	/// Value taken from the shared asyncOrder counter, used to run ready parents in the order they
	/// became async.
	/// </summary>
	private int asyncEvaluationOrder;

	/// <summary>
	/// Number of async dependencies this module still waits on.
	/// </summary>
	private int pendingAsyncDependencies;

	internal ScriptValue namespaceObject;

	private ModuleStatus status;

	protected abstract void InitializeEnvironment();

	internal abstract EncodedResult ExecuteModule(ResolvedReference? capability);

	internal ModuleStatus GetStatus()
	{
		return status;
	}

	private void SetStatus(ModuleStatus value)
	{
		status = value;
	}

	public override void Link()
	{
		if (GetStatus() == ModuleStatus.Linking || GetStatus() == ModuleStatus.Evaluating)
		{
			ErrorReporter.ReportFailure(StringTable2.GetString2(2121093934), null);
		}
		// Holds modules whose group is not yet closed; a successful walk pops the root's group, so
		// the stack ends empty, which the final check confirms.
		Stack<CyclicModuleRecord> stack = new Stack<CyclicModuleRecord>();
		try
		{
			InnerModuleLinking(stack, 0);
		}
		catch
		{
			// On failure every module still on the stack goes back to Unlinked with no environment
			// and reset indices, so a later Link can start over; the exception is then rethrown.
			foreach (CyclicModuleRecord current in stack)
			{
				current.Environment = null;
				if (current.GetStatus() != ModuleStatus.Linking)
				{
					ErrorReporter.ReportFailure(StringTable2.GetString2(2121093983), null);
				}
				current.SetStatus(ModuleStatus.Unlinked);
				current.dfsIndex = -1;
				current.dfsAncestorIndex = -1;
			}
			if (GetStatus() != ModuleStatus.Unlinked)
			{
				ErrorReporter.ReportFailure(StringTable2.GetString2(2121094130), null);
			}
			throw;
		}
		if (GetStatus() != ModuleStatus.Linked && GetStatus() != ModuleStatus.EvaluatingAsync && GetStatus() != ModuleStatus.Evaluated)
		{
			ErrorReporter.ReportFailure(StringTable2.GetString2(2121093657), null);
		}
		if (stack.Count > 0)
		{
			ErrorReporter.ReportFailure(StringTable2.GetString2(2121093811), null);
		}
	}

	public override ScriptValue Evaluate()
	{
		CyclicModuleRecord module = this;
		if (module.GetStatus() != ModuleStatus.Linked)
		{
			if (module.GetStatus() != ModuleStatus.EvaluatingAsync && module.GetStatus() != ModuleStatus.Evaluated)
			{
				ErrorReporter.ReportFailure(StringTable2.GetString2(2121093881), null);
			}
		}
		// A module that is already evaluated or evaluating async defers to its group root, since
		// the root owns the shared promise and error.
		if (module.GetStatus() == ModuleStatus.EvaluatingAsync || module.GetStatus() == ModuleStatus.Evaluated)
		{
			module = module.cycleRoot;
		}
		// Returning the stored promise makes repeated Evaluate calls share one result.
		if (module.topLevelCapability.HasValue)
		{
			return module.topLevelCapability.Value.GetPromise();
		}
		Stack<CyclicModuleRecord> stack = new Stack<CyclicModuleRecord>();
		ResolvedReference promiseCapability = ArrayFunction.CreateContext(Engine, Realm.GetIntrinsics().GetPromiseConstructor());
		// Counter passed by reference through the whole walk to number the async modules.
		int asyncOrder = 0;
		module.topLevelCapability = promiseCapability;
		EncodedResult result = module.InnerModuleEvaluation(stack, 0, ref asyncOrder);
		// On an abrupt completion every module left on the stack is marked Evaluated with that
		// error, so later visits return it, and the promise is rejected with its value.
		if (result.Kind != EncodingKind.Normal)
		{
			foreach (CyclicModuleRecord current in stack)
			{
				current.SetStatus(ModuleStatus.Evaluated);
				current.evaluationError = result;
			}
			promiseCapability.GetReject().Invoke(ScriptValue.Undefined, new ScriptValue[] { result.Value });
		}
		else
		{
			if (module.GetStatus() != ModuleStatus.EvaluatingAsync && module.GetStatus() != ModuleStatus.Evaluated)
			{
				ErrorReporter.ReportFailure(StringTable2.GetString2(2121093881), null);
			}
			if (module.evaluationError != null)
			{
				ErrorReporter.ReportFailure(StringTable2.GetString2(2121093881), null);
			}
			// A synchronous finish resolves the promise now; async modules resolve it later in
			// OnAsyncModuleFulfilled.
			if (!module.asyncEvaluation)
			{
				if (module.GetStatus() != ModuleStatus.Evaluated)
				{
					ErrorReporter.ReportFailure(StringTable2.GetString2(2121093881), null);
				}
				promiseCapability.GetResolve().Invoke(ScriptValue.Undefined, new ScriptValue[0]);
			}
			if (stack.Count > 0)
			{
				ErrorReporter.ReportFailure(StringTable2.GetString2(2121093881), null);
			}
		}
		return promiseCapability.GetPromise();
	}

	protected internal override int InnerModuleLinking(Stack<CyclicModuleRecord> stack, int index)
	{
		// Modules that are linking or past linking return the index unchanged; a Linking one is an
		// edge back into the current cycle.
		if (GetStatus() == ModuleStatus.Linking || GetStatus() == ModuleStatus.Linked || GetStatus() == ModuleStatus.EvaluatingAsync || GetStatus() == ModuleStatus.Evaluated)
		{
			return index;
		}
		if (GetStatus() != ModuleStatus.Unlinked)
		{
			ErrorReporter.ReportFailure(string.Format(StringTable2.GetString2(2121094460), GetStatus()), null);
		}
		// Example: A imports B and B imports A. A gets dfsIndex 0 and B gets 1; B sees A Linking
		// and lowers its ancestor index to 0, so B stays on the stack. Back in A, the ancestor
		// index 0 equals dfsIndex, so B and A are both popped and marked Linked.
		SetStatus(ModuleStatus.Linking);
		dfsIndex = index;
		dfsAncestorIndex = index;
		index++;
		stack.Push(this);
		foreach (string item in requestedModules)
		{
			// The returned index is the next free visit number after the dependency's subtree.
			ModuleRecord requiredModule = Engine.ModuleLoader.ResolveImportedModule(this, item);
			index = requiredModule.InnerModuleLinking(stack, index);
			// Records that are not cyclic take part only through their own InnerModuleLinking
			// call.
			CyclicModuleRecord required = requiredModule as CyclicModuleRecord;
			if (required is null)
			{
				continue;
			}
			if (required.GetStatus() != ModuleStatus.Linking && required.GetStatus() != ModuleStatus.Linked && required.GetStatus() != ModuleStatus.EvaluatingAsync && required.GetStatus() != ModuleStatus.Evaluated)
			{
				ErrorReporter.ReportFailure(string.Format(StringTable2.GetString2(2121094526), required.GetStatus()), null);
			}
			// Being Linking and being on the stack must go together; a Linking module off the
			// stack, or a finished one still on it, is reported.
			if (required.GetStatus() == ModuleStatus.Linking == !stack.Contains(required))
			{
				ErrorReporter.ReportFailure(string.Format(StringTable2.GetString2(2121094526), required.GetStatus()), null);
			}
			if (required.GetStatus() == ModuleStatus.Linking)
			{
				dfsAncestorIndex = Math.Min(dfsAncestorIndex, required.dfsAncestorIndex);
			}
		}
		// The environment is set up only after every dependency has been visited.
		InitializeEnvironment();
		if (CountOccurrences(stack) != 1)
		{
			ErrorReporter.ReportFailure(StringTable2.GetString2(2121094572), null);
		}
		if (dfsAncestorIndex > dfsIndex)
		{
			ErrorReporter.ReportFailure(StringTable2.GetString2(2121094572), null);
		}
		// This module roots its group: pop down to and including it, marking each member Linked.
		if (dfsIndex == dfsAncestorIndex)
		{
			CyclicModuleRecord module;
			do
			{
				module = stack.Pop();
				module.SetStatus(ModuleStatus.Linked);
			}
			while (module != this);
		}
		return index;
	}

	protected internal override EncodedResult InnerModuleEvaluation(Stack<CyclicModuleRecord> stack, int index, ref int asyncOrder)
	{
		// The next index travels back to the caller as the completion's value, read with
		// ValueConverter.ToInt32; a finished module with a stored error returns that error
		// instead.
		if (GetStatus() == ModuleStatus.EvaluatingAsync || GetStatus() == ModuleStatus.Evaluated)
		{
			if (evaluationError == null)
			{
				return new EncodedResult(EncodingKind.Normal, (ScriptValue)index, (ResourceStore)null);
			}
			return evaluationError;
		}
		// An Evaluating module is on the current stack, so it is part of a cycle and is not
		// entered again.
		if (GetStatus() == ModuleStatus.Evaluating)
		{
			return new EncodedResult(EncodingKind.Normal, (ScriptValue)index, (ResourceStore)null);
		}
		if (GetStatus() != ModuleStatus.Linked)
		{
			ErrorReporter.ReportFailure(string.Format(StringTable2.GetString2(2121094636), GetStatus()), null);
		}
		SetStatus(ModuleStatus.Evaluating);
		dfsIndex = index;
		dfsAncestorIndex = index;
		// Counted afresh on each visit, because the loop below increments it once per async
		// dependency.
		pendingAsyncDependencies = 0;
		index++;
		stack.Push(this);
		foreach (string item in requestedModules)
		{
			ModuleRecord requiredModule = Engine.ModuleLoader.ResolveImportedModule(this, item);
			EncodedResult result = requiredModule.InnerModuleEvaluation(stack, index, ref asyncOrder);
			if (result.Kind != EncodingKind.Normal)
			{
				return result;
			}
			index = ValueConverter.ToInt32(result.Value);
			CyclicModuleRecord required = requiredModule as CyclicModuleRecord;
			if (required is null)
			{
				ErrorReporter.ReportError(string.Format(StringTable2.GetString2(2121094164), requiredModule.GetType()));
				continue;
			}
			if (required.GetStatus() != ModuleStatus.Evaluating && required.GetStatus() != ModuleStatus.EvaluatingAsync && required.GetStatus() != ModuleStatus.Evaluated)
			{
				ErrorReporter.ReportFailure(string.Format(StringTable2.GetString2(2121094636), required.GetStatus()), null);
			}
			if (required.GetStatus() == ModuleStatus.Evaluating && !stack.Contains(required))
			{
				ErrorReporter.ReportFailure(string.Format(StringTable2.GetString2(2121094636), required.GetStatus()), null);
			}
			if (required.GetStatus() == ModuleStatus.Evaluating)
			{
				dfsAncestorIndex = Math.Min(dfsAncestorIndex, required.dfsAncestorIndex);
			}
			else
			{
				// A dependency outside the stack has closed its group, so its group root is
				// checked for the shared error and async state.
				required = required.cycleRoot;
				if (required.GetStatus() != ModuleStatus.EvaluatingAsync && required.GetStatus() != ModuleStatus.Evaluated)
				{
					ErrorReporter.ReportFailure(StringTable2.GetString2(2121093881), null);
				}
				if (required.evaluationError != null)
				{
					return required.evaluationError;
				}
			}
			// required may now be the group root, whose async flag stands for the whole group;
			// this module then waits for it and registers to be updated when it settles.
			if (required.asyncEvaluation)
			{
				pendingAsyncDependencies++;
				required.asyncParentModules.Add(this);
			}
		}
		EncodedResult completion;
		// A module waiting on async dependencies runs later; one with only top-level await starts
		// now through ExecuteAsyncModule; any other runs synchronously.
		if (pendingAsyncDependencies > 0 || hasTopLevelAwait)
		{
			if (asyncEvaluation)
			{
				ErrorReporter.ReportFailure(StringTable2.GetString2(2121094251), null);
			}
			asyncEvaluation = true;
			// Example: the first module to turn async gets order 0 and the counter moves to 1.
			asyncEvaluationOrder = asyncOrder;
			asyncOrder++;
			completion = ((pendingAsyncDependencies != 0) ? new EncodedResult(EncodingKind.Normal, (ScriptValue)index, (ResourceStore)null) : ExecuteAsyncModule());
		}
		else
		{
			completion = ExecuteModule(null);
		}
		if (CountOccurrences(stack) != 1)
		{
			ErrorReporter.ReportFailure(StringTable2.GetString2(2121094281), null);
		}
		if (dfsAncestorIndex > dfsIndex)
		{
			ErrorReporter.ReportFailure(StringTable2.GetString2(2121094958), null);
		}
		// Popped members become EvaluatingAsync or Evaluated by their own async flag, and every
		// member, this one included, records this module as cycleRoot.
		if (dfsIndex == dfsAncestorIndex)
		{
			bool done = false;
			while (!done)
			{
				CyclicModuleRecord module = stack.Pop();
				if (!module.asyncEvaluation)
				{
					module.SetStatus(ModuleStatus.Evaluated);
				}
				else
				{
					module.SetStatus(ModuleStatus.EvaluatingAsync);
				}
				done = module == this;
				module.cycleRoot = this;
			}
		}
		return completion;
	}

	/// <summary>
	/// Counts this module's entries on the stack by reference; callers require exactly one.
	/// </summary>
	private int CountOccurrences(Stack<CyclicModuleRecord> stack)
	{
		int count = 0;
		foreach (CyclicModuleRecord item in stack)
		{
			if (ReferenceEquals(item, this))
			{
				count++;
			}
		}
		return count;
	}

	private EncodedResult ExecuteAsyncModule()
	{
		if ((GetStatus() != ModuleStatus.Evaluating && GetStatus() != ModuleStatus.EvaluatingAsync) || !hasTopLevelAwait)
		{
			ErrorReporter.ReportFailure(StringTable2.GetString2(2121093881), null);
		}
		// Creates a fresh capability, attaches the fulfil and reject handlers to its promise, then
		// runs the module body with that capability so the body's completion settles it.
		ResolvedReference promiseCapability = ArrayFunction.CreateContext(Engine, Realm.GetIntrinsics().GetPromiseConstructor());
		NativeFunction onFulfilled = new NativeFunction(Engine, StringTable2.GetString2(2121094991), new Func<ScriptValue, ScriptValue[], ScriptValue>(OnAsyncModuleFulfilled), 1, ValueKind2.Configurable);
		NativeFunction onRejected = new NativeFunction(Engine, StringTable2.GetString2(2121095103), new Func<ScriptValue, ScriptValue[], ScriptValue>(OnAsyncModuleRejected), 1, ValueKind2.Configurable);
		PromiseOperations.PerformPromiseThen(Engine, (ScopeFactory)promiseCapability.GetPromise(), onFulfilled, onRejected, null);
		return ExecuteModule(promiseCapability);
	}

	private ScriptValue OnAsyncModuleFulfilled(ScriptValue thisValue, ScriptValue[] arguments)
	{
		// The settled module is read from the first argument. A module already Evaluated must
		// carry an error from an earlier rejection and is left alone.
		CyclicModuleRecord module = (CyclicModuleRecord)ValueArrayExtensions.GetOrDefault(arguments, 0);
		if (module.GetStatus() == ModuleStatus.Evaluated)
		{
			if (module.evaluationError == null)
			{
				ErrorReporter.ReportFailure(StringTable2.GetString2(2121093881), null);
			}
			return ScriptValue.Undefined;
		}
		if (module.GetStatus() != ModuleStatus.EvaluatingAsync || !module.asyncEvaluation || module.evaluationError != null)
		{
			ErrorReporter.ReportFailure(StringTable2.GetString2(2121093881), null);
		}
		// Marks the module done and resolves its top-level promise if Evaluate created one for it.
		module.asyncEvaluation = false;
		module.SetStatus(ModuleStatus.Evaluated);
		if (module.topLevelCapability.HasValue)
		{
			if (module.cycleRoot is null)
			{
				ErrorReporter.ReportFailure(StringTable2.GetString2(2121093881), null);
			}
			module.topLevelCapability.Value.GetResolve().Invoke(ScriptValue.Undefined, new ScriptValue[0]);
		}
		// Collects parents whose pending count reached zero, then runs them in ascending
		// asyncEvaluationOrder.
		List<CyclicModuleRecord> list = new List<CyclicModuleRecord>();
		module.GatherAvailableAncestors(list);
		list.Sort((left, right) => left.asyncEvaluationOrder - right.asyncEvaluationOrder);
		for (int i = 0; i < list.Count; i++)
		{
			CyclicModuleRecord current = list[i];
			if (current.GetStatus() == ModuleStatus.Evaluated)
			{
				if (current.evaluationError == null)
				{
					ErrorReporter.ReportFailure(StringTable2.GetString2(2121093881), null);
				}
			}
			else if (current.hasTopLevelAwait)
			{
				// A parent with top-level await starts its own async run and finishes later
				// through these handlers.
				current.ExecuteAsyncModule();
			}
			else
			{
				// A synchronous parent runs now; failure is passed on as a rejection of that
				// parent with the error value, success marks it Evaluated and resolves its
				// promise.
				EncodedResult result = current.ExecuteModule(null);
				if (result.Kind != EncodingKind.Normal)
				{
					OnAsyncModuleRejected(ScriptValue.Undefined, new ScriptValue[] { current, result.Value });
				}
				else
				{
					current.asyncEvaluation = false;
					current.SetStatus(ModuleStatus.Evaluated);
					if (current.topLevelCapability.HasValue)
					{
						if (current.cycleRoot is null)
						{
							ErrorReporter.ReportFailure(StringTable2.GetString2(2121093881), null);
						}
						current.topLevelCapability.Value.GetResolve().Invoke(ScriptValue.Undefined, new ScriptValue[0]);
					}
				}
			}
		}
		return ScriptValue.Undefined;
	}

	private static ScriptValue OnAsyncModuleRejected(ScriptValue thisValue, ScriptValue[] arguments)
	{
		// Records the error on the module, marks it Evaluated, then rejects each async parent with
		// the same error recursively; the Evaluated check above stops a parent reached by two
		// paths from being handled twice. Last, it rejects the module's top-level promise if it
		// has one.
		CyclicModuleRecord module = (CyclicModuleRecord)ValueArrayExtensions.GetOrDefault(arguments, 0);
		ScriptValue error = ValueArrayExtensions.GetOrDefault(arguments, 1);
		if (module.GetStatus() == ModuleStatus.Evaluated)
		{
			if (module.evaluationError == null)
			{
				ErrorReporter.ReportFailure(StringTable2.GetString2(2121093881), null);
			}
			return ScriptValue.Undefined;
		}
		if (module.GetStatus() != ModuleStatus.EvaluatingAsync || !module.asyncEvaluation || module.evaluationError != null)
		{
			ErrorReporter.ReportFailure(StringTable2.GetString2(2121093881), null);
		}
		module.evaluationError = new EncodedResult(EncodingKind.Throw, error, (ResourceStore)null);
		module.SetStatus(ModuleStatus.Evaluated);
		List<CyclicModuleRecord> parents = module.asyncParentModules;
		for (int i = 0; i < parents.Count; i++)
		{
			CyclicModuleRecord item = parents[i];
			OnAsyncModuleRejected(thisValue, new ScriptValue[] { item, error });
		}
		if (module.topLevelCapability.HasValue)
		{
			if (module.cycleRoot is null)
			{
				ErrorReporter.ReportFailure(StringTable2.GetString2(2121093881), null);
			}
			module.topLevelCapability.Value.GetReject().Invoke(ScriptValue.Undefined, new ScriptValue[] { error });
		}
		return ScriptValue.Undefined;
	}

	private void GatherAvailableAncestors(List<CyclicModuleRecord> execList)
	{
		// For each parent not yet collected whose group root has no error, the pending count drops
		// by one; at zero the parent is added. Parents without top-level await are recursed into,
		// since they finish synchronously in the run loop and may free their own parents; parents
		// with top-level await are not, as their parents wait for their later fulfilment.
		foreach (CyclicModuleRecord module in asyncParentModules)
		{
			if (execList.Contains(module))
			{
				continue;
			}
			if (module.cycleRoot.evaluationError == null)
			{
				if (module.GetStatus() != ModuleStatus.EvaluatingAsync || module.evaluationError != null || !module.asyncEvaluation || module.pendingAsyncDependencies <= 0)
				{
					ErrorReporter.ReportFailure(StringTable2.GetString2(2121093881), null);
				}
				module.pendingAsyncDependencies--;
				if (module.pendingAsyncDependencies == 0)
				{
					execList.Add(module);
					if (!module.hasTopLevelAwait)
					{
						module.GatherAvailableAncestors(execList);
					}
				}
			}
		}
	}
}
