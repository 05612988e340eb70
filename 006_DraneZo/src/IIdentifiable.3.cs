/// <summary>
/// Returns a goo identifier, either unscoped or relative to a given goo scope.
/// </summary>
[InteropLevel(InteropLevelKind.Partial)]
internal interface IIdentifiable
{
	goo GetId();
	goo GetId(goo scope);
}
