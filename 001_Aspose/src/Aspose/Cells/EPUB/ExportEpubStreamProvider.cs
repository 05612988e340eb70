/*
 * Keeps exported HTML and image output in memory: InitStream hands each export a MemoryStream, and
 * CloseStream stores the bytes of its ResultStream together with the options, so Datas[k] and
 * Options[k] describe the same stream until Clear empties both lists.
 */
using System.Collections.Generic;
using System.IO;

namespace Aspose.Cells.EPUB
{
    class ExportEpubStreamProvider : IStreamProvider
    {
        internal List<byte[]> Datas = new List<byte[]>();
        internal List<StreamProviderOptions> Options = new List<StreamProviderOptions>();
        public void CloseStream(StreamProviderOptions options)
        {
            // Options without a stream are ignored, which keeps the two lists the same length.
            if (options != null && options.Stream != null)
            {
                byte[] data = Aspose.Cells.Internal.Porting.PalStreamUtil.CopyStreamToByteArray(options.ResultStream, true);
                Datas.Add(data);
                Options.Add(options);
               
            }
        }

        public void InitStream(StreamProviderOptions options)
        {
            options.stream = new MemoryStream();
        }

        internal void Clear()
        {
            this.Datas.Clear();
            this.Options.Clear();
        }
    }
}
