/*
 * COM-visible loader with info, source and cache getters, and two SetCache overloads for other
 * types than GetCache returns.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Binding((DomVersion)1)]
internal interface IResourceLoader3
{
    ict GetLoaderInfo();
    jas GetInfo();
    zof GetSource();
    dbx GetCache();
    void SetCache(VisitorBase cache);
    void SetCache(nla cache);
}
