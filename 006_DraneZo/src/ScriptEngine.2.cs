/*
 * Runs script text inside the engine's stored context and returns results to the calling context.
 * Object results come back wrapped in a ScriptFunctionWrapper that forwards calls to the original
 * object. Evaluate parses and runs the source through ExecuteScript. EvaluateNamed loads the
 * source as a module through sourceModule, and RequireFunction then picks one named export and
 * wraps it. Wrap is shared by both paths and by the wrapper's Call, so values crossing contexts in
 * either direction pass through it. Failures are reported through ErrorReporter against the caller
 * context.
 */
using System;

internal sealed class ScriptEngine : ResultValue2
{
    private readonly ResourceLoader parser;
    internal readonly CellReference engineContext;
    internal readonly bjj sourceModule;

    internal ScriptEngine(EvaluationContext2 engine, bjj module, CellReference context) : base(engine)
    {
        // One parser, built with dqhc(false), is created per engine and reused by every
        // ExecuteScript call.
        ParseSettings settings = new ParseSettings();
        settings.dqhc(false);
        parser = new ResourceLoader(settings);
        sourceModule = module;
        engineContext = context;
    }

    public ScriptValue Evaluate(string code)
    {
        // The caller context is whatever dora.fvnw() returns at call time, not engineContext.
        // Errors and wrapped results are tied to that caller context.
        CellReference callerContext = dora.fvnw();
        return ExecuteScript(code, callerContext);
    }

    public ScriptValue EvaluateNamed(string code, string exportName)
    {
        CellReference callerContext = dora.fvnw();
        return EvaluateModule(code, exportName, callerContext);
    }

    internal ScriptValue ExecuteScript(string code, CellReference callerContext)
    {
        CellReference evalContext = engineContext;
        // Both contexts go to dora.fvnh before parsing, so this call happens even for code that
        // later fails to parse.
        dora.fvnh.__n3d0e2a59a6227764011dc1cd(callerContext, evalContext);
        moz script;
        try
        {
            script = parser.gssi(code, null, false);
        }
        catch (ParseException ex)
        {
            // A parse error whose text equals one string-table entry is reported through bvpi with
            // that entry. Any other parse error goes through bvpg with the exception message. In
            // both cases nothing runs and null is returned.
            if (ex.buca() == StringTable2.GetString2(2121160964))
            {
                ErrorReporter.bvpi(callerContext, StringTable2.GetString2(2121160964));
            }
            else
            {
                ErrorReporter.bvpg(callerContext, ex.Message);
            }
            return null;
        }

        // Source with zero top-level items returns Undefined at once. It skips the warning scan,
        // environment setup and the fvoe/fvog pair.
        if (script.fjkp().__n9d7342f3e0a87adfed5bdc0e() == 0)
        {
            return ScriptValue.Undefined;
        }

        // WarningHandler walks the parsed script before it runs. Each node that reaches its Log
        // override is reported against the caller context.
        new WarningHandler(callerContext).__nad23a06f8284d324eecb6ec3(script);
        bool strict = script.__nb876262bf3ab71bb5f6fdfd4();
        dora.fvnv();
        SettingsStore lexicalEnvironment = ScopeHelper.dlfr(dora, evalContext.ezpd(), false);
        Binding3 variableEnvironment = evalContext.ezpd();
        // Strict code uses the freshly created scope for both environments. Non-strict code keeps
        // the evaluation context's own scope as its variable environment, so whatever fvpg places
        // there lands in that shared scope.
        if (strict)
        {
            variableEnvironment = lexicalEnvironment;
        }

        bjj executionContext = new bjj(null, lexicalEnvironment, variableEnvironment, null, evalContext, null);
        // fvoe gets the new execution context before the try, and fvog runs in the finally block.
        // The two calls stay paired whether fvpg or evaluation completes or throws.
        dora.fvoe(executionContext);
        EncodedResult result;
        try
        {
            dora.fvpg(script, variableEnvironment, lexicalEnvironment, null, strict);
            using (new ExecutionScope(strict, true))
            {
                result = new aadf(script).gqio(new EvalContext2(dora, (EncodedResult)null));
            }
            // A thrown completion is not passed on unchanged. The text of its value is reported as
            // an error against the caller context.
            if (result.dhso == EncodingKind.Throw)
            {
                ReportError(callerContext, result.dhss().ToString());
            }
        }
        finally
        {
            dora.fvog();
        }
        // The completion value is wrapped with the caller context as both caller and target, so an
        // object result becomes a wrapper bound to the caller.
        return Wrap(callerContext, callerContext, result.dhsp);
    }

