/// <summary>
/// Creates a value provider from a byte kind, a name, a description, a value, a default value and
/// options.
/// </summary>
internal interface IRecordFactory {
	IValueProvider4 Create(byte kind, string name, string description, object value, object defaultValue, RecordOptions options);
}
