/*
 * Supplies each stream by opening options.customPath through PalStreamUtil, and closes it through
 * the options object; unlike the export provider, defaultPath is not used.
 */
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.HTML
{
    /// <summary>
    /// 生成流的具体实现类
    /// </summary>
    internal class StreamProviderImportHtmlFile : IStreamProvider
    {
        public StreamProviderImportHtmlFile() { }

        #region IStreamProvider 成员


        public void InitStream(StreamProviderOptions options)
        {
            options.stream = PalStreamUtil.OpenStream(options.customPath);
        }

        public void CloseStream(StreamProviderOptions options)
        {
            options.CloseStream();
        }

        #endregion
    }
}
