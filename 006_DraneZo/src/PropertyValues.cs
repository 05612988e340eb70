/// <summary>
/// Mutable value type of five public string fields, all null by default.
/// </summary>
internal struct PropertyValues
{
	public string Value1;
	public string Value2;
	public string Value3;
	public string Value4;
	public string Value5;
}
