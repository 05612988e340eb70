/*
 * Exposes a page to script code, stores a pair of scaled coordinates, and looks up a type's member
 * by name. ScriptObject registers itself as its own prototype, attaches its page name and two page
 * evaluators when bound, and builds option bindings keyed by PageNumber when called. TypeResolver3
 * filters the candidates a subclass supplies down to one exact name match, and throws
 * SerializationException when none or several match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

[Serializable]
internal sealed class ScriptObject : DescriptorBase
{
    private string pageName;
    public ScriptObject(IRenderContext3 context, string pageName) : base(context)
    {
        this.pageName = pageName;
        SetName(pageName);
        // Registers this object in the context's namespaces and stores the result under the
        // prototype key as read-only, non-enumerable and non-deletable.
        AddWithFlags(PropertySpec.PrototypeKey, (Operand)context.GetNamespaces().Register((PropertySpec)this), Descriptor.ReadOnly | Descriptor.DontEnum | Descriptor.DontDelete);
    }

    public override void Bind(IRenderContext3 pb)
    {
        ScriptValue value = GetValueNode();
        value.AddWithFlags(".", (Operand)pb.GetDomImplementation().WrapString(pageName), Descriptor.ReadOnly | Descriptor.DontEnum | Descriptor.DontDelete);
        // Both the "//Page" and ".." keys get an evaluator built from the same "//Page" formula.
        value.AddWithFlags("//Page", (Operand)new FormulaEvaluator(pb, "//Page", value), Descriptor.DontEnum);
        value.AddWithFlags("..", (Operand)new FormulaEvaluator(pb, "//Page", value), Descriptor.DontEnum);
    }

    public ValueBinding2 BuildOptions(string name)
    {
        ValueBinding2 options = new ValueBinding2(GetSource());
        options["PageNumber"] = (Operand)GetSource().GetDomImplementation().WrapString(name);
        return options;
    }

    public ValueBinding2 BuildDefaultOptions()
    {
        return BuildOptions(string.Empty);
    }

    public override Operand Bind(CallInfo localpage, VariableScope scope, Operand[] paramArray)
    {
        // The scope takes the call's first argument as a string, or an empty string when there is
        // none, only when the scope is not the call's own context. A scope that is not an
        // IRenderContext3 always takes this path.
        if (scope != null && !ReferenceEquals(scope as IRenderContext3, localpage.GetContext()))
        {
            if (paramArray.Length != 0)
            {
                scope.SetValue(paramArray[0].ToString());
            }
            else
            {
                scope.SetValue(string.Empty);
            }
            localpage.SetResult(scope);
            return scope;
        }
        else
        {
            // The call's result is a new option binding, but the method still returns scope, which
            // may be null.
            localpage.SetResult((paramArray.Length != 0) ? BuildOptions(paramArray[0].ToString()) : BuildDefaultOptions());
            return scope;
        }
    }

    public Operand ResolveName(VariableScope scope, Operand[] paramArray)
    {
        // Joins LAYOUT and PageNumber with an underscore. For example, "A" and "3" give "A_3", and
        // a missing value contributes an empty string.
        return GetSource().GetDomImplementation().WrapString(scope["LAYOUT"]?.ToString() + "_"
        + scope["PageNumber"]?.ToString());
    }

    public override ScriptValue Materialize(Operand[] paramArray, Type[] paramTypes, CallInfo context)
    {
        if (paramArray != null && paramArray.Length != 0)
            return context.GetContext().GetFirstChild().BuildOptions(paramArray[0].ToString());
        return context.GetContext().GetFirstChild().BuildDefaultOptions();
    }
}

internal sealed class DualSlotHolder : ChildNode2
{
    private ScaledCoordinate primary = new ScaledCoordinate();

    private ScaledCoordinate secondary = new ScaledCoordinate();

    public DualSlotHolder()
    {
    }

    public ScaledCoordinate GetPrimary()
    {
        return primary;
    }

    public void SetPrimary(ScaledCoordinate primary)
    {
        this.primary = primary;
    }

    public ScaledCoordinate GetSecondary()
    {
        return secondary;
    }

    public void SetSecondary(ScaledCoordinate secondary)
    {
        this.secondary = secondary;
    }
}

internal abstract class TypeResolver3 : IAttributeResolver
{
    public abstract IEnumerable<Candidate> GetCandidates(Type type, object target);

    public Candidate FindCandidate(Type type, object target, string name, bool ignoreMissing)
    {
        TypeResolver3.NameFilter filter = new TypeResolver3.NameFilter();
        filter.targetName = name;
        // The filter is lazy, so GetCandidates is enumerated again when the ambiguity message
        // lists the matching names.
        IEnumerable<Candidate> enumerable = GetCandidates(type, target).Where((Candidate m) => m.GetName() == filter.targetName);
        using (IEnumerator<Candidate> enumerator = enumerable.GetEnumerator())
        {
            if (!enumerator.MoveNext())
            {
                if (ignoreMissing)
                {
                    return null;
                }
                throw new SerializationException(string.Format("Unable to locate member '{0}' on type '{1}'", filter.targetName, type.FullName));
            }
            else
            {
                Candidate result = enumerator.Current;
                // A second match means the name is ambiguous. Only a name with exactly one match
                // is returned.
                if (enumerator.MoveNext())
                {
                    throw new SerializationException(string.Format("Ambiguous member '{0}' found on type '{1}'. Candidates are:\n{2}", filter.targetName, type.FullName, string.Join("\n", enumerable.Select(delegate (Candidate candidate)
                    {
                        return candidate.GetName();
                    }).ToArray<string>())));
                }
                return result;
            }
        }
    }
    private sealed class NameFilter
    {
        public string targetName;

        internal bool MatchesName(Candidate candidate)
        {
            return candidate.GetName() == targetName;
        }
    }
    [Serializable]
    private sealed class NameProjector
    {
        public static Func<Candidate, string> cachedSelector;

        public static readonly TypeResolver3.NameProjector Instance = new TypeResolver3.NameProjector();

        internal string GetName(Candidate candidate)
        {
            return candidate.GetName();
        }
    }
}
