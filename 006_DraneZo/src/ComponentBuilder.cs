/// <summary>
/// Represents one parsed source module and links it to other modules. The constructor splits the
/// source into the requested modules, the import entries and three export lists: exports of local
/// names, indirect exports and star exports. CollectNames and LookupMember walk those lists across
/// modules fetched through engine.ModuleLoader.Resolve, and each passes a shared visited or resolve
/// list down so a cycle stops. InitializeEnvironment checks the indirect exports, then builds the
/// module environment with import, var, lexical and function bindings and stores it in environment.
/// ExecuteModule runs the body against that environment, so InitializeEnvironment must come first.
/// </summary>
internal class ComponentBuilder : CyclicModuleRecord
{
    private readonly StyleSheetResult script;
    /// <summary>
    /// Set by InitializeEnvironment to the context it enters while it creates the bindings.
    /// </summary>
    private ModuleExecutionContext executionContext;
    /// <summary>
    /// Built lazily by ResolveStyle; after AssignStyle replaces it, ResolveStyle returns the
    /// assigned value instead of building one.
    /// </summary>
    private ResultValue2 namespaceObject;
    private readonly System.Collections.Generic.List<ImportEntry> importEntries;
    /// <summary>
    /// Exports whose names map directly to a local binding of this module; LookupMember checks them
    /// before any other list.
    /// </summary>
    internal readonly System.Collections.Generic.List<ExportEntry> ExportedMembers;
    /// <summary>
    /// Names re-exported from another module; each must resolve when InitializeEnvironment runs, or
    /// a syntax error is raised.
    /// </summary>
    private readonly System.Collections.Generic.List<ExportEntry> indirectExports;
    /// <summary>
    /// Exports that forward the names of another module; they add names in CollectNames and are
    /// searched last in LookupMember.
    /// </summary>
    private readonly System.Collections.Generic.List<ExportEntry> starExports;

    internal ComponentBuilder(EvaluationContext2 context, CellReference reference, StyleSheetResult source, string name, bool strict)
    : base(context, reference, source, name, strict)
    {
        this.script = source;
        // Fills requestedModules, which is declared outside this class, together with the import
        // list and the three export lists taken from the parsed source.
        HoistingScope.GetModuleEntries(this.script, out this.requestedModules, out this.importEntries, out this.ExportedMembers, out this.indirectExports, out this.starExports);
    }

    internal ResultValue2 ResolveStyle()
    {
        if (this.namespaceObject == null)
        {
            this.namespaceObject = this.realm.GetIntrinsics().GetObjectConstructor().ObjectCreate(1);
            // Only the first call stores GetModuleValue's result, because later calls skip this
            // block and return the cached object.
            this.namespaceObject.Set((ScriptValue)StringTable2.GetString2(2122052141), (ScriptValue) GetModuleValue());
        }
        return this.namespaceObject;
    }

    internal void AssignStyle(ResultValue2 value)
    {
        this.namespaceObject = value;
    }

    /// <summary>
    /// Returns the export names of this module and, through star exports, of the modules they
    /// reach. Local and indirect names are added as they are, with duplicates kept; star names skip
    /// one fixed string-table name and any name already collected.
    /// </summary>
    public override System.Collections.Generic.List<string> CollectNames(System.Collections.Generic.List<CyclicModuleRecord> visited = null)
    {
        visited = visited ??  new System.Collections.Generic.List<CyclicModuleRecord>();
        // A module already visited on this walk contributes nothing, which ends cycles. For
        // example, if A star-exports B and B star-exports A, the call for A made from B returns an
        // empty list.
        if (visited.Contains(this))
        {
          return  new System.Collections.Generic.List<string>();
        }
        visited.Add( this);
        System.Collections.Generic.List<string> names =  new System.Collections.Generic.List<string>();
        for (int j = 0; j < this.ExportedMembers.Count; j++)
        {
            ExportEntry entry =this.ExportedMembers[j];
            names.Add(entry.GetExportName());
        }
        for (int k = 0; k < this.indirectExports.Count; k++)
        {
            ExportEntry entry2 =this.indirectExports[k];
            names.Add(entry2.GetExportName());
        }
        for (int l = 0; l < this.starExports.Count; l++)
        {
            ExportEntry entry3 =this.starExports[l];
            // The same visited list is passed down, so a module reached through two star exports
            // adds its names only once.
            System.Collections.Generic.List<string> starNames = this.engine.ModuleLoader.Resolve(this, entry3.GetModuleRequest()).CollectNames(visited);
            for (int m = 0; m < starNames.Count; m++)
            {
                string item = starNames[m];
                if (!StringTable2.GetString2(2122305335).Equals(item) && !names.Contains(item))
                {
                    names.Add(item);
                }
            }
        }
        return names;
    }

