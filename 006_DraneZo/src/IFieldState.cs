/*
 * Adds a single IsModified query to IPageTree and IXmlNodeHolder.
 */
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Xml.XPath;

internal interface IFieldState: IPageTree, IXmlNodeHolder
{
    bool IsModified();
}
