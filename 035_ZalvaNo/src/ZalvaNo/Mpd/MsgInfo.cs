/*
 * Holds message metadata: subject, sender, tags, a Cpid number and a raw timestamp. Timestamp is
 * derived on each read rather than stored.
 */
using System;

namespace ZalvaNo.Mpd
{
	public sealed class MsgInfo
	{
		public long TimestampTicks
		{
			get
			{
				return this.timestampTicks;
			}
			set
			{
				this.timestampTicks = value;
			}
		}

		public string Subject
		{
			get
			{
				return this.subject;
			}
			set
			{
				this.subject = value;
			}
		}

		public string Sender
		{
			get
			{
				return this.sender;
			}
			set
			{
				this.sender = value;
			}
		}

		public string Tags
		{
			get
			{
				return this.tags;
			}
			set
			{
				this.tags = value;
			}
		}

		public int Cpid
		{
			get
			{
				return this.cpid;
			}
			set
			{
				this.cpid = value;
			}
		}

		public DateTime Timestamp
		{
			get
			{
				// TimestampTicks is read as a Windows file time and converted to local time. A
				// negative value makes FromFileTime throw ArgumentOutOfRangeException.
				return DateTime.FromFileTime(this.TimestampTicks);
			}
		}

		private long timestampTicks;
		private string subject;
		private string sender;
		private string tags;
		private int cpid;
	}
}
