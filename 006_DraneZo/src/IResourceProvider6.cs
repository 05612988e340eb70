/// <summary>
/// Exposes four resource components: info, set, cache and handler.
/// </summary>
internal interface IResourceProvider6 {
    qug GetResourceInfo();
    ldf GetResourceSet();
    xkt GetResourceCache();
    hck GetResourceHandler();
}
