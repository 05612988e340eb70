namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists system font keywords, from Caption at 0 to StatusBar at 5.
    /// </summary>
    internal enum ReferToSystemFont
    {
        Caption,
        Icon,
        Menu,
        MessageBox,
        SmallCaption,
        StatusBar,
    }
}
