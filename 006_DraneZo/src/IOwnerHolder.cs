/// <summary>
/// Holds a ParseState through a getter and a setter.
/// </summary>
internal interface IOwnerHolder {
void SetState(ParseState p0);
ParseState GetState();
}
