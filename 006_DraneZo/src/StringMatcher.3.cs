/*
 * Delegate taking two strings and returning bool, so any method or lambda with that shape fits.
 */
using System.Linq.Expressions;

internal delegate bool StringMatcher( string left, string right );
