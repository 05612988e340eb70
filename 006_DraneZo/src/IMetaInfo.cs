/// <summary>
/// Label and value strings paired with associated FontFileInfo.
/// </summary>
internal interface IMetaInfo
{
    string GetLabel();
    string GetValue();
    FontFileInfo GetFontFile();
}
