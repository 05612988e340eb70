/// <summary>
/// Two boolean try-style checks on an Element6, each of which can replace an object passed by ref.
/// </summary>
internal interface IPermissionChecker
{
	bool TryCheck(Element6 element, ref IDrawingHolder holder);

	bool TryCheckAccess(Element6 element, ref abgo access);
}
