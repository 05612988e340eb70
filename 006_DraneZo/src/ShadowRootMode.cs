/// <summary>
/// Script-visible enum whose Tag attributes map Open and Closed to "open" and "closed".
/// </summary>
[System . Runtime . InteropServices . ComVisible (true)]
[Scriptable]
[Tag ("ShadowRootMode")]
[Scope (ElementKind.All)]
internal enum ShadowRootMode
{
  [Tag ("open")] Open,
  [Tag ("closed")] Closed,
}
