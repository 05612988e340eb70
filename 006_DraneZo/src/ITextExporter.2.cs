/*
 * Exports a list of string, FieldKind and string tuples as one string, optionally with a given
 * Encoding.
 */
using System;
using System.Collections.Generic;
using System.Text;

#pragma warning disable CS1591
internal interface ITextExporter
{
	string Export(List<Tuple<string, FieldKind, string>> fields);

	string Export(List<Tuple<string, FieldKind, string>> fields, Encoding encoding);
}
#pragma warning restore CS1591
