/*
 * Delegate type that compares two strings and returns true when they match.
 */
using C = System.Collections.Generic;

using DraneZo;

internal delegate bool NameComparer(string first, string second);
