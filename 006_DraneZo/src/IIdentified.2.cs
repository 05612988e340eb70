/// <summary>
/// Supplies a string identifier through its single GetId method.
/// </summary>
internal interface IIdentified

{
	string GetId();

}
