/// <summary>
/// Decorates an IAttributeResolver by passing its candidates through GetProperties. When a registry
/// is present, each candidate is wrapped in a WrappedElement that also holds the registry and the
/// queried type. Without a registry the inner candidates are returned as they are. Every member of
/// WrappedElement shown here forwards straight to the wrapped candidate.
/// </summary>
internal sealed class EnumerableMapper : TypeResolver3
{
    private readonly IAttributeResolver inner;
    private readonly AttributeRegistry registry;
    /// <summary>
    /// A null registry is allowed and turns wrapping off.
    /// </summary>
    public EnumerableMapper(IAttributeResolver inner, AttributeRegistry registry)
    {
        this.inner = inner;
        this.registry = registry;
    }
    public override System.Collections.Generic.IEnumerable<Candidate> GetProperties(System.Type type, object container)
    {
        System.Collections.Generic.IEnumerable<Candidate> candidates = inner.GetProperties(type, container);
        if (registry != null)
        {
            // Select is deferred, so the wrappers are created only during enumeration and new ones
            // are made on each pass.
            candidates = System.Linq.Enumerable.Select(candidates, (Candidate candidate) => new WrappedElement(candidate, registry, type));
        }
        return candidates;
    }
    /// <summary>
    /// Setters write through to the inner candidate, so changes made through a wrapper are visible
    /// on the original.
    /// </summary>
    internal sealed class WrappedElement : Candidate
    {
        private readonly Candidate inner;
        private readonly AttributeRegistry registry;
        private readonly System.Type ownerType;
        /// <summary>
        /// ownerType is the type that was passed to GetProperties.
        /// </summary>
        public WrappedElement(Candidate inner, AttributeRegistry registry, System.Type ownerType)
        {
            this.inner = inner;
            this.registry = registry;
            this.ownerType = ownerType;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public string GetName()
        {
            return inner.GetName();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool CanWrite()
        {
            return inner.CanWrite();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public System.Type GetPropertyType()
        {
            return inner.GetPropertyType();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public System.Type GetValueType()
        {
            return inner.GetValueType();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetValueType(System.Type type)
        {
            inner.SetValueType(type);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int GetOrder()
        {
            return inner.GetOrder();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetOrder(int order)
        {
            inner.SetOrder(order);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public ScalarStyle GetAccess()
        {
            return inner.GetAccess();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetAccess(ScalarStyle access)
        {
            inner.SetAccess(access);
        }
        public void SetValue(object target, object value)
        {
            inner.SetValue(target, value);
        }
        public IBindingInfo ResolveValue(object target)
        {
            return inner.ResolveValue(target);
        }
    }
}
