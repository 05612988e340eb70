/*
 * Creates files on disk for the parts of an HTML export, either under the main file's folder or at
 * an absolute path. InitStream first creates any missing folders, and File.Create overwrites an
 * existing file. CloseStream closes the stream through the options object.
 */
using System.IO;
using Aspose.Cells.Helper;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.HTML
{
    /// <summary>
    /// 流生成器，本类供内部使用
    /// <para>
    /// 使用导出文件的路径生成相应的流
    /// </para>
    /// </summary>
    internal class StreamProviderExportHtmlFile : IStreamProvider
    {
        string mainFileDir;
        internal StreamProviderExportHtmlFile(string filePath, HTMLExportHelper helperExport)
        {
            this.mainFileDir = filePath;
            this._helperExport = helperExport;
        }

        #region IStreamProvider 成员


        public void InitStream(StreamProviderOptions options)
        {
            string srcFilePath = null;
            // An absolute local defaultPath is used as it is only when an attached-files directory
            // is set. Otherwise it is appended to mainFileDir by plain string concatenation, with
            // no separator inserted.
            if (_helperExport != null && _helperExport.HtmlSaveOptions.AttachedFilesDirectory != null
                && UriUtil.IsAbsoluteLocalFilePath(options.defaultPath))
            {
                srcFilePath = options.defaultPath;
            }
            else
            {
                srcFilePath = this.mainFileDir + options.defaultPath;
            }
            Directory.CreateDirectory(CellsUtil.CanonicalValidate(Path.GetDirectoryName(srcFilePath)));
            options.stream = File.Create(srcFilePath);

        }

        public void CloseStream(StreamProviderOptions options)
        {
            options.CloseStream();

        }

        #endregion
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private HTMLExportHelper _helperExport;
    }
}
