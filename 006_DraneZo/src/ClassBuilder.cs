/*
 * Builds a runtime class value from a parsed class declaration. EmitMethod evaluates the heritage
 * clause to pick the prototype parent and the constructor parent, and registers every private name
 * in a new private environment. It then creates the constructor closure and evaluates each other
 * member onto either the prototype or the constructor. Public members are defined as properties as
 * they are met. Private methods and accessors, fields and static blocks come back as records that
 * EmitMethod sorts into lists and applies afterwards. The static constructor parses two fallback
 * constructors, used when the class body declares none.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ClassBuilder
{
    /// <summary>
    /// Parsed constructor used as the default for classes that have a heritage clause; the first
    /// statement of its body supplies SuperCallExpression.
    /// </summary>
    private static readonly MethodSymbol derivedCtorRef;
    /// <summary>
    /// Expression of the first statement in derivedCtorRef's body, extracted once in the static
    /// constructor; unlike its neighbours this field is not readonly.
    /// </summary>
    internal static Switch SuperCallExpression;
    /// <summary>
    /// Parsed constructor used as the default when the class has no heritage clause.
    /// </summary>
    internal static readonly MethodSymbol staticCtorRef;
    /// <summary>
    /// Class binding name; when null, no name is registered or bound in the class scope and the
    /// constructor gets an empty function name.
    /// </summary>
    internal readonly string TargetName;
    /// <summary>
    /// Heritage expression; null marks a base class, and non-null a derived one, which also selects
    /// the default constructor and the ConstructorKind.
    /// </summary>
    private readonly ListBackedPropertyHost heritage;
    private readonly EntryList4 members;

    static ClassBuilder()
    {
        // Each decoded source must parse to a class whose first body entry is a constructor;
        // otherwise the casts in ParseConstructor throw.
        derivedCtorRef = ParseConstructor(StringDecoder2.GetString(1579486689));
        // The cast chain requires that constructor's first statement to be an expression statement
        // whose expression is a Switch node.
        SuperCallExpression = (Switch)(object)((ExpressionStatementNode)(object)derivedCtorRef.GetFunction().GetBody().GetStatements()[0]).GetExpression();
        staticCtorRef = ParseConstructor(StringDecoder2.GetString(1579486631));
    }

    public ClassBuilder(string name, ListBackedPropertyHost heritage, EntryList4 members)
    {
        this.TargetName = name;
        this.heritage = heritage;
        this.members = members;
    }

    /// <summary>
    /// Parses source as a script with a fresh Compiler2 and returns the first body entry of the
    /// first statement, which must be a class declaration.
    /// </summary>
    private static MethodSymbol ParseConstructor(string source)
    {
        Compiler2 parser = new Compiler2();
        return (MethodSymbol)(object)((ClassDeclarationNode)(object)parser.ParseScript(source, null, false).GetStatements()[0]).GetBody().GetEntries()[0];
    }

    public ScriptValue2 EmitMethod(EvaluationContext2 context, DataValueBase environment)
    {
        // Everything below runs inside a ThreadScope created with two true flags, and it is
        // disposed on every exit path, including throws.
        using (new ThreadScope(true, true))
        {
            Context6 engine = context.Engine;
            // The class scope nests inside the caller's environment; the heritage expression, the
            // constructor and all members are evaluated with it as the lexical environment.
            KeyedRegistry2 classScope = BinderFactory.NewDeclarativeEnvironment(engine, environment, false);
            if (TargetName != null)
            {
                // The name is only registered here; it is bound to the constructor after all
                // members have been evaluated.
                classScope.SetFlag((CachedString)TargetName, true);
            }
            Scope3 outerPrivateEnvironment = engine.GetExecutionContext().PrivateEnvironment;
            // The new private environment's parent is the caller's, so private names of enclosing
            // classes stay reachable.
            Scope3 classPrivateEnvironment = BinderFactory.NewPrivateEnvironment(engine, outerPrivateEnvironment);
            ArrayObject protoParent = null;
            ArrayObject constructorParent = null;
            // Without heritage, both parents come from realm intrinsics.
            if (heritage == null)
            {
                protoParent = engine.GetRealm().GetIntrinsics().CoreContextGetter().GetPrototype();
                constructorParent = engine.GetRealm().GetIntrinsics().DataContextGetter().GetPrototype();
            }
            else
            {
                // Heritage is evaluated with the class scope as the lexical environment, and the
                // caller's environment is restored before any checks run.
                engine.SetLexicalEnvironment(classScope);
                ScriptValue2 superclass = ExpressionBase.Build(heritage).CreateHandler(context);
                engine.SetLexicalEnvironment(environment);
                // A null superclass gives a prototype with no parent, while the constructor still
                // inherits from the intrinsic prototype.
                if (BigNumberHelper.IsNull(superclass))
                {
                    protoParent = null;
                    constructorParent = engine.GetRealm().GetIntrinsics().DataContextGetter().GetPrototype();
                }
                else if (!superclass.IsEnabled())
                {
                    // A superclass for which IsEnabled returns false is rejected with a decoded
                    // message.
                    ThrowHelper2.ThrowNotAllowed(engine.GetRealm(), StringDecoder2.GetString(1579486301));
                }
                else
                {
                    // Otherwise the superclass's prototype property decides protoParent: an
                    // ArrayObject is used as is, null leaves protoParent null, and anything else
                    // is rejected.
                    ScriptValue2 protoValue = superclass.Get((ScriptValue2)BindFlags.Prototype);
                    ArrayObject protoObject = (object)protoValue as ArrayObject;
                    if ((ScriptValue2)protoObject != (ScriptValue2)null)
                    {
                        protoParent = protoObject;
                    }
                    else if (!BigNumberHelper.IsNull(protoValue))
                    {
                        ThrowHelper2.ThrowNotAllowed(engine.GetRealm(), StringDecoder2.GetString(1579486330));
                        return null;
                    }
                    // This cast requires the superclass value to be an ArrayObject once IsEnabled
                    // has passed.
                    constructorParent = (ArrayObject)(object)superclass;
                }
            }
            // Prototype object for instances; it receives the constructor property and the public
            // instance methods and accessors.
            ArrayObject proto = new ScriptObjectMap(engine)
            {
                Prototype = protoParent
            };
            // The set is cleared for each element and uses an ordinal name comparer, so duplicates
            // are removed only within a single element.
            HashSet<PrivateIdentifierNode> privateNames = new HashSet<PrivateIdentifierNode>((IEqualityComparer<PrivateIdentifierNode>)OrdinalNameComparer.Instance);
            MethodSymbol constructor = null;
            ReadOnlyArray<MemberInfo2> elements = members.GetEntries();
            for (int i = 0; i < elements.Count; i++)
            {
                MemberInfo2 element = elements[i];
                MethodSymbol method = (object)element as MethodSymbol;
                // If several members are constructors, the last one in source order wins.
                if (method != null && method.GetDictionary() == MemberKind.Constructor)
                {
                    constructor = method;
                }
                privateNames.Clear();
                ConverterHelper.CollectPrivateNames(element, privateNames);
                foreach (PrivateIdentifierNode item in privateNames)
                {
                    // Every private name must be in the class private environment before any
                    // member is evaluated, because EmitAccessor looks entries up there by name.
                    classPrivateEnvironment.GetEntries().Add(item, new PartKey(item));
                }
            }
            if (constructor == null)
            {
                // When no constructor is declared, the parsed default that matches the class kind
                // is used.
                constructor = ((heritage != null) ? derivedCtorRef : staticCtorRef);
            }
            // Environments are switched before any closure is created so that closures capture the
            // class scope and private environment; the finally block restores the caller's.
            engine.SetLexicalEnvironment(classScope);
            engine.SetPrivateEnvironment(classPrivateEnvironment);
            ScriptEvaluator constructorFunction;
            try
            {
                // proto and constructorParent are both passed to CreateMethod, which yields the
                // constructor closure.
                ConverterHelper.MethodRecord definition = ConverterHelper.CreateMethod<MethodSymbol>(constructor, proto, constructorParent);
                constructorFunction = definition.GetClosure();
                constructorFunction.SetFunctionName((ScriptValue2)(TargetName ?? string.Empty), null, false);
                constructorFunction.MakeConstructor(false, proto);
                // Kind is Derived when heritage was given and Base otherwise.
                constructorFunction.Kind = (heritage == null) ? ConstructorKind.Base : ConstructorKind.Derived;
                constructorFunction.MarkPrepared();
                // proto gets a constructor method property that points back at the closure.
                proto.CreateMethodProperty(BindFlags.Constructor, constructorFunction);
                List<FontResources> instancePrivateMethods = new List<FontResources>();
                List<FontResources> staticPrivateMethods = new List<FontResources>();
                List<SessionState3> instanceFields = new List<SessionState3>();
                // Private methods and fields are gathered separately for instances and statics;
                // static fields and static blocks share one list so they later run in source
                // order.
                List<object> staticElements = new List<object>();
                ReadOnlyArray<MemberInfo2>.Enumerator2 enumerator = elements.GetStructEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        MemberInfo2 element = enumerator.Current;
                        EntryMatcher matcher = new EntryMatcher();
                        MethodSymbol method = (object)element as MethodSymbol;
                        if (method != null && method.GetDictionary() == MemberKind.Constructor)
                        {
                            // The constructor was handled above, so it is skipped here.
                            continue;
                        }
                        PropertyAccessor accessor = (object)element as PropertyAccessor;
                        PropertyEntry property = (object)element as PropertyEntry;
                        // An element targets the constructor when its method is static, its
                        // accessor reports GetIsAbstract, its property reports GetIsReadOnly, or
                        // it is an ElementBinding2; otherwise it targets proto.
                        bool isStatic = (method != null && method.GetIsStatic()) || (accessor != null && accessor.GetIsAbstract()) || (property != null && property.GetIsReadOnly()) || (object)element is ElementBinding2;
                        ArrayObject target = !isStatic ? proto : constructorFunction;
                        // Public methods and accessors are defined on target inside
                        // EvaluateElement and yield null, which no branch below matches; private
                        // ones, fields and blocks come back as records.
                        object evaluated = EvaluateElement(engine, target, element);
                        matcher.candidate = evaluated as FontResources;
                        if (matcher.candidate != null)
                        {
                            List<FontResources> container = (!isStatic ? instancePrivateMethods : staticPrivateMethods);
                            // Private records that share a cached name are merged into one
                            // accessor record, for example a getter #x met first and a setter #x
                            // met later.
                            int index = container.FindIndex(new Predicate<FontResources>(matcher.HasSameName));
                            if (index != -1)
                            {
                                FontResources existing = container[index];
                                FontResources combined = new FontResources();
                                // The key comes from the existing record. The getter slot (Second)
                                // comes from the newcomer if it has one, with the setter slot kept
                                // from the existing record; otherwise the existing getter is kept
                                // and the newcomer's setter slot (Third) is taken.
                                if (!(matcher.candidate.GetSecond() == (ScriptValue2)null))
                                {
                                    combined.SetPrimary(existing.GetPrimary());
                                    combined.SetSecondary(PrivateElementKind.Accessor);
                                    combined.SetSecond(matcher.candidate.GetSecond());
                                    combined.SetThird(existing.GetThird());
                                }
                                else
                                {
                                    combined.SetPrimary(existing.GetPrimary());
                                    combined.SetSecondary(PrivateElementKind.Accessor);
                                    combined.SetSecond(existing.GetSecond());
                                    combined.SetThird(matcher.candidate.GetThird());
                                }
                                container[index] = combined;
                            }
                            else
                            {
                                container.Add(matcher.candidate);
                            }
                        }
                        else if (evaluated is SessionState3)
                        {
                            SessionState3 field = (SessionState3)evaluated;
                            if (!isStatic)
                            {
                                instanceFields.Add(field);
                            }
                            else
                            {
                                staticElements.Add(evaluated);
                            }
                        }
                        else if (evaluated is NodeHolder)
                        {
                            staticElements.Add(evaluated);
                        }
                    }
                }
                finally
                {
                    enumerator.Dispose();
                }
                if (TargetName != null)
                {
                    // Binding happens only after all members are evaluated, so the class name then
                    // holds the finished constructor.
                    classScope.Bind((CachedString)TargetName, constructorFunction);
                }
                // Instance private methods and fields are stored on the constructor rather than
                // applied to any object here.
                constructorFunction.PrivateMethods = instancePrivateMethods;
                constructorFunction.Fields = instanceFields;
                // Static private methods are added to the constructor before any static field or
                // block runs.
                for (int j = 0; j < staticPrivateMethods.Count; j++)
                {
                    constructorFunction.AddPrivateMethod(staticPrivateMethods[j]);
                }
                // Static fields and blocks run in source order: fields are defined on the
                // constructor, and blocks are called through engine.Call with the constructor
                // passed as the second argument.
                for (int l = 0; l < staticElements.Count; l++)
                {
                    object item = staticElements[l];
                    if (item is SessionState3)
                    {
                        SessionState3 field = (SessionState3)item;
                        ArrayObject.DefineField(constructorFunction, field);
                    }
                    else
                    {
                        engine.Call(((NodeHolder)item).GetParent(), (ScriptValue2)constructorFunction);
                    }
                }
            }
            finally
            {
                // Restores the caller's environments even when member evaluation throws.
                engine.SetLexicalEnvironment(environment);
                engine.SetPrivateEnvironment(outerPrivateEnvironment);
            }
            return constructorFunction;
        }
    }

    /// <summary>
    /// Dispatches by element kind; any other kind yields null, which EmitMethod ignores.
    /// </summary>
    private static object EvaluateElement(Context6 engine, ArrayObject target, MemberInfo2 element)
    {
        if ((object)element is PropertyEntry)
        {
            PropertyEntry property = (PropertyEntry)(object)element;
            return EvaluateField(engine, target, property);
        }
        if ((object)element is MethodSymbol)
        {
            MethodSymbol method = (MethodSymbol)(object)element;
            // Class methods are passed enumerable false, so DefineMethod uses EnumerableSet in
            // place of Enumerable.
            return EmitAccessor<MethodSymbol>(engine, target, method, false);
        }
        if ((object)element is ElementBinding2)
        {
            ElementBinding2 block = (ElementBinding2)(object)element;
            return EvaluateStaticBlock(engine, target, block);
        }
        return null;
    }

    /// <summary>
    /// Evaluates the field key now, in the current environment. Any initializer is wrapped into a
    /// strict function with homeObject as its home object, and the initializer stays null when the
    /// field has none.
    /// </summary>
    private static SessionState3 EvaluateField(Context6 engine, ArrayObject homeObject, PropertyEntry field)
    {
        ScriptValue2 name = ConverterHelper.EvaluateFieldName<PropertyEntry>(field, engine);
        ScriptEvaluator initializer = null;
        if (field.GetPropertyType() != null)
        {
            ServiceFactory4 intrinsics = engine.GetRealm().GetIntrinsics();
            DataValueBase environment = engine.GetExecutionContext().LexicalEnvironment;
            Scope3 privateEnvironment = engine.GetExecutionContext().PrivateEnvironment;
            AccessorSpec definition = new AccessorSpec(new SourceMemberStub(field.GetPropertyType()));
            initializer = intrinsics.DataContextGetter().CreateFunction(intrinsics.DataContextGetter().GetPrototype(), definition, Priority2.Strict, environment, privateEnvironment);
            initializer.SetHomeObject(homeObject);
            // The evaluated key is cached on the initializer function.
            initializer.cachedResult = name;
        }
        SessionState3 result = new SessionState3();
        result.SetPrimary(name);
        result.SetSecondary(initializer);
        return result;
    }

    /// <summary>
    /// Wraps the block's source into a strict function created in the current environments, with
    /// homeObject as home object. The function is returned in a NodeHolder for EmitMethod to call
    /// later.
    /// </summary>
    private static NodeHolder EvaluateStaticBlock(Context6 engine, ArrayObject homeObject, ElementBinding2 block)
    {
        ServiceFactory4 intrinsics = engine.GetRealm().GetIntrinsics();
        AccessorSpec definition = new AccessorSpec(new StaticBlockStub(block));
        DataValueBase environment = engine.GetExecutionContext().LexicalEnvironment;
        Scope3 privateEnvironment = engine.GetExecutionContext().PrivateEnvironment;
        ScriptEvaluator body = intrinsics.DataContextGetter().CreateFunction(intrinsics.DataContextGetter().GetPrototype(), definition, Priority2.Strict, environment, privateEnvironment);
        body.SetHomeObject(homeObject);
        NodeHolder result = new NodeHolder();
        result.SetParent(body);
        return result;
    }

    /// <summary>
    /// Creates the closure for a method node. Plain methods go through CreateMethod, functions that
    /// report IsReady get an extra prototype object, and getters and setters become accessor
    /// closures. Public results are defined on homeObject and null is returned; a private key
    /// yields a FontResources record.
    /// </summary>
    internal static FontResources EmitAccessor<T>(Context6 engine, ArrayObject homeObject, T method, bool enumerable) where T : IResourceProvider3
    {
        IStateHost function = (object)method.GetElement() as IStateHost;
        if (function == null)
        {
            // A method whose element is not an IStateHost is rejected.
            ThrowHelper2.ThrowError(homeObject.GetEngine().GetRealm(), (string)null);
        }
        // A member that is neither a getter nor a setter and not IsReady is handled as an ordinary
        // method.
        if (method.GetDictionary() != MemberKind.Get && method.GetDictionary() != MemberKind.Set && !function.IsReady())
        {
            ConverterHelper.MethodRecord record = ConverterHelper.CreateMethod<T>(method, homeObject, null);
            record.GetClosure().SetFunctionName(record.GetKey(), null, false);
            return DefineMethod(homeObject, record.GetKey(), record.GetClosure(), enumerable);
        }
        bool isGetter = method.GetDictionary() == MemberKind.Get;
        AccessorSpec definition = new AccessorSpec(function);
        ServiceFactory4 intrinsics = engine.GetRealm().GetIntrinsics();
        ScriptValue2 propertyKey = Checks.ToPropertyKey(ConverterHelper.EvaluateMethodName<T>(method, engine));
        DataValueBase environment = engine.GetExecutionContext().LexicalEnvironment;
        Scope3 privateEnvironment = engine.GetExecutionContext().PrivateEnvironment;
        // This branch also catches getters and setters that report IsReady. Their function is
        // created from a prototype taken from GetRecommendationService and receives its own
        // prototype property, flagged Writable, holding a fresh object.
        if (function.IsReady())
        {
            ScriptEvaluator generator = intrinsics.DataContextGetter().CreateFunction(intrinsics.GetRecommendationService().GetPrototype(), definition, definition.GetThisMode(), environment, privateEnvironment);
            generator.SetHomeObject(homeObject);
            generator.SetFunctionName(propertyKey, null, false);
            ScriptObjectMap prototype = ArrayObject.CreateObject(engine, intrinsics.GetRecommendationService().GetPrototype().GetInstancePrototype());
            generator.DefineOwnProperty(BindFlags.Prototype, new ValueDescriptor((ScriptValue2)prototype, BindingFlags2.Writable));
            return DefineMethod(homeObject, propertyKey, generator, enumerable);
        }
        ScriptEvaluator closure = intrinsics.DataContextGetter().CreateFunction(intrinsics.DataContextGetter().GetPrototype(), definition, definition.GetThisMode(), environment, privateEnvironment);
        closure.SetHomeObject(homeObject);
        // The function name gets a decoded prefix, chosen by whether this is a getter.
        closure.SetFunctionName(propertyKey, isGetter ? StringDecoder2.GetString(1580572031) : StringDecoder2.GetString(1580438273), false);
        if ((object)method.GetStream() is PrivateIdentifierNode)
        {
            PrivateIdentifierNode privateName = (PrivateIdentifierNode)(object)method.GetStream();
            // A private accessor returns a record with the getter in Second and the setter in
            // Third, the other slot left null, so EmitMethod can merge the pair; with no private
            // environment it falls through to a public definition.
            if (privateEnvironment != null)
            {
                FontResources element = new FontResources();
                element.SetPrimary(privateEnvironment.GetEntries()[privateName]);
                element.SetSecondary(PrivateElementKind.Accessor);
                element.SetSecond(isGetter ? closure : null);
                element.SetThird((!isGetter) ? closure : null);
                return element;
            }
        }
        // A public accessor is defined with only the Configurable flag; the enumerable argument is
        // not consulted on this path.
        LinkedShape descriptor = new LinkedShape((ScriptValue2)(isGetter ? closure : null), (ScriptValue2)((!isGetter) ? closure : null), BindingFlags2.Configurable);
        homeObject.DefineOwnProperty(propertyKey, descriptor);
        return null;
    }

    /// <summary>
    /// A private key produces a Method record holding the closure in First. Any other key becomes a
    /// writable, configurable data property whose remaining flag depends on enumerable.
    /// </summary>
    private static FontResources DefineMethod(ArrayObject homeObject, ScriptValue2 key, ScriptEvaluator closure, bool enumerable)
    {
        if (BigNumberHelper.IsPrivateKey(key))
        {
            FontResources element = new FontResources();
            element.SetPrimary((PartKey)(object)key);
            element.SetSecondary(PrivateElementKind.Method);
            element.SetFirst(closure);
            return element;
        }
        ValueDescriptor descriptor = new ValueDescriptor((ScriptValue2)closure, enumerable
            ? (BindingFlags2.Configurable | BindingFlags2.Writable | BindingFlags2.Enumerable)
            : (BindingFlags2.Configurable | BindingFlags2.Writable | BindingFlags2.EnumerableSet));
        homeObject.DefineOwnProperty(key, descriptor);
        return null;
    }

    private sealed partial class SourceMemberStub : ElementBase, IStateHost
    {
        /// <summary>
        /// Parameter list and body returned by GetItems and GetBody.
        /// </summary>
        private readonly ReadOnlyArray<ElementBase> items;
        private readonly BlockNode2 body;

        /// <summary>
        /// These fixed answers hold for every wrapped initializer: no target name, not ready, not
        /// enabled, visible and not locked.
        /// </summary>
        public IdentifierExpression2 GetTarget()
        {
            return null;
        }

        public ReadOnlyArray<ElementBase> GetItems()
        {
            return items;
        }

        public ExpressionNode2 GetBody()
        {
            return body;
        }

        public bool IsReady()
        {
            return false;
        }

        public bool IsEnabled()
        {
            return false;
        }

        public bool IsVisible()
        {
            return true;
        }

        public bool IsLocked()
        {
            return false;
        }
    }

    private sealed class StaticBlockStub : ElementBase, IStateHost
    {
        private readonly BlockNode2 body;
        private readonly ReadOnlyArray<ElementBase> items;

        /// <summary>
        /// Copies the block's source into a BlockNode2 and uses an empty parameter list, so the
        /// block becomes a parameterless function body.
        /// </summary>
        public StaticBlockStub(ElementBinding2 a)
            : base(NodeKind5.StaticBlock)
        {
            body = new BlockNode2(a.GetSource());
            items = new ReadOnlyArray<ElementBase>();
        }

        public IdentifierExpression2 GetTarget()
        {
            return null;
        }

        public ReadOnlyArray<ElementBase> GetItems()
        {
            return items;
        }

        public ExpressionNode2 GetBody()
        {
            return body;
        }

        public bool IsReady()
        {
            return false;
        }

        public bool IsEnabled()
        {
            return false;
        }

        public bool IsVisible()
        {
            return true;
        }

        public bool IsLocked()
        {
            return false;
        }
    }

    /// <summary>
    /// Holds the candidate so that FindIndex can compare list entries against it through a
    /// method-group predicate.
    /// </summary>
    private sealed class EntryMatcher
    {
        public FontResources candidate;

        /// <summary>
        /// Matches by ordinal comparison of the cached names of the primary keys.
        /// </summary>
        internal bool HasSameName(FontResources a)
        {
            string name = a.GetPrimary().GetCachedName();
            return string.Equals(name, candidate.GetPrimary().GetCachedName(), StringComparison.Ordinal);
        }
    }
}