    /// <summary>
    /// Finds which module and binding name provide exportName. Returns null when nothing provides
    /// it or the search loops back, and ResolvedBinding.Ambiguous() when star exports disagree.
    /// </summary>
    internal override ResolvedBinding LookupMember(string exportName, System.Collections.Generic.List<ResolveSetEntry> resolveSet = null)
    {
        resolveSet = resolveSet ?? new System.Collections.Generic.List<ResolveSetEntry>();
        // Only an entry for this same module and the same name means the search has looped back;
        // entries for other modules are skipped.
        for (int n = 0; n < resolveSet.Count; n++)
        {
            ResolveSetEntry setEntry =resolveSet[n];
            if (this != setEntry.GetModule())
            {
            continue;
            }
            if (exportName == setEntry.GetExportName())
            {
                return null;
            }
        }
        // The pair is recorded before any recursion. The list is shared with every nested call and
        // is never trimmed, so a pair that is reached again through a later star branch also
        // yields null.
        resolveSet.Add( new ResolveSetEntry(this, exportName));
        for (int i = 0; i < this.ExportedMembers.Count; i++)
        {
            ExportEntry entry =this.ExportedMembers[i];
            if (exportName == entry.GetExportName())
            {
                return new ResolvedBinding(this, entry.GetLocalName());
            }
        }
        for (int num = 0; num < this.indirectExports.Count; num++)
        {
            ExportEntry entry2 =this.indirectExports[num];
            if (exportName == entry2.GetExportName())
            {
                ModuleRecord module = this.engine.ModuleLoader.Resolve(this, entry2.GetModuleRequest());
                // When the import name equals this string-table entry, no lookup is done in the
                // other module; the returned binding name is the marker that InitializeEnvironment
                // checks in order to bind a namespace object.
                if (entry2.GetImportName() == StringTable2.GetString2(2122305681))
                {
                    return new ResolvedBinding(module, StringTable2.GetString2(2121091095));
                }
               // Otherwise the name is followed into the other module with the same resolveSet, so
               // chains of re-exports are traced to the module that declares the binding.
               return module.LookupMember(entry2.GetImportName(), resolveSet);
            }
        }
        // This one name, which CollectNames also skips, is never taken from star exports.
        if (StringTable2.GetString2(2122305335).Equals(exportName))
        {
           return null;
        }
        // Holds the first binding found through a star export; each later one must match it in
        // both module and binding name.
        ResolvedBinding starResolution = null;
        for (int num2 = 0; num2 < this.starExports.Count; num2++)
        {
            ExportEntry entry3 =this.starExports[num2];
            ResolvedBinding resolution = this.engine.ModuleLoader.Resolve(this, entry3.GetModuleRequest()).LookupMember(exportName, resolveSet);
            // An ambiguous result from a nested module ends the search at once, without being
            // compared.
            if (resolution == ResolvedBinding.Ambiguous())
            {
               return resolution;
            }
            // Example: if stars to B and C both resolve x to (D, x), the result is (D, x); if C
            // gives (C, x) instead, the module differs and Ambiguous is returned.
            if (resolution != null)
            {
                if (starResolution == null)
                {
                    starResolution = resolution;
                }
                else if (resolution.GetModule() != starResolution.GetModule() || resolution.GetBindingName() != starResolution.GetBindingName())
                {
                   return ResolvedBinding.Ambiguous();
                }
            }
        }
       return starResolution;
    }

