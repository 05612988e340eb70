/*
 * Mutable value type with public Start and End fields, both zero when default-constructed.
 */
using System.Security.Cryptography.X509Certificates;
using System.Xml.XPath;

internal struct PageSpan
{
	public int Start;

	public int End;
}
