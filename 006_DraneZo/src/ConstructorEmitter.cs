/// <summary>
/// Builds the constructor function for a class definition at run time and installs the class's
/// methods and accessors on it. The static constructor parses two default constructor members once,
/// one for derived classes and one for base classes. EmitConstructor uses the class's own
/// constructor member, or one of these defaults, and resolves it against a fresh prototype object.
/// It then passes each remaining member to DefineMember, placing static members on the constructor
/// and all others on the prototype. The evaluation's scope and marker are swapped in around this
/// work and restored afterwards; the class name binding is declared first and gets its value only
/// once the constructor exists.
/// </summary>
internal sealed class ConstructorEmitter
{
    /// <summary>
    /// Shared templates used when the class body declares no constructor; which one is used depends
    /// only on whether a heritage expression is present.
    /// </summary>
    private static readonly MemberHandle derivedDefaultConstructor;
    private static readonly MemberHandle baseDefaultConstructor;
    internal readonly string Name;
    /// <summary>
    /// The superclass expression, or null when there is none; its presence alone decides the Base
    /// or Derived constructor kind.
    /// </summary>
    private readonly Node2 heritage;
    private readonly TypeDefinition body;

    static ConstructorEmitter()
    {
        derivedDefaultConstructor = ParseMember(StringTable2.GetString2(2121106540));
        baseDefaultConstructor = ParseMember(StringTable2.GetString2(2121106602));
    }

    public ConstructorEmitter(string name, Node2 heritage, TypeDefinition body)
    {
        Name = name; this.heritage = heritage; this.body = body;
    }

    /// <summary>
    /// Parses the source text and takes the first member of the first statement's class body. The
    /// casts throw InvalidCastException if the parsed result has a different shape.
    /// </summary>
    private static MemberHandle ParseMember(string source)
    {
        ResourceLoader loader = new ResourceLoader();
        MemberHandle member = (MemberHandle)((ElementWrapper)loader.Parse(source, null, false).GetStatements()[0]).GetResources().GetMembers()[0];
        return member;
    }

    public void Placeholder()
    {
    }