    /// <summary>
    /// Checks the indirect exports first, so a broken re-export fails before any binding is made,
    /// then builds and stores environment for ExecuteModule.
    /// </summary>
    protected override void InitializeEnvironment()
    {
        for (int i = 0; i < this.indirectExports.Count; i++)
        {
            ExportEntry entry =this.indirectExports[i];
            ResolvedBinding resolution =this.LookupMember(entry.GetExportName(), null);
            // A missing or ambiguous re-export raises a syntax error whose message is a
            // string-table prefix followed by the export name.
            if (resolution == null || resolution == ResolvedBinding.Ambiguous())
            {
                ErrorReporter.ThrowSyntaxError(this.realm, StringTable2.GetString2(2121091223) + entry.GetExportName());
            }
        }
        CellReference currentRealm =this.realm;
        // The new environment is created from the realm's global environment.
        ModuleEnvironmentRecord env =ScopeHelper.NewModuleEnvironment(this.engine, currentRealm.GetGlobalEnvironment());
        this.environment =env;
        if (this.importEntries != null)
        {
            for (int j = 0; j < this.importEntries.Count; j++)
            {
                ImportEntry importEntry =this.importEntries[j];
                ModuleRecord importedModule =this.engine.ModuleLoader.Resolve(this, importEntry.GetModuleRequest());
                // An import whose name equals this string-table entry binds the local name
                // immutably to the imported module's namespace object instead of to a single
                // export.
                if (importEntry.GetImportName() == StringTable2.GetString2(2122305681))
                {
                    ResultValue2 moduleNamespace =ModuleRecord.GetModuleNamespace(importedModule);
                    env.CreateImmutableBinding(importEntry.GetLocalName(), true);
                    env.InitializeBinding(importEntry.GetLocalName(), moduleNamespace);
                }
                else
                {
                    // Any other import is resolved to its source binding, and a null or ambiguous
                    // result raises a syntax error that names the import.
                    ResolvedBinding resolution2 =importedModule.LookupMember(importEntry.GetImportName(), null);
                    if (resolution2 == null || resolution2 == ResolvedBinding.Ambiguous())
                    {
                        ErrorReporter.ThrowSyntaxError(this.realm, StringTable2.GetString2(2121091305) + importEntry.GetImportName());
                    }
                    // A binding that carries the marker name from LookupMember becomes a namespace
                    // binding of the module that LookupMember returned.
                    if (resolution2.GetBindingName() == StringTable2.GetString2(2121091095))
                    {
                        ResultValue2 resolvedNamespace =ModuleRecord.GetModuleNamespace(resolution2.GetModule());
                        env.CreateImmutableBinding(importEntry.GetLocalName(), true);
                        env.InitializeBinding(importEntry.GetLocalName(), resolvedNamespace);
                    }
                    else
                    {
                        // The binding points at the module and name that LookupMember found, which
                        // may lie further down a re-export chain than importedModule.
                        env.CreateImportBinding(importEntry.GetLocalName(), resolution2.GetModule(), resolution2.GetBindingName());
                    }
                }
            }
        }
        ModuleExecutionContext context =new ModuleExecutionContext(this, env, env, null, currentRealm, null);
        this.executionContext = context;
        // This context stays entered while the declarations are bound and is left at the end of
        // the method.
        this.engine.EnterExecutionContext(context);
        HoistingScope scope =HoistingScope.GetProgramLevelDeclarations(this.script, false, false);
        System.Collections.Generic.List<ArrayNode> varDeclarations =scope.VariableDeclarations;
        // Tracks the var names already bound, so repeated declarations make one binding: for var
        // x; var x; the second x is skipped.
        System.Collections.Generic.HashSet<string> declaredNames =new System.Collections.Generic.HashSet<string>();
        if (varDeclarations != null)
        {
            System.Collections.Generic.List<string> boundNames =new System.Collections.Generic.List<string>();
            for (int k = 0; k < varDeclarations.Count; k++)
            {
                ArrayNode declaration =varDeclarations[k];
                // boundNames is reused for each declaration, so it is cleared before that
                // declaration's identifiers are collected.
                boundNames.Clear();
                SyntaxHelpers.CollectIdentifiers(declaration, boundNames);
                for (int l = 0; l < boundNames.Count; l++)
                {
                    string text =boundNames[l];
                    if (declaredNames.Add(text))
                    {
                        env.CreateMutableBinding(text, false);
                        env.InitializeBinding(text, ScriptValue.Undefined);
                    }
                }
            }
        }
        // Lexical names get bindings here but, unlike var names, no InitializeBinding call. Const
        // declarations get immutable bindings with the flag set to true; all other lexical
        // declarations get mutable ones.
        System.Collections.Generic.List<VariableDeclaration> lexicalDeclarations =scope.LexicalDeclarations;
        if (lexicalDeclarations != null)
        {
            System.Collections.Generic.List<string> lexicalNames =new System.Collections.Generic.List<string>();
            for (int m = 0; m < lexicalDeclarations.Count; m++)
            {
                VariableDeclaration lexicalDeclaration =lexicalDeclarations[m];
                lexicalNames.Clear();
                SyntaxHelpers.CollectIdentifiers(lexicalDeclaration, lexicalNames);
                for (int n = 0; n < lexicalNames.Count; n++)
                {
                    string text2 =lexicalNames[n];
                    if (SyntaxHelpers.IsConstVariable(lexicalDeclaration))
                    {
                        env.CreateImmutableBinding(text2, true);
                    }
                    else
                    {
                        env.CreateMutableBinding(text2, false);
                    }
                }
            }
        }
        System.Collections.Generic.List<FunctionDeclaration> functionDeclarations =scope.FunctionDeclarations;
        if (functionDeclarations != null)
        {
            for (int num = 0; num < functionDeclarations.Count; num++)
            {
                FunctionDeclaration functionDeclaration =functionDeclarations[num];
                // A function declaration without an id is bound under a fixed string-table name,
                // and its function is also named with the same entry that star exports skip.
                string prefix =functionDeclaration.GetId()?.GetName() ?? StringTable2.GetString2(2121111147);
                StructureNode node =new StructureNode(functionDeclaration);
                env.CreateMutableBinding(prefix, true);
                FunctionBase function =currentRealm.GetIntrinsics().GetFunctionConstructor().InstantiateFunctionObject(node, env, null);
                if (prefix == StringTable2.GetString2(2121111147))
                {
                    function.SetFunctionName((ScriptValue)StringTable2.GetString2(2122305335), null, false);
                }
                env.InitializeBinding(prefix, function);
            }
        }
        this.engine.LeaveExecutionContext();
    }

    /// <summary>
    /// Runs the module body in a new context over the environment built by InitializeEnvironment
    /// and returns the evaluation result. A module marked with top-level await is not run here; an
    /// error is raised instead.
    /// </summary>
    internal override EncodedResult ExecuteModule(System.Nullable<ResolvedReference> capability = default(System.Nullable<ResolvedReference>))
    {
        ModuleExecutionContext context = new ModuleExecutionContext(this, this.environment, this.environment, null, this.realm, null);
        if (!this.hasTopLevelAwait)
        {
            using (ExecutionScope scope = new ExecutionScope(true, true))
            {
                this.engine.EnterExecutionContext(context);
                ResultEvaluator evaluator = new ResultEvaluator(null, this.script.GetBody());
                // Reuses the engine's current evaluation context when there is one, or else
                // creates a new one for this run.
                EvalContext2 evalContext = this.engine.CurrentEvalContext ?? new EvalContext2(this.engine, null);
                EncodedResult result = evaluator.Evaluate(evalContext);
                this.engine.LeaveExecutionContext();
                return result;
            }
        }
        ErrorReporter.ThrowError(StringTable2.GetString2(2121091898));
        return null;
    }
}
