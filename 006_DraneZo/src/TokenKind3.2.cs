/*
 * Enumerates three token kinds, Unknown, Identifier and Text, with values 0 to 2.
 */
using DraneZo;

internal enum TokenKind3
{
    Unknown = 0,
    Identifier = 1,
    Text = 2,
}
