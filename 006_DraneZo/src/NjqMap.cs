using System;

/// <summary>
/// Binding map that exposes the color, face and size of a tile.
/// </summary>
internal sealed class NjqMap : BindingBase<Tile>
{
	/// <summary>
	/// The name of the mapped table.
	/// </summary>
	public override string TableName
	{
		// The table and column names are resolved at run time from StringTable by numeric key.
		get { return StringTable.GetString(-74625847); }
	}

	/// <summary>
	/// The prefix of the mapped columns.
	/// </summary>
	public override string ColumnPrefix
	{
		// This key is the same column prefix key used by BoxMap2.
		get { return StringTable.GetString(-74625644); }
	}

	/// <summary>
	/// Bindings for the mapped properties.
	/// </summary>
	/// <param name="builder">Property builder</param>
	protected override void BuildMap(BindingContext<Tile>.PropertyBuilder builder)
	{
		// Each binding pairs a string-keyed name with a getter and a setter; this one exchanges
		// Tile.Color.
		builder.AddBinding(StringTable.GetString(-74890291), ValueKind.Scalar, p => GetFontColor(p), (p, v) => SetFontColor(p, v));
		builder.AddBinding(StringTable.GetString(-74942578), ValueKind.Scalar, p => GetFontName(p), (p, v) => SetFontName(p, v));
		builder.AddBinding(StringTable.GetString(-74891450), ValueKind.Scalar, p => GetFontSize(p), (p, v) => SetFontSize(p, v));
	}

	private BindingValue GetFontColor(Tile other)
	{
		return CreateValue(other.Color);
	}

	private void SetFontColor(Tile other, BindingValue value)
	{
		// Convert.ChangeType turns the stored value into a string; a value that is not
		// IConvertible throws an InvalidCastException.
		other.Color = (System.String)Convert.ChangeType(value.GetValue(), typeof(System.String));
	}

	private BindingValue GetFontName(Tile other)
	{
		return CreateValue(other.Face);
	}

	private void SetFontName(Tile other, BindingValue value)
	{
		other.Face = (System.String)Convert.ChangeType(value.GetValue(), typeof(System.String));
	}

	private BindingValue GetFontSize(Tile other)
	{
		return CreateValue((object)other.Size);
	}

	private void SetFontSize(Tile other, BindingValue value)
	{
		// The value is converted to Int32 by Convert.ChangeType; out-of-range numbers throw an
		// OverflowException, and non-numeric strings throw a FormatException.
		other.Size = (System.Int32)Convert.ChangeType(value.GetValue(), typeof(System.Int32));
	}
}
