/*
 * Bundles page setup, switches and message data for a conversion. Each reference starts null until
 * it is assigned.
 */
namespace ZalvaNo.Mpd
{
	public sealed class ConvertArgs
	{
		public PageSetup PageSetup
		{
			get
			{
				return this.pageSetup;
			}
			set
			{
				this.pageSetup = value;
			}
		}

		public ConvOpts ConvOpts
		{
			get
			{
				return this.convOpts;
			}
			set
			{
				this.convOpts = value;
			}
		}

		public MsgInfo MsgInfo
		{
			get
			{
				return this.msgInfo;
			}
			set
			{
				this.msgInfo = value;
			}
		}

		private PageSetup pageSetup;
		private ConvOpts convOpts;
		private MsgInfo msgInfo;
	}
}
