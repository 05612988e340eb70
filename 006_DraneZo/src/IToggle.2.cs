/// <summary>
/// Settable boolean flag and ClipMode state, plus a read-only tag object.
/// </summary>
internal interface IToggle
{
bool GetFlag();
void SetFlag(bool flag);
ClipMode GetState();
void SetState(ClipMode state);
object GetTag();
}
