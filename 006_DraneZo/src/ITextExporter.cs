/*
 * Exports lists of (string, tpa, string) tuples as one string, optionally in a given Encoding.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal interface ITextExporter
{
	string Export(List<Tuple<string, tpa, string>> entries);

	string Export(List<Tuple<string, tpa, string>> entries, Encoding encoding);
}
