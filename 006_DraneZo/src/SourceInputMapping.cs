/// <summary>
/// Maps the input value of a source record to a read-only bindable value.
/// </summary>
internal sealed class SourceInputMapping :
	BindingBase<SourceRecord>
{
	/// <summary>
	/// Gets the readable name of the mapping.
	/// </summary>
	public override string ReadableName
	{
		get { return StringTable.GetString(-74618246); }
	}

	/// <summary>
	/// Gets the readable description of the mapping.
	/// </summary>
	public override string ReadableDescription
	{
		get { return StringTable.GetString(-74615675); }
	}

	/// <summary>
	/// Registers the bindable values.
	/// </summary>
	/// <param name="builder">Builder.</param>
	protected override void Configure(
		BindingContext<SourceRecord>.PropertyBuilder builder)
	{
		// The value is registered as read-only, so no setter is supplied and the binding layer
		// cannot write back to the record.
		builder.Register(
			StringTable.GetString(-74618040),
			ValueKind.ReadOnly,
			m =>
				{
					var node = m.In1;
					// A record without an input yields null instead of a converted value, so
					// callers must handle a missing value.
					if (node == null)
					{
						return null;
					}

					return ValueConverter.FromNode(node, GetContext()).
						ToBindingValue();
				},
			null
			);
	}
}
