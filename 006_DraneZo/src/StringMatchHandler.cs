/*
 * Delegate that takes two strings and returns a bool.
 */
using System.Xml.Serialization;

#nullable disable
internal delegate bool StringMatchHandler(string p0, string p1);
