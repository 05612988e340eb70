/// <summary>
/// Try-pattern validation that returns success and hands back a ValidationError out parameter.
/// </summary>
internal interface IValidator3
{
	bool TryValidate(Context context, object value, out ValidationError error);
}
