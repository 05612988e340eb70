/*
 * Two-valued enumeration: Portrait is 0 and thus the default, Landscape is 1.
 */
using System.Xml.XPath;

internal enum PageOrientation
{
	Portrait,
	Landscape
}
