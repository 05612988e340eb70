/// <summary>
/// Stores a value provider and an attribute resolver, both required to be non-null, plus a flag;
/// the nested ValueWriter converts a value to its member's property type, then sets it on its
/// instance.
/// </summary>
internal sealed class PropertyBinding2 : ITypeResolver2 {
    private readonly IValueProvider2 valueProvider;
    private readonly IAttributeResolver attributeResolver;
    private readonly bool flag;

    public PropertyBinding2(IValueProvider2 valueProvider, IAttributeResolver attributeResolver, bool flag) {
        this.valueProvider = valueProvider ?? throw new System.ArgumentNullException(StringDecoder2.GetString(1579418952));
        this.attributeResolver = attributeResolver ?? throw new System.ArgumentNullException(StringDecoder2.GetString(1579418973));
        this.flag = flag;
    }

    private sealed class ValueWriter {
        public Candidate member;
        public object instance;

        /// <summary>
        /// Needs member and instance assigned before the call.
        /// </summary>
        internal void WriteValue(object value) {
            object converted = ValueConverter2.Convert(value, member.GetPropertyType());
            member.SetValue(instance, converted);
        }
    }
}
