/// <summary>
/// Sets a container's value from either a float or a ListContainer.
/// </summary>
internal interface IValueSetter
{
	void SetValue(Container container, float value);

	void SetValue(Container container, ListContainer value);
}
