/*
 * Builds functions from text. When called or constructed, it joins its arguments into parameter
 * and body strings, fits them into a source template and parses the result with its own parser. It
 * then creates a CallExpression over the parsed definition. Call and IPathCombiner.Combine both go
 * through Construct, which always passes FunctionKind.Normal. CompileFunction reports errors for
 * the Generator, Async and AsyncGenerator kinds. NewFunctionObject is the shared factory and is
 * also used by CreateFromDescriptor for definitions already parsed elsewhere.
 */
using System;

internal sealed class ScriptFunction : FunctionBase, IPathCombiner
{
    private readonly ResourceLoader parser;
    private readonly ExpressionFunctionLibrary scope;
    private static readonly StringValue functionName = new StringValue(StringTable2.GetString2(2122048786));
    private static readonly StringValue anonymousName = new StringValue(StringTable2.GetString2(2121943519));

    public ExpressionFunctionLibrary GetScope()
    {
        return scope;
    }

    /// <summary>
    /// A plain call passes thisObject as newTarget. CompileFunction swaps it for this constructor
    /// when edpf holds for it.
    /// </summary>
    public override ScriptValue Call(ScriptValue thisObject, ScriptValue[] arguments)
    {
        return Construct(arguments, thisObject);
    }

    ResultValue2 IPathCombiner.Combine(ScriptValue[] arguments, ScriptValue newTarget)
    {
        return Construct(arguments, newTarget);
    }

    private ResultValue2 Construct(ScriptValue[] arguments, ScriptValue newTarget)
    {
        return CompileFunction(this, newTarget, FunctionKind.Normal, arguments);
    }

    internal FunctionBase CompileFunction(ResultValue2 constructor, ScriptValue newTarget, FunctionKind kind, ScriptValue[] arguments)
    {
        // Both contexts come from the same dora.fvnv().aoio value, and both are passed to
        // dora.fvnh before any text is built.
        CellReference callerContext = dora.fvnv().aoio;
        CellReference calleeContext = dora.fvnv().aoio;
        dora.fvnh.__n3d0e2a59a6227764011dc1cd(callerContext, calleeContext);
        // When edpf holds for newTarget, the constructor itself becomes newTarget, so dgxr later
        // takes the prototype from it.
        if (ValueChecks.edpf(newTarget))
        {
            newTarget = constructor;
        }

        Func<ServiceHub, ResultValue2> fallbackPrototype = null;
        // Only Normal gets a fallback prototype, the runtime profile's scope. Every other kind is
        // reported through bvpp with the kind's name.
        if (kind == FunctionKind.Normal)
        {
            fallbackPrototype = hub => hub.GetRuntimeProfile().GetScope();
        }
        else
        {
            ErrorReporter.bvpp(StringTable2.GetString2(2122065220), kind.ToString());
        }

        int argumentCount = arguments.Length;
        string parameters = string.Empty;
        string body = string.Empty;
        // One argument is the whole body. With more, all but the last are joined with a
        // string-table separator into the parameter text, and the last is the body. For arguments
        // a, b, c this gives parameters a+sep+b and body c. With none, both stay empty.
        if (argumentCount == 1)
        {
            body = ValueConverter.crgc(arguments[0]);
        }
        else if (argumentCount > 1)
        {
            parameters = ValueConverter.crgc(arguments[0]);
            for (int i = 1; i < argumentCount - 1; i++)
            {
                ScriptValue argument = arguments[i];
                parameters = parameters + StringTable2.GetString2(2122303845) + ValueConverter.crgc(argument);
            }
            body = ValueConverter.crgc(arguments[argumentCount - 1]);
        }

        IDocumentContext2 function = null;
        try
        {
            string functionExpression = null;
            // With no arguments the whole template comes from the string table for the kind. In
            // both branches Async and AsyncGenerator are reported through bvpo and assign no
            // template.
            if (argumentCount == 0)
            {
                switch (kind)
                {
                    case FunctionKind.Normal:
                        functionExpression = StringTable2.GetString2(2121107240);
                        break;
                    case FunctionKind.Generator:
                        functionExpression = StringTable2.GetString2(2121107229);
                        break;
                    case FunctionKind.Async:
                        ErrorReporter.bvpo(StringTable2.GetString2(2121107315));
                        break;
                    case FunctionKind.AsyncGenerator:
                        ErrorReporter.bvpo(StringTable2.GetString2(2121107289));
                        break;
                    default:
                        ErrorReporter.bvpp(StringTable2.GetString2(2122065220), kind.ToString());
                        break;
                }
            }
            else
            {
                switch (kind)
                {
                    case FunctionKind.Normal:
                        functionExpression = StringTable2.GetString2(2121107360);
                        break;
                    case FunctionKind.Generator:
                        functionExpression = StringTable2.GetString2(2121107346);
                        break;
                    case FunctionKind.Async:
                        ErrorReporter.bvpo(StringTable2.GetString2(2121107315));
                        break;
                    case FunctionKind.AsyncGenerator:
                        ErrorReporter.bvpo(StringTable2.GetString2(2121107289));
                        break;
                    default:
                        ErrorReporter.bvpp(StringTable2.GetString2(2122065220), kind.ToString());
                        break;
                }

                // Parameter text containing '/' is framed by a string-table delimiter on each
                // side; otherwise it is appended as is. The body gets the same test with its own
                // pair of delimiters.
                if (parameters.IndexOf('/') != -1)
                {
                    functionExpression = functionExpression + StringTable2.GetString2(2122307293) + parameters + StringTable2.GetString2(2122307293);
                }
                else
                {
                    functionExpression += parameters;
                }

                functionExpression += StringTable2.GetString2(2122308153);
                if (body.IndexOf('/') != -1)
                {
                    functionExpression = functionExpression + StringTable2.GetString2(2122314957) + body + StringTable2.GetString2(2121107333);
                }
                else
                {
                    functionExpression = functionExpression + StringTable2.GetString2(2122302431) + body + StringTable2.GetString2(2122301679);
                }
            }

            // Only the first top-level item of the parsed template is taken, cast to
            // IDocumentContext2. A ParseException is reported on the current context through bvpg
            // with its message.
            function = (IDocumentContext2)parser.gssi(functionExpression, null, false).fjkp()[0];
        }
        catch (ParseException ex)
        {
            ErrorReporter.bvpg(dora.fvnv().aoio, ex.Message);
        }

        // dgxr derives the prototype from newTarget, using fallbackPrototype for Normal. The
        // environment is this constructor's own dgxk scope, not the caller's, and no private scope
        // is passed.
        ResultValue2 prototype = dgxr(newTarget, fallbackPrototype);
        OverlayStore environment = dgxk.ezpd();
        Marker privateScope = null;
        StructureNode definition = new StructureNode(function);
        // IsEncrypted on the parsed definition selects Arity.Strict; otherwise the function gets
        // Arity.Global as its this-mode.
        FunctionBase result = NewFunctionObject(prototype, definition, function.IsEncrypted() ? Arity.Strict : Arity.Global, environment, privateScope);
        // Every compiled function is named with anonymousName. After that, Generator and
        // AsyncGenerator are reported as errors, and Normal gets dgxx(true, null).
        result.dgxp(anonymousName, null, true);
        if (kind == FunctionKind.Generator)
        {
            ErrorReporter.bvpo(StringTable2.GetString2(2121107342));
        }
        else if (kind == FunctionKind.AsyncGenerator)
        {
            ErrorReporter.bvpo(StringTable2.GetString2(2121107439));
        }
        else if (kind == FunctionKind.Normal)
        {
            result.dgxx(true, null);
        }
        return result;
    }

