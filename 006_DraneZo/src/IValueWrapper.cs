/// <summary>
/// Redeclares Clone and Equals(object) as interface members.
/// </summary>
internal interface IValueWrapper
{
	object Clone();

	bool Equals(object p0);
}
