/// <summary>
/// Stores a required flag and a default value for an item node. These fields are set only through
/// the nested builder, whose setters change the element and return the same builder so that calls
/// can be chained.
/// </summary>
internal sealed class Element7 : ItemNode
{
	private bool necessaryMask;
	private object defaultValue;
	internal bool GetReady() => necessaryMask;
	private void SetNecessary(bool b) => necessaryMask = b;
	internal object GetTarget() => defaultValue;
	private void SetDefaultValue(object val) => defaultValue = val;

	internal sealed class Builder2 : NamedElement2.ValueHolder<Element7>
	{
		public Builder2 WithName(string s)
		{
			Element.SetName(s);
			return this;
		}

		/// <summary>
		/// Resolves a binding for type T, keyed by the byte, through the session registry. It then
		/// stores the binding as the root, the same way the overload below does.
		/// </summary>
		public Builder2 WithValue<T>(byte a)
		{
			ServiceRegistry2 registry = DocumentSession2.GetRegistry();
			return WithValue(registry.GetOrCreateBinding<T>(a));
		}

		public Builder2 WithValue(NodeDefinition a)
		{
			Element.SetRoot(a);
			return this;
		}

		public Builder2 Ready()
		{
			Element.SetNecessary(true);
			return this;
		}

		public Builder2 WithTarget(object a)
		{
			Element.SetDefaultValue(a);
			return this;
		}
	}
}
