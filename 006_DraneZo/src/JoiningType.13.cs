/// <summary>
/// Joining classes for characters in cursive scripts, matching Unicode's six joining types.
/// </summary>
internal enum JoiningType {
NON_JOINING,
JOIN_CAUSING,
DUAL_JOINING,
LEFT_JOINING,
RIGHT_JOINING,
TRANSPARENT
}
