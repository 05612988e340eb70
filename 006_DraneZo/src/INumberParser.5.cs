/*
 * Contract that parses a string into a double.
 */
using System.Xml.XPath;

internal interface INumberParser
{
	double ParseNumber(string text);
}
