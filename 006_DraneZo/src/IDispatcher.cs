/*
 * Double-dispatch contract with one Dispatch overload per path command type, each taking the
 * command with a path handler, so overload resolution picks the method from the command's static
 * type.
 */
#pragma warning disable 1591
internal interface IDispatcher
{
	void Dispatch(MovePathCommand command, IPathHandler handler);
	void Dispatch(LinePathCommand command, IPathHandler handler);
	void Dispatch(CurvePathCommand command, IPathHandler handler);
	void Dispatch(ArcPathCommand command, IPathHandler handler);
	void Dispatch(ClosePathCommand command, IPathHandler handler);
	void Dispatch(RectPathCommand command, IPathHandler handler);
}
