/// <summary>
/// Abstract lwb subclass holding two public fields, Primary and Secondary.
/// </summary>
internal abstract class BaseContext : lwb
{
	public kzc Primary;

	public hyr Secondary;
}
