/*
 * String table with fixed key and value getters, an IXmpValue table, an XmlNamespaceManager, and
 * methods to add and look up entries.
 */
using System.Xml;

interface IStringTable
{
    string GetKeyA();

    string GetKeyB();

    IXmpValue GetTable();

    string GetValueA();

    string GetValueB();

    string GetValueC();

    string GetValueD();

    string GetValueE();

    string GetValueF();

    string GetValueG();

    string GetValueH();

    void AddEntry(string key, string value);

    /// <summary>
    /// Same as AddEntry, with one extra type string.
    /// </summary>
    void AddEntryWithType(string key, string value, string type);

    string Lookup(string key);

    string LookupPrefix(string key);

    XmlNamespaceManager GetNamespaceManager();
}
