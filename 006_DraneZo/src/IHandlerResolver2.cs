/*
 * Creates an hiy<yme.ymf, vgp> from a vgp source plus a package store, temp file name or stream.
 */
#pragma warning disable
internal interface IHandlerResolver2
{
    hiy<yme.ymf, vgp> Create(vgp source, IPackageStore store);
    hiy<yme.ymf, vgp> Create(vgp source, string tempFileName);
    hiy<yme.ymf, vgp> Create(vgp source, System.IO.Stream stream);
}
