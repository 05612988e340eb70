/// <summary>
/// Key and value string contract over IStreamObject; every object already has a public ToString, so
/// that member is satisfied by default.
/// </summary>
internal interface INamedValue : IStreamObject

{

	public abstract string GetValue();

	public abstract string GetKey();

	public abstract void SetValue(string value);

	public abstract string ToString();
}
