/*
 * Holds a line-ending string built once by formatting Environment.NewLine into a fixed template.
 */
using System;
using System.Text;

internal static class Newlines {
    internal static readonly string Newline = String.Format(StringDecoder2.GetString(1581216817), Environment.NewLine);
}
