/*
 * Delegate that takes a pattern string and a value string and returns a boolean.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal delegate bool StringMatcher2(string pattern, string value);
