using System.Drawing.Drawing2D;
using System.Text;

namespace Aspose.Cells.Svg.Garmenix
{
    /// <summary>
    /// 资源加载结果
    /// </summary>
	internal class ResourceLoadingResult
	{
		private byte[] data;
		private Encoding encoding;

        /// <summary>
        /// 构造函数
        /// </summary>
		public ResourceLoadingResult(byte[] data) : this(data, Encoding.Default)
		{
			this.data = data;
		}

        /// <summary>
        /// 构造函数
        /// </summary>
		public ResourceLoadingResult(byte[] data, Encoding encoding)
		{
			this.data = data;
			this.encoding = encoding;
		}


        /// <summary>
        /// 资源数据
        /// </summary>
		public  byte[] Data => data;


        /// <summary>
        /// 文件编码。
        /// </summary>
		public  Encoding Encoding => encoding;
    }
}
