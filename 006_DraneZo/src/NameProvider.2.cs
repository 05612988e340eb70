/// <summary>
/// Abstract yvb subclass whose implementations supply an internal string name.
/// </summary>
internal abstract class NameProvider : yvb
{
	internal abstract string GetName();
}
