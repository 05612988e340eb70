/*
 * Delegate that takes a string and a character and returns a boolean.
 */
using System.Security.Cryptography;

internal delegate bool CharMatcher(string text, char value);
