/*
 * Represents a module built from parsed source and carries it through export lookup, environment
 * setup and evaluation. The constructor splits the body into requested modules and into import,
 * local, indirect and star export lists, and the later methods read these lists. The export-name
 * collector and FindEntry walk the lists and recurse into other modules fetched through
 * context.fiti. Each takes a visited list from its caller so that cycles between modules end the
 * walk. ExecuteModule builds its request from summary, which InitializeEnvironment assigns, so the
 * environment is expected to be set up before the body runs.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Source text module: resolves its exported names, prepares its environment and evaluates its body.
/// </summary>
internal class ModuleSymbol : CyclicModule
{
    /// <summary>Parsed body of the module.</summary>
    internal readonly BoolOption Body;
    /// <summary>
    /// Request built by InitializeEnvironment over the registry; it is kept in this field, while
    /// ExecuteModule creates its own request.
    /// </summary>
    private RenderRequest moduleRequest;
    /// <summary>
    /// Cached result of GetMarker; null until first requested or until SetMarker supplies a value.
    /// </summary>
    private ArrayObject marker;
    /// <summary>
    /// Filled by DeclarationTable.gqmh in the constructor; InitializeEnvironment checks it for null
    /// before use.
    /// </summary>
    private readonly List<ItemIdentity> importEntries;
    internal readonly List<LookupKey> Exports;
    private readonly List<LookupKey> indirectExports;
    private readonly List<LookupKey> starExports;

    /// <summary>
    /// Initializes a new instance of the <see cref="ModuleSymbol"/> class.
    /// </summary>
    internal ModuleSymbol(Context6 realm, ContextState state, BoolOption body, string specifier, bool flag)
        : base(realm, state, specifier, flag)
    {
        Body = body;
        // One pass over the body fills RequestedModules and all five entry lists, so every lookup
        // below works from these lists rather than re-reading Body.
        DeclarationTable.gqmh(Body, out RequestedModules, out importEntries, out Exports, out indirectExports, out starExports);
    }

    internal ArrayObject GetMarker()
    {
        if (marker == null)
        {
            // Built only on the first call; later calls return the same object until SetMarker
            // replaces it.
            marker = owner.GetConfig().glys().bglv(1);
            // Stores the module's name under a decoded key on the new table.
            marker.fknq((ScriptValue2)StringDecoder2.GetString(1580438103), (ScriptValue2)GetName());
        }
        return marker;
    }

    internal void SetMarker(ArrayObject value)
    {
        marker = value;
    }

    /// <summary>
    /// Collects the names exported by this module, following wildcard exports.
    /// </summary>
    public override List<string> __n6f427af0bbcb74babeed1339(List<CyclicModule> exportStarSet = null)
    {
        if (exportStarSet == null)
        {
            // A top-level call starts an empty visited set; recursive calls pass the shared set
            // down so every module in the star graph is visited at most once.
            exportStarSet = new List<CyclicModule>();
        }
        if (exportStarSet.Contains(this))
        {
            // A module reached a second time through a star cycle contributes no names, which ends
            // the recursion.
            return new List<string>();
        }
        exportStarSet.Add(this);

        List<string> names = new List<string>();
        // Local and indirect export names are appended without duplicate checks, in declaration
        // order.
        for (int index = 0; index < Exports.Count; index++)
        {
            LookupKey entry = Exports[index];
            names.Add(entry.GetName());
        }
        for (int index = 0; index < indirectExports.Count; index++)
        {
            LookupKey entry = indirectExports[index];
            names.Add(entry.GetName());
        }
        for (int index = 0; index < starExports.Count; index++)
        {
            LookupKey entry = starExports[index];
            // Each star export's target module is collected recursively with the same visited set.
            List<string> starNames = context.fiti.__n91179e211b35a626bb40ad25(this, entry.GetVersion().Value).__n6f427af0bbcb74babeed1339(exportStarSet);
            for (int nameIndex = 0; nameIndex < starNames.Count; nameIndex++)
            {
                string name = starNames[nameIndex];
                // One decoded name is never re-exported through a star, and names already present
                // are skipped. For example, if two star targets both export y, y is added once.
                if (!StringDecoder2.GetString(1580708682).Equals(name, StringComparison.Ordinal) && !names.Contains(name))
                {
                    names.Add(name);
                }
            }
        }
        return names;
    }

    /// <summary>
    /// Resolves an exported name to its binding; returns null when not found.
    /// </summary>
    internal override CompositeKey2 FindEntry(string exportName, List<NamedReference6> resolveSet = null)
    {
        if (resolveSet == null)
        {
            resolveSet = new List<NamedReference6>();
        }
        // The visited list holds (module, name) pairs. If this exact pair is already present, the
        // lookup is circular and yields null. For example, A re-exports x from B and B re-exports
        // x from A; the second visit to (A, x) stops there.
        for (int index = 0; index < resolveSet.Count; index++)
        {
            NamedReference6 visited = resolveSet[index];
            if (ReferenceEquals(this, visited.GetOwner()) && string.Equals(exportName, visited.GetName(), StringComparison.Ordinal))
            {
                return null;
            }
        }
        resolveSet.Add(new NamedReference6(this, exportName));

        // Local exports win first and bind directly to this module under the entry's tag.
        for (int index = 0; index < Exports.Count; index++)
        {
            LookupKey entry = Exports[index];
            if (string.Equals(exportName, entry.GetName(), StringComparison.Ordinal))
            {
                return new CompositeKey2(this, entry.GetTag());
            }
        }

        for (int index = 0; index < indirectExports.Count; index++)
        {
            LookupKey entry = indirectExports[index];
            if (string.Equals(exportName, entry.GetName(), StringComparison.Ordinal))
            {
                ExpressionBase2 imported = context.fiti.__n91179e211b35a626bb40ad25(this, entry.GetVersion().Value);
                // When the category equals this decoded string, the whole imported module is the
                // binding, under the decoded name that InitializeEnvironment later recognises to
                // build a table.
                if (string.Equals(entry.GetCategory(), StringDecoder2.GetString(1580707054), StringComparison.Ordinal))
                {
                    return new CompositeKey2(imported, StringDecoder2.GetString(1579501730));
                }
                // Otherwise the lookup continues in the imported module under the category name,
                // sharing the visited list.
                return imported.FindEntry(entry.GetCategory(), resolveSet);
            }
        }

        // This decoded name is never resolved through star exports, matching its exclusion in the
        // name collector.
        if (StringDecoder2.GetString(1580708682).Equals(exportName, StringComparison.Ordinal))
        {
            return null;
        }

        CompositeKey2 starResolution = null;
        for (int index = 0; index < starExports.Count; index++)
        {
            LookupKey entry = starExports[index];
            CompositeKey2 resolution = context.fiti.__n91179e211b35a626bb40ad25(this, entry.GetVersion().Value).FindEntry(exportName, resolveSet);
            // A star result that is itself the conflict marker is passed straight up.
            if (resolution != null && resolution.GetName() == StringDecoder2.GetString(1579501659))
            {
                return resolution;
            }
            if (resolution != null)
            {
                if (starResolution == null)
                {
                    // The first non-null star result is kept as the candidate. Later results must
                    // match it in both target and name.
                    starResolution = resolution;
                }
                else if ((ScriptValue2)resolution.GetTarget() != (ScriptValue2)starResolution.GetTarget()
                         || !string.Equals(resolution.GetName(), starResolution.GetName(), StringComparison.Ordinal))
                {
                    // Two star exports reaching different bindings for the same name produce a
                    // result with a null target and the decoded conflict marker. Callers treat
                    // this result as unresolved.
                    return new CompositeKey2(null, StringDecoder2.GetString(1579501659));
                }
            }
        }
        // Null when no star export supplies the name.
        return starResolution;
    }

    /// <summary>
    /// Checks the indirect exports and binds imports, variables and functions into the module environment.
    /// </summary>
    protected override void InitializeEnvironment()
    {
        // Every indirect export must resolve to a real binding before any environment is built. A
        // null or conflict result raises an error naming the export.
        for (int index = 0; index < indirectExports.Count; index++)
        {
            LookupKey entry = indirectExports[index];
            CompositeKey2 resolution = FindEntry(entry.GetName(), null);
            if (resolution == null || resolution.GetName() == StringDecoder2.GetString(1579501659))
            {
                ThrowHelper2.ThrowError(owner, string.Concat(StringDecoder2.GetString(1579502383), entry.GetName()));
            }
        }

        ContextState state = owner;
        BindingRegistry registry = BinderFactory.dpku(context, state.GetSession());
        // Stored in the base field so that ExecuteModule evaluates the body against the same
        // registry.
        summary = registry;

        if (importEntries != null)
        {
            for (int index = 0; index < importEntries.Count; index++)
            {
                ItemIdentity import = importEntries[index];
                ExpressionBase2 imported = context.fiti.__n91179e211b35a626bb40ad25(this, import.GetOwner());
                if (string.Equals(import.GetName(), StringDecoder2.GetString(1580707054), StringComparison.Ordinal))
                {
                    ArrayObject table = ExpressionBase2.GetOrBuildTable(imported);
                    // The flag is set before Bind, as in the other table bindings below.
                    registry.SetFlag((CachedString)import.GetKey(), true);
                    registry.Bind((CachedString)import.GetKey(), table);
                }
                else
                {
                    CompositeKey2 resolution = imported.FindEntry(import.GetName(), null);
                    if (resolution == null || resolution.GetName() == StringDecoder2.GetString(1579501659))
                    {
                        // An import that resolves to nothing, or to the conflict marker from star
                        // exports, stops setup with an error naming the import.
                        ThrowHelper2.ThrowError(owner, string.Concat(StringDecoder2.GetString(1579502553), import.GetName()));
                    }
                    if (string.Equals(resolution.GetName(), StringDecoder2.GetString(1579501730), StringComparison.Ordinal))
                    {
                        ArrayObject table = ExpressionBase2.GetOrBuildTable(resolution.GetTarget());
                        registry.SetFlag((CachedString)import.GetKey(), true);
                        registry.Bind((CachedString)import.GetKey(), table);
                    }
                    else
                    {
                        // Other imports are registered as a link to the target module and its
                        // binding name rather than as a copied value.
                        registry.Register(import.GetKey(), resolution.GetTarget(), resolution.GetName());
                    }
                }
            }
        }

        // The request is passed to fiun before declarations are bound and paired with fiuq at the
        // end of the method.
        moduleRequest = new RenderRequest(this, summary, summary, null, state, null, null);
        context.fiun(moduleRequest);

        DeclarationTable declarations = DeclarationTable.gqmf(Body, false, false);

        List<VariableDeclarationNode> variables = declarations.gqlz;
        // Tracks names across all variable declarations so that a name declared more than once is
        // bound only once, with the initial value ScriptValue2.dpwy.
        HashSet<CachedString> declaredNames = new HashSet<CachedString>();
        if (variables != null)
        {
            List<CachedString> names = new List<CachedString>();
            for (int index = 0; index < variables.Count; index++)
            {
                VariableDeclarationNode variable = variables[index];
                names.Clear();
                ConverterHelper.gmca(variable, names);
                for (int nameIndex = 0; nameIndex < names.Count; nameIndex++)
                {
                    CachedString name = names[nameIndex];
                    if (declaredNames.Add(name))
                    {
                        registry.AssignName(name, false);
                        registry.Bind(name, ScriptValue2.dpwy);
                    }
                }
            }
        }

        List<Declaration> lexicalDeclarations = declarations.gqmb;
        if (lexicalDeclarations != null)
        {
            List<CachedString> names = new List<CachedString>();
            for (int index = 0; index < lexicalDeclarations.Count; index++)
            {
                Declaration declaration = lexicalDeclarations[index];
                names.Clear();
                ConverterHelper.gmca((ElementBase)declaration, names);
                for (int nameIndex = 0; nameIndex < names.Count; nameIndex++)
                {
                    CachedString name = names[nameIndex];
                    // The gmbv result decides how each lexical name is entered: SetFlag for true,
                    // AssignName for false. No value is bound here.
                    if (ConverterHelper.gmbv(declaration))
                    {
                        registry.SetFlag(name, true);
                    }
                    else
                    {
                        registry.AssignName(name, false);
                    }
                }
            }
        }

        List<FunctionDeclarationNode> functions = declarations.gqly;
        if (functions != null)
        {
            for (int index = 0; index < functions.Count; index++)
            {
                FunctionDeclarationNode function = functions[index];
                string functionName;
                // A function without a target, or whose target yields null, falls back to one
                // decoded name.
                if (function.GetTarget() == null)
                {
                    functionName = StringDecoder2.GetString(1579498845);
                }
                else
                {
                    functionName = function.GetTarget().blsm() ?? StringDecoder2.GetString(1579498845);
                }
                AccessorSpec spec = new AccessorSpec(function);
                registry.AssignName((CachedString)functionName, true);
                // The function object is built with the registry as its environment, so it can see
                // the module's bindings.
                BindingResult2 functionObject = state.GetConfig().glyu().havx(spec, registry, null);
                if (string.Equals(functionName, StringDecoder2.GetString(1579498845), StringComparison.Ordinal))
                {
                    // Only functions using the fallback name get esyb called with another decoded
                    // string.
                    functionObject.esyb((ScriptValue2)StringDecoder2.GetString(1580708682), null, false);
                }
                registry.Bind((CachedString)functionName, functionObject);
            }
        }

        context.fiuq();
    }

    /// <summary>
    /// Evaluates the module body within its own execution context.
    /// </summary>
    internal override GraphicsState6 ExecuteModule(LayoutParts parts = null)
    {
        RenderRequest request = new RenderRequest(this, summary, summary, null, owner, null, null);
        // The body is evaluated only while anms is false; otherwise ThrowNotImplemented is
        // reached.
        if (!anms)
        {
            using (ThreadScope scope = new ThreadScope(true, true))
            {
                // fiuq sits in the finally block, so it runs even when evaluation throws.
                context.fiun(request);
                try
                {
                    EvalSequence sequence = new EvalSequence((FillableResource)null, Body.GetItems());
                    EvaluationContext2 evaluationContext = context.fisp;
                    // Reuses the context's current evaluation context when one exists, otherwise
                    // creates a new one over the same context.
                    if (evaluationContext == null)
                    {
                        evaluationContext = new EvaluationContext2(context);
                    }
                    return sequence.EvaluateNext(evaluationContext);
                }
                finally
                {
                    context.fiuq();
                }
            }
        }
        ThrowHelper2.ThrowNotImplemented(StringDecoder2.GetString(1579502472));
        // Required by C# because ThrowHelper2.ThrowNotImplemented is an ordinary call with no
        // return value.
        return null;
    }
}
