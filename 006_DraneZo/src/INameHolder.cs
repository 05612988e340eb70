/*
 * Gets and sets a string name.
 */
using System.Xml.XPath;
internal interface INameHolder
{
void SetName(string name);
string GetName();
}
