/// <summary>
/// Represents an attribute type.
/// </summary>
internal sealed class AttributeNodeAdapter : ElementBinding<QualifiedName>
{
	/// <summary>
	/// The context goes to the base binding; the wrappers below get theirs back through
	/// GetContext().
	/// </summary>
	public AttributeNodeAdapter(BindingContext context)
		: base(context)
	{
	}

	/// <summary>
	/// Key and Label are looked up in StringTable on every call, not cached in a field.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override string Key()
	{
		return StringTable.Get(-881248165);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Label()
	{
		return StringTable.Get(-881248172);
	}

	/// <summary>
	/// Registers twelve properties on QualifiedName. Only the value and node value properties get a
	/// setter; the other ten are read-only and pass a null setter delegate.
	/// </summary>
	protected override void RegisterMembers(AttributeRegistry<QualifiedName>.Builder builder)
	{
		builder.AddProperty(StringTable.Get(-881142247), MemberKind.ReadOnly, new System.Func<QualifiedName, ScriptValue2>(GetName), (System.Action<QualifiedName, ScriptValue2>)null);
		builder.AddProperty(StringTable.Get(-881248223), MemberKind.ReadOnly, new System.Func<QualifiedName, ScriptValue2>(GetSpecified), (System.Action<QualifiedName, ScriptValue2>)null);
		builder.AddProperty(StringTable.Get(-881143530), MemberKind.ReadWrite, new System.Func<QualifiedName, ScriptValue2>(GetValue), new System.Action<QualifiedName, ScriptValue2>(SetValue));
		// The owner element getter is an inline delegate shaped like GetSchemaTypeInfo. A null
		// owner gives a null script value rather than a wrapped reference; otherwise the element
		// is wrapped with the binding's context.
		builder.AddProperty(StringTable.Get(-881248207), MemberKind.ReadOnly, delegate(QualifiedName attribute)
		{
			ElementReference ownerElement = attribute.OwnerElement;
			if (ownerElement == null)
			{
				return (ScriptValue2)null;
			}
			return ValueConverter.Wrap(ownerElement, GetContext()).ToValue();
		}, (System.Action<QualifiedName, ScriptValue2>)null);
		builder.AddProperty(StringTable.Get(-881248254), MemberKind.ReadOnly, new System.Func<QualifiedName, ScriptValue2>(GetSchemaTypeInfo), (System.Action<QualifiedName, ScriptValue2>)null);
		builder.AddProperty(StringTable.Get(-881248023), MemberKind.ReadOnly, new System.Func<QualifiedName, ScriptValue2>(GetIsId), (System.Action<QualifiedName, ScriptValue2>)null);
		builder.AddProperty(StringTable.Get(-881248030), MemberKind.ReadOnly, new System.Func<QualifiedName, ScriptValue2>(GetNodeName), (System.Action<QualifiedName, ScriptValue2>)null);
		// Node value is the second writable property, and its setter converts exactly as SetValue
		// does.
		builder.AddProperty(StringTable.Get(-881248013), MemberKind.ReadWrite, new System.Func<QualifiedName, ScriptValue2>(GetNodeValue), new System.Action<QualifiedName, ScriptValue2>(SetNodeValue));
		builder.AddProperty(StringTable.Get(-881248061), MemberKind.ReadOnly, new System.Func<QualifiedName, ScriptValue2>(GetLocalName), (System.Action<QualifiedName, ScriptValue2>)null);
		builder.AddProperty(StringTable.Get(-881248045), MemberKind.ReadOnly, new System.Func<QualifiedName, ScriptValue2>(GetNamespaceUri), (System.Action<QualifiedName, ScriptValue2>)null);
		builder.AddProperty(StringTable.Get(-881248092), MemberKind.ReadOnly, new System.Func<QualifiedName, ScriptValue2>(GetPrefix), (System.Action<QualifiedName, ScriptValue2>)null);
		builder.AddProperty(StringTable.Get(-881248077), MemberKind.ReadOnly, new System.Func<QualifiedName, ScriptValue2>(GetNodeType), (System.Action<QualifiedName, ScriptValue2>)null);
	}

	/// <summary>
	/// The plain getters pass each property straight to ToScriptValue. The non-string results
	/// (Specified, IsId, NodeType) are boxed to object first.
	/// </summary>
	private ScriptValue2 GetName(QualifiedName attribute)
	{
		return ToScriptValue(attribute.Name);
	}

	private ScriptValue2 GetSpecified(QualifiedName attribute)
	{
		return ToScriptValue((object)attribute.Specified);
	}

	private ScriptValue2 GetValue(QualifiedName attribute)
	{
		return ToScriptValue(attribute.Value);
	}

	/// <summary>
	/// The raw script value goes through Convert.ChangeType to string. A null raw value stores
	/// null, and a number such as 42 becomes "42", formatted with the current culture. A raw value
	/// that is not IConvertible throws InvalidCastException.
	/// </summary>
	private void SetValue(QualifiedName attribute, ScriptValue2 value)
	{
		attribute.Value = (string)System.Convert.ChangeType(value.GetRawValue(), typeof(string));
	}

	/// <summary>
	/// Returns a null script value when there is no schema type info. Otherwise the reference is
	/// wrapped through ValueConverter with this binding's context.
	/// </summary>
	private ScriptValue2 GetSchemaTypeInfo(QualifiedName attribute)
	{
		ElementReference schemaTypeInfo = attribute.SchemaTypeInfo;
		if (schemaTypeInfo == null)
		{
			return (ScriptValue2)null;
		}
		return ValueConverter.Wrap(schemaTypeInfo, GetContext()).ToValue();
	}

	private ScriptValue2 GetIsId(QualifiedName attribute)
	{
		return ToScriptValue((object)attribute.IsId);
	}

	private ScriptValue2 GetNodeName(QualifiedName attribute)
	{
		return ToScriptValue(attribute.NodeName);
	}

	private ScriptValue2 GetNodeValue(QualifiedName attribute)
	{
		return ToScriptValue(attribute.NodeValue);
	}

	private void SetNodeValue(QualifiedName attribute, ScriptValue2 value)
	{
		attribute.NodeValue = (string)System.Convert.ChangeType(value.GetRawValue(), typeof(string));
	}

	private ScriptValue2 GetLocalName(QualifiedName attribute)
	{
		return ToScriptValue(attribute.LocalName);
	}

	private ScriptValue2 GetNamespaceUri(QualifiedName attribute)
	{
		return ToScriptValue(attribute.NamespaceURI);
	}

	private ScriptValue2 GetPrefix(QualifiedName attribute)
	{
		return ToScriptValue(attribute.Prefix);
	}

	private ScriptValue2 GetNodeType(QualifiedName attribute)
	{
		return ToScriptValue((object)attribute.NodeType);
	}
}
