/// <summary>
/// Filter mapping one zwc value to another zwc value.
/// </summary>
internal interface IFilter
{
	zwc Apply(zwc value);
}