    /// <summary>
    /// Values that are not ResultValue2 are returned unchanged. For a ResultValue2, ReportError is
    /// called when IsReferenceValue is false, and WrapObject then builds the wrapper in
    /// targetContext.
    /// </summary>
    private static ScriptValue Wrap(CellReference callerContext, CellReference targetContext, ScriptValue value)
    {
        ResultValue2 target = value as ResultValue2;
        if ((object)target == null)
        {
            return value;
        }
        if (!target.IsReferenceValue())
        {
            ReportError(callerContext, StringTable2.GetString2(2121116761));
        }
        return WrapObject(callerContext, targetContext, target);
    }

    private static ScriptValue WrapObject(CellReference callerContext, CellReference targetContext, ResultValue2 target)
    {
        // The wrapper is created with targetContext's dind engine and keeps the original target
        // for Call to forward to. An EvalException while copying name and length is reported to
        // callerContext through ReportError.
        ScriptFunctionWrapper wrapper = new ScriptFunctionWrapper(targetContext.ezpd().dind, targetContext, target);
        try
        {
            CopyNameAndLength(wrapper, target, null, 0);
        }
        catch (EvalException ex)
        {
            ReportError(callerContext, ex.Message);
        }
        return wrapper;
    }

    /// <summary>
    /// Length starts as NumberValue.chet. It changes only when dorq finds the string-table property
    /// on the target and its value is a NumberValue. In that case chfe keeps the number and chff
    /// resets it to chet. Otherwise the length becomes the converted number minus argumentCount,
    /// floored at zero: if crfi yields 5 and argumentCount is 2, the length is 3; if crfi yields 1,
    /// the length is 0.
    /// </summary>
    private static void CopyNameAndLength(ScriptFunctionWrapper wrapper, ResultValue2 target, string prefix, int argumentCount)
    {
        NumberValue length = NumberValue.chet;
        if (target.dorq((ScriptValue)StringTable2.GetString2(2122286430)))
        {
            ScriptValue targetLength = target.GetProperty((ScriptValue)StringTable2.GetString2(2122286430));
            NumberValue number = targetLength as NumberValue;
            if ((object)number != null)
            {
                if (number.chfe())
                {
                    length = number;
                }
                else if (number.chff())
                {
                    length = NumberValue.chet;
                }
                else
                {
                    length = NumberValue.chey(Math.Max(ValueConverter.crfi(targetLength) - argumentCount, 0d));
                }
            }
        }
        wrapper.dgxy(length);
        ScriptValue name = target.GetProperty((ScriptValue)Constant.fzpw);
        // A name that fails ValueChecks.edpl becomes the empty string before dgxp applies it with
        // the given prefix.
        if (!ValueChecks.edpl(name))
        {
            name = StringValue.Empty;
        }
        wrapper.dgxp(name, prefix, false);
    }

    internal ScriptValue EvaluateModule(string code, string exportName, CellReference callerContext)
    {
        // Two capabilities are created from the current context's timer service. The first goes to
        // dora.fvnh with the code while sourceModule is installed through fvoe/fvog. The second
        // receives the outcome of etj.bsyq, which gets the first capability's disv value and
        // RequireFunction as the fulfilment handler.
        ResolvedReference moduleCapability = ArrayFunction.CreateContext(dora, dora.fvnw().ezoz().GetTimerService());
        dora.fvoe(sourceModule);
        dora.fvnh.__n94e66830232aa03772c11b61(null, code, moduleCapability);
        dora.fvog();
        RequireFunction onFulfilled = new RequireFunction(dora, callerContext, exportName);
        ResolvedReference resultCapability = ArrayFunction.CreateContext(dora, dora.fvnw().ezoz().GetTimerService());
        ScriptValue result = etj.bsyq(dora, (ScopeFactory)(object)moduleCapability.disv(), onFulfilled, callerContext.ezoz().GetSessionState(), new Nullable<ResolvedReference>(resultCapability));
        // The value returned is what etj.bsyq produced. The named export is only looked up when
        // RequireFunction.Call runs.
        dora.fvop();
        return result;
    }

