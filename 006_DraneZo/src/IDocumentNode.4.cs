/*
 * Tree node that reaches upward through GetParent and downward through its element list. It also
 * carries a name, encryption settings, a dictionary and a property bag.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IDocumentNode
{
    IDocumentNode GetParent();

    IElementList GetElements();

    string GetName();

    IEncryptionSettings GetEncryptionSettings();

    PdfDictionary GetDictionary();

    IPropertyBag2 GetProperties();
}
