/*
 * Holds six independent conversion switches. Each one is a plain get/set over a private field that
 * defaults to false until it is set. No switch checks or changes another, so a caller can combine
 * any of them.
 */
namespace ZalvaNo.Mpd
{
	public sealed class ConvOpts
	{
		public bool NoMsgInfo
		{
			get
			{
				return this.noMsgInfo;
			}
			set
			{
				this.noMsgInfo = value;
			}
		}

		public bool PdfA
		{
			get
			{
				return this.pdfA;
			}
			set
			{
				this.pdfA = value;
			}
		}

		public bool FetchExt
		{
			get
			{
				return this.fetchExt;
			}
			set
			{
				this.fetchExt = value;
			}
		}

		public bool MinSize
		{
			get
			{
				return this.minSize;
			}
			set
			{
				this.minSize = value;
			}
		}

		public bool AttachAtts
		{
			get
			{
				return this.attachAtts;
			}
			set
			{
				this.attachAtts = value;
			}
		}

		public bool InlineAtts
		{
			get
			{
				return this.inlineAtts;
			}
			set
			{
				this.inlineAtts = value;
			}
		}

		private bool noMsgInfo;
		private bool pdfA;
		private bool fetchExt;
		private bool minSize;
		private bool attachAtts;
		private bool inlineAtts;
	}
}