    /// <summary>
    /// Every error from the wrapping helpers goes through bvpl with the same string-table prefix in
    /// front of the message.
    /// </summary>
    private static void ReportError(CellReference context, string message)
    {
        ErrorReporter.bvpl(context, StringTable2.GetString2(2121116825) + message);
    }

    /// <summary>
    /// Callable proxy that forwards to the wrapped target across contexts. Its doqz comes from the
    /// owning context's runtime profile scope.
    /// </summary>
    private sealed class ScriptFunctionWrapper : FunctionBase
    {
        private readonly ResultValue2 target;

        public ScriptFunctionWrapper(EvaluationContext2 engine, CellReference context, ResultValue2 target) : base(engine, context, (StringValue)null)
        {
            this.target = target;
            doqz = context.ezoz().GetRuntimeProfile().GetScope();
        }

        public override ScriptValue Call(ScriptValue thisObject, ScriptValue[] arguments)
        {
            // Arguments and this are wrapped into the target's context before the call, and the
            // result is wrapped back into the caller's. Each ResultValue2 crossing in either
            // direction therefore goes through Wrap.
            CellReference targetContext = dgxs(target);
            CellReference callerContext = dgxs(this);
            ScriptValue[] wrappedArguments = new ScriptValue[arguments.Length];
            for (int i = 0; i < arguments.Length; i++)
            {
                wrappedArguments[i] = Wrap(callerContext, targetContext, arguments[i]);
            }
            ScriptValue wrappedThis = Wrap(callerContext, targetContext, thisObject);
            ScriptValue result;
            try
            {
                result = ValueChecks.edqx((ScriptValue)target, wrappedThis, wrappedArguments);
            }
            catch (EvalException ex)
            {
                // An EvalException from the target is reported against this wrapper's own dgxk
                // context, and the call returns null.
                ReportError(dgxk, ex.Message);
                return null;
            }
            return Wrap(callerContext, callerContext, result);
        }
    }

    /// <summary>
    /// Scans parsed code for ExecuteScript. Log reports a fixed string-table message on the caller
    /// context for each node it receives and returns null.
    /// </summary>
    private sealed class WarningHandler : NodeVisitor4
    {
        private readonly CellReference context;

        public WarningHandler(CellReference context)
        {
            this.context = context;
        }

        protected internal override object Log(gxg node)
        {
            ErrorReporter.bvpl(context, StringTable2.GetString2(2121116714));
            return null;
        }
    }

    /// <summary>
    /// Fulfilment handler for EvaluateModule. It takes the first argument as the exports object and
    /// reports an error naming exportName if dorq does not find that property. It then wraps the
    /// property's value for the handler's context.
    /// </summary>
    private sealed class RequireFunction : FunctionBase
    {
        private readonly string exportName;

        public RequireFunction(EvaluationContext2 engine, CellReference context, string exportName) : base(engine, context, StringValue.Empty)
        {
            this.exportName = exportName;
            dgxy(NumberValue.cheu);
        }

        public override ScriptValue Call(ScriptValue thisObject, ScriptValue[] arguments)
        {
            imq exports = (imq)ValueArrayExtensions.GetOrDefault(arguments, 0);
            string name = exportName;
            if (!exports.dorq((ScriptValue)name))
            {
                ErrorReporter.bvpl(dgxk, StringTable2.GetString2(2121116791) + name + StringTable2.GetString2(2121116778));
            }
            ScriptValue value = exports.GetProperty((ScriptValue)name);
            CellReference targetContext = dgxk;
            // Wrap gets dora.fvnw() as caller and dgxk as target, so the export is wrapped for
            // this handler's own context.
            return Wrap(dora.fvnw(), targetContext, value);
        }
    }
}
