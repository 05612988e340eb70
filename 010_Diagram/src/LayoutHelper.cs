/// <summary>
/// Stateless class with an empty constructor and no other members.
/// </summary>
internal sealed class LayoutHelper
{
    public LayoutHelper()
	{
	}
}
