/// <summary>
/// Writes ints, an int paired with a double, and strings, and returns a NodeState2 through Self.
/// </summary>
internal interface IValueWriter {
void WriteInt(int p0);
void WriteDouble(int p0, double p1);
void WriteString(string p0);
NodeState2 Self();
}
