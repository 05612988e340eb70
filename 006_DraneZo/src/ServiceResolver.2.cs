/// <summary>
/// Produces a value of a requested type. The type resolvers may swap the type first; then the
/// predicates are tried in order, and the first object one yields is converted to the requested
/// type. Nested values go back through the parent resolver with the same container. Failures
/// surface as byt carrying the position read from the context.
/// </summary>
internal sealed class ServiceResolver : IValueResolver
{
    public ServiceResolver(System.Collections.Generic.IList<IPredicate> a, System.Collections.Generic.IList<ITypeResolver> b)
    {
        // Both lists must be non-null; the predicate list is checked first.
        if (a != null)
        {
            predicates = a;
            if (b != null)
            {
                typeResolvers = b;
                return;
            }
            throw new System.ArgumentNullException(StringTable5.Lookup(-843744521));
        }
        throw new System.ArgumentNullException(StringTable5.Lookup(-843744542));
    }

    public object Resolve(DeserializeContext a, System.Type b, ServiceContainer c, IValueResolver d)
    {
        // Captures the parent resolver and container for ResolveNested. The delegate over it is
        // created on the first predicate test and reused after that.
        ServiceResolver.ResolutionState state = new ServiceResolver.ResolutionState();
        state.parentResolver = d;
        state.context = c;
        FontEntry2 code;
        // code may come back null, in which case the errors below use Triplet.asmm for both
        // position values.
        quf.eiii<FontEntry2>(a, out code);
        System.Type type = ResolveType(code, b);
        try
        {
            foreach (IPredicate predicate in predicates)
            {
                object obj;
                if (predicate.Test(a, type, state.nestedResolver ?? (state.nestedResolver = new System.Func<DeserializeContext, System.Type, object>(state.ResolveNested)), out obj))
                {
                    // The predicates see the swapped type, but the result is converted to the
                    // originally requested type b.
                    return TypeConverterHelper.ConvertTo(obj, b);
                }
            }
        }
        catch (byt)
        {
            // A byt from a nested resolve is rethrown unchanged, so it keeps its own position
            // instead of being wrapped again.
            throw;
        }
        catch (System.Exception ex)
        {
            throw new byt((code != null) ? code.byjh() : Triplet.asmm, (code != null) ? code.byjj() : Triplet.asmm, StringTable5.Lookup(-843747026), ex);
        }
        // Reached when no predicate yields a value; an empty predicate list always ends here.
        throw new byt((code != null) ? code.byjh() : Triplet.asmm, (code != null) ? code.byjj() : Triplet.asmm, string.Format(StringTable5.Lookup(-843744516), b.AssemblyQualifiedName));
    }

    private System.Type ResolveType(FontEntry2 a, System.Type b)
    {
        foreach (ITypeResolver resolver in typeResolvers)
        {
            // Each resolver may change b through ref even when it returns false, and the change
            // carries on to the next resolver. The first true stops the loop.
            if (resolver.__ncaf49d441d68a3cf15833184(a, ref b))
            {
                break;
            }
        }
        return b;
    }

    private readonly System.Collections.Generic.IList<IPredicate> predicates;

    private readonly System.Collections.Generic.IList<ITypeResolver> typeResolvers;

    private sealed class ResolutionState
    {
        internal object ResolveNested(DeserializeContext a, System.Type b)
        {
            // The parent resolver is passed both as the callee and as its own parent.
            return parentResolver.Resolve(a, b, context, parentResolver);
        }

        public IValueResolver parentResolver;

        public ServiceContainer context;

        public System.Func<DeserializeContext, System.Type, object> nestedResolver;
    }
}
