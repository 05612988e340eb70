/// <summary>
/// szc resolver turning any object value into an olp.
/// </summary>
internal interface IValueResolver2 : szc
{
	olp Resolve(object value);
}
