/*
 * Service locator that hands out the list transformer, the cde codec, and the resource, decoder,
 * node list and field resolver providers.
 */
using Microsoft.Win32.SafeHandles;
using System.Drawing.Drawing2D;

#pragma warning disable
// ReSharper disable All
internal interface IServiceLocator
{
    IListTransformer GetListTransformer();
    cde GetCodec();
    IResourceProvider3 GetResourceProvider();
    IDecoderProvider GetDecoderProvider();
    INodeListProvider GetNodeListProvider();
    IFieldResolver GetFieldResolver();
}
