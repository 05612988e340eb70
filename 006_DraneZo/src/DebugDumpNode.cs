/// <summary>
/// Keeps a collapsed flag and, when writing, inserts two header lines at the top and appends one
/// closing line before the base buffer writes to the builder.
/// </summary>
internal sealed class DebugDumpNode:LineBuffer {
private bool collapsed;
internal bool IsCollapsed() {
return collapsed;
}
internal void SetCollapsed(bool value) {
collapsed=value;
}
internal override void __nc8fb41e595cffe61f801d7f9(System.Text.StringBuilder builder) {
InsertLine(0,StringDecoder2.GetString(1580697061),false);
InsertLine(1,ResourceKeys.FourthKey,false);
AddLine(StringDecoder2.GetString(1580696966),false);
base.__nc8fb41e595cffe61f801d7f9(builder);
}
}
