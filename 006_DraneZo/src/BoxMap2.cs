using System;

/// <summary>
/// Binding map that exposes the compact setting of a box.
/// </summary>
internal sealed class BoxMap2 : BindingBase<Box>
{
	/// <summary>
	/// The name of the mapped table.
	/// </summary>
	public override string TableName
	{
		// The table name comes from StringTable by key; the column prefix key is shared with
		// NjqMap.
		get { return StringTable.GetString(-74625252); }
	}

	/// <summary>
	/// The prefix of the mapped columns.
	/// </summary>
	public override string ColumnPrefix
	{
		get { return StringTable.GetString(-74625644); }
	}

	/// <summary>
	/// Bindings for the mapped properties.
	/// </summary>
	/// <param name="builder">Property builder</param>
	protected override void BuildMap(BindingContext<Box>.PropertyBuilder builder)
	{
		// This is the only binding, and it maps the Compact flag under a string-keyed name.
		builder.AddBinding(StringTable.GetString(-74625078), ValueKind.Scalar, p => GetCompact(p), (p, v) => SetCompact(p, v));
	}

	private BindingValue GetCompact(Box other)
	{
		return CreateValue((object)other.Compact);
	}

	private void SetCompact(Box other, BindingValue value)
	{
		// Convert.ChangeType accepts a bool or the strings "True" and "False" in any case; numbers
		// convert as nonzero to true, and other strings throw a FormatException.
		other.Compact = (System.Boolean)Convert.ChangeType(value.GetValue(), typeof(System.Boolean));
	}
}
