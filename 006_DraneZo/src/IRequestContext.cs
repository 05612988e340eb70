/*
 * Property map and PDF object, enumerable as string-keyed pairs, that exposes session, request,
 * response and server values.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IRequestContext : IPropertyMap, PdfObject, PdfContext, IEnumerable<KeyValuePair<string, PdfObject>>, IEnumerable
{
    ITextValue GetSession();
    IScriptObject GetRequest();
    IScriptObject GetResponse();
    INumericValue GetServer();
}
