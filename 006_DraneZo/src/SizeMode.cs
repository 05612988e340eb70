/*
 * Enumerates three size modes: None at 0, Small at 1 and All at 2.
 */
using DraneZo;

internal enum SizeMode
{
    None = 0,
    Small = 1,
    All = 2
}