    public ScriptValue EmitConstructor(EvalContext2 context, Binding3 outerScope)
    {
        ResultValue2 prototypeParent = null;
        ResultValue2 constructorParent = null;
        ScriptValue result;
        // The scope is disposed on every exit, including the early returns below.
        using (ExecutionScope scope = new ExecutionScope(true, true))
        {
            EvaluationContext2 evaluation = context.Evaluation;
            SettingsStore classScope = ScopeHelper.CreateClassScope(evaluation, outerScope, false);
            if (Name != null)
            {
                // The name is declared in the class scope before the heritage expression runs, but
                // it is given its value only at the end, once the constructor has been built.
                classScope.DeclareOptional(Name, true);
            }
            Marker savedMarker = evaluation.GetState().CurrentMarker;
            ScopeHelper.EnterMarker(evaluation, savedMarker);
            // Without a superclass, the prototype inherits from the realm's Object prototype and
            // the constructor inherits from the Function prototype.
            if (heritage == null)
            {
                prototypeParent = evaluation.GetRealm().GetIntrinsics().GetObjectConstructor().GetPrototype();
                constructorParent = evaluation.GetRealm().GetIntrinsics().GetFunctionConstructor().GetFunctionPrototype();
            }
            else
            {
                // The heritage expression runs with the class scope current, and the outer scope
                // is put back right after.
                evaluation.SetScope(classScope);
                ScriptValue superClass = NodeEvaluator.Create(heritage).Evaluate(context);
                evaluation.SetScope(outerScope);
                // A null superclass gives a prototype with no parent, while the constructor still
                // inherits from the Function prototype; the constructor kind below remains
                // Derived.
                if (ValueChecks.IsNull(superClass))
                {
                    prototypeParent = null;
                    constructorParent = evaluation.GetRealm().GetIntrinsics().GetFunctionConstructor().GetFunctionPrototype();
                }
                else if (!superClass.IsConstructor())
                {
                    ErrorReporter.ThrowTypeError(evaluation.GetRealm(), StringTable2.GetString2(2121106672));
                }
                else
                {
                    // Reads a property of the superclass keyed by a string-table entry. An object
                    // value becomes the prototype parent, null leaves the parent null, and any
                    // other value reports a type error.
                    ScriptValue superPrototype = superClass.GetProperty((ScriptValue)StringTable2.GetString2(2122048782));
                    ResultValue2 prototypeObject = superPrototype as ResultValue2;
                    if ((object)prototypeObject != null)
                    {
                        prototypeParent = prototypeObject;
                    }
                    else if (!ValueChecks.IsNull(superPrototype))
                    {
                        ErrorReporter.ThrowTypeError(evaluation.GetRealm(), StringTable2.GetString2(2121106647));
                        return null;
                    }
                    constructorParent = (ResultValue2)superClass;
                }
            }
            ResultValue2 prototype = new ResultValue2(evaluation);
            prototype.Prototype = prototypeParent;
            MemberHandle constructorMember = null;
            Handle<SymbolItem> members = body.GetMembers();
            // Only the first constructor member is used; any later one is also skipped by the
            // member loop below, so it is never defined.
            for (int index = 0; index < members.Count(); index++)
            {
                MemberHandle member = members[index] as MemberHandle;
                if (member != null && member.GetKind() == MemberKinds.Constructor)
                {
                    constructorMember = member;
                    break;
                }
            }
            constructorMember = constructorMember ?? (heritage != null ? derivedDefaultConstructor : baseDefaultConstructor);
            // Functions resolved from here on are created while the class scope is current.
            evaluation.SetScope(classScope);
            CallExpression constructor;
            try
            {
                SyntaxHelpers.ResolvedReference resolved = SyntaxHelpers.ResolveForCall<MemberHandle>(constructorMember, prototype, constructorParent);
                constructor = resolved.Target();
                if (Name != null)
                {
                    constructor.SetFunctionName((ScriptValue)Name, null, false);
                }
                // Links the constructor to the prototype and sets its kind from the heritage
                // expression. It then stores the constructor on the prototype as a hidden property
                // under the constructor key.
                constructor.MakeConstructor(false, prototype);
                constructor.ConstructorKind = heritage == null ? ConstFlag.Base : ConstFlag.Derived;
                constructor.MarkForced();
                prototype.DefineHidden(Constant.ConstructorKey, constructor);
                Handle<SymbolItem>.SymbolEnumerator enumerator = body.GetMembers().Enumerate();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        MemberHandle member = enumerator.Current as MemberHandle;
                        if (member != null && member.GetKind() != MemberKinds.Constructor)
                        {
                            // Static members go on the constructor function itself; all others go
                            // on the shared prototype.
                            ResultValue2 target = !member.IsStatic() ? prototype : constructor;
                            ScriptValue memberResult = DefineMember(evaluation, target, member);
                            // A pending completion left by defining a member, such as one raised
                            // while evaluating an accessor key, ends emission at once. The finally
                            // blocks still restore scope and marker, but the name binding is not
                            // updated on this path.
                            if (evaluation.Pending != null && evaluation.Pending.IsActive())
                            {
                                return memberResult;
                            }
                        }
                    }
                }
                finally
                {
                    enumerator.Dispose();
                }
            }
            finally
            {
                evaluation.SetScope(outerScope);
                evaluation.RestoreMarker(savedMarker);
            }
            // Only on normal completion does the name binding receive the finished constructor.
            if (Name != null)
            {
                classScope.UpdateValue(Name, constructor);
            }
            evaluation.RestoreMarker(savedMarker);
            result = constructor;
        }
        return result;
    }

    /// <summary>
    /// Installs one member on target and returns target, or returns the pending value when key
    /// evaluation leaves a pending completion. The caller tests evaluation.Pending rather than this
    /// return value to decide whether to stop.
    /// </summary>
    private static ScriptValue DefineMember(EvaluationContext2 evaluation, ResultValue2 target, MemberHandle member)
    {
        if (member.GetKind() != MemberKinds.Get && member.GetKind() != MemberKinds.Set)
        {
            // For non-accessor kinds, the resolved function is named after its key and stored as a
            // method-kind property.
            SyntaxHelpers.ResolvedReference method = SyntaxHelpers.ResolveForCall<MemberHandle>(member, target, null);
            method.Target().SetFunctionName(method.Value(), null, false);
            ValueWrapper2 property = new ValueWrapper2((ScriptValue)method.Target(), ValueKind2.Method);
            target.DefineProperty(method.Value(), property);
        }
        else
        {
            // For accessors, the key is evaluated first and then converted to a property key.
            ScriptValue key = SyntaxHelpers.ResolveReference<MemberHandle>(member, evaluation);
            if (evaluation.Pending != null && evaluation.Pending.IsActive())
            {
                return key;
            }
            ScriptValue propertyKey = ValueConverter.ToPropertyKey(key);
            IDocumentContext2 accessorBody = member.GetBody();
            // An accessor without a body reports an error with a null message.
            if (accessorBody == null)
            {
                ErrorReporter.ThrowError(target.GetEvaluation().GetRealm(), (string)null);
            }
            // The accessor closes over the current lexical scope, which EmitConstructor has set to
            // the class scope. It is named with a prefix string chosen by its kind and gets target
            // as its home object.
            CallExpression accessor = new CallExpression(target.GetEvaluation(), accessorBody, target.GetEvaluation().GetState().LexicalScope, true, (ResultValue2)null);
            accessor.SetFunctionName(propertyKey, member.GetKind() == MemberKinds.Get ? StringTable2.GetString2(2122181234) : StringTable2.GetString2(2122052479), false);
            accessor.SetHomeObject(target);
            // The binding holds only the getter or only the setter; the other slot is null.
            Binding binding = new Binding(member.GetKind() == MemberKinds.Get ? accessor : null, member.GetKind() == MemberKinds.Set ? accessor : null, ValueKind2.Accessor);
            target.DefineProperty(propertyKey, binding);
        }
        return target;
    }
}
