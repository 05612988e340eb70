/// <summary>
/// Hands out one held value, typed as object, through GetObject.
/// </summary>
internal interface IObjectHolder
{
	object GetObject();
}
