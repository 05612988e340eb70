/// <summary>
/// Six joining categories stored as bytes and numbered 0 to 5, with non-joining first.
/// </summary>
internal enum JoiningType : byte { NON_JOINING = 0, RIGHT_JOINING = 1, LEFT_JOINING = 2, DUAL_JOINING = 3, TRANSPARENT = 4, JOIN_CAUSING = 5, }