    /// <summary>
    /// Creates the CallExpression from the definition, environment, this-mode and prototype. It
    /// then sets dgxl to privateScope and copies this constructor's dgxk onto the new function.
    /// </summary>
    internal CallExpression NewFunctionObject(ResultValue2 prototype, StructureNode definition, Arity thisMode, Binding3 environment, Marker privateScope)
    {
        CallExpression function = new CallExpression(dora, definition, environment, thisMode, prototype);
        function.dgxl = privateScope;
        function.dgxk = dgxk;
        return function;
    }

    internal FunctionBase CreateFromDescriptor(StructureNode definition, Binding3 environment, Marker privateScope)
    {
        // Definitions whose Source is not open go to CreateOrdinaryFunction. Open ones go to
        // CreateOpenFunction, which calls the same method, so both paths build the same kind of
        // object.
        if (!definition.Source.IsOpen())
        {
            return CreateOrdinaryFunction(definition, environment, privateScope);
        }
        return CreateOpenFunction(definition, environment, privateScope);
    }

    private FunctionBase CreateOrdinaryFunction(StructureNode definition, Binding3 environment, Marker privateScope)
    {
        // The prototype is the runtime profile scope of dgxk's hub, and the this-mode comes from
        // definition.ResolveKind().
        CallExpression function = NewFunctionObject(dgxk.ezoz().GetRuntimeProfile().GetScope(), definition, definition.ResolveKind(), environment, privateScope);
        string name = definition.Tag;
        // A null Tag is replaced by a string-table default name before dgxp applies it.
        if (name == null)
        {
            name = StringTable2.GetString2(2122305335);
        }
        function.dgxp((ScriptValue)name, null, false);
        function.dgxx(true, null);
        return function;
    }

    private FunctionBase CreateOpenFunction(StructureNode definition, Binding3 environment, Marker privateScope)
    {
        return CreateOrdinaryFunction(definition, environment, privateScope);
    }
}
