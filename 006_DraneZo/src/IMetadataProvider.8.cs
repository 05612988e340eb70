/*
 * Supplies a title, a description and a jpp context.
 */
using System.Web;
internal interface IMetadataProvider
{
    string GetTitle();
    string GetDescription();
    jpp GetContext();
}
