/*
 * Delegate deciding a boolean relation between two strings.
 */
#nullable disable
internal delegate bool StringComparer2(string p0, string p1);
