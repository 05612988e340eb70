/// <summary>
/// Builds a shy from a boolean and an IShyTransform.
/// </summary>
internal interface IPropertyFactory
{
    shy CreateProperty(
		bool p0,
		IShyTransform p1);
}
