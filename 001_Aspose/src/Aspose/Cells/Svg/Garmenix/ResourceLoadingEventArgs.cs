/*
 * Event data carrying the URI of a resource to load, set at construction and readable only through
 * Uri.
 */
using System;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Svg.Garmenix
{
    /// <summary>
    /// 资源加载通知
    /// </summary>
	internal class ResourceLoadingEventArgs: EventArgs
	{
		private string uri;

		public ResourceLoadingEventArgs(string uri)
		{
			this.uri = uri;
		}

        /// <summary>
        /// URI对象，该属性只读。
        /// </summary>
		public  string Uri
		{
			get
			{
				return uri;
			}
		}
	}
}
