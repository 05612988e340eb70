/*
 * Exposes a document's title and description as strings and its producer as mdq.
 */
using System.Resources;
using System.Linq.Expressions;
using DraneZo;

internal interface IDocumentInfo
{
    string GetTitle();
    string GetDescription();
    mdq GetProducer();
}
