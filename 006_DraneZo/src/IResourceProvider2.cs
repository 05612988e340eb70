/// <summary>
/// Provider contract returning StyleNode, tuz, TextNode, zkq, a brs of gfg, and ImageNode values.
/// </summary>
internal interface IResourceProvider2
{
    StyleNode GetReader();
    tuz GetWriter();
    TextNode GetCache();
    zkq GetLoader();
    brs<gfg> GetItems();
    ImageNode GetImage();
}
