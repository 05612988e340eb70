using System.Collections.Generic;

internal static partial class Config2
{
	internal static class Protocols
	{
		internal static class SchemeNames
		{
			/// <summary>
			/// The first seven entries use the same decoded ids as Ftp through Https2 below, in the
			/// same order.
			/// </summary>
			public static readonly string[] SchemeList = new string[7]
			{
				StringDecoder2.GetString(1580374550), StringDecoder2.GetString(1580696739), StringDecoder2.GetString(1580374568), StringDecoder2.GetString(1580694207), StringDecoder2.GetString(1580484339), StringDecoder2.GetString(1580374591), StringDecoder2.GetString(1580374582)
			};
		}

		private static readonly Dictionary<InternedName, ushort> DefaultPorts;

		public static readonly InternedName Ftp;

		public static readonly InternedName Sftp;

		public static readonly InternedName Gopher;

		public static readonly InternedName Http;

		public static readonly InternedName Https;

		public static readonly InternedName Http2;

		public static readonly InternedName Https2;

		public static readonly InternedName Ws;

		public static readonly InternedName Wss;

		public static readonly InternedName Mailto;

		public static readonly InternedName File;

		static Protocols()
		{
			// Only six schemes get a port. Sftp, Ws, Wss, Mailto and File have none, so
			// IsDefaultPort is always false for them.
			DefaultPorts = new Dictionary<InternedName, ushort>();
			Ftp = InternedName.Intern(StringDecoder2.GetString(1580374550));
			Sftp = InternedName.Intern(StringDecoder2.GetString(1580696739));
			Gopher = InternedName.Intern(StringDecoder2.GetString(1580374568));
			Http = InternedName.Intern(StringDecoder2.GetString(1580694207));
			Https = InternedName.Intern(StringDecoder2.GetString(1580484339));
			Http2 = InternedName.Intern(StringDecoder2.GetString(1580374591));
			Https2 = InternedName.Intern(StringDecoder2.GetString(1580374582));
			Ws = InternedName.Intern(StringDecoder2.GetString(1580374728));
			Wss = InternedName.Intern(StringDecoder2.GetString(1580707230));
			// Uses the same text as ActionName045 and CatalogKey074.
			Mailto = InternedName.Intern(StringDecoder2.GetString(1580704294));
			File = InternedName.Intern(StringDecoder2.GetString(1580374748));
			DefaultPorts.Add(Ftp, 21);
			DefaultPorts.Add(Gopher, 70);
			DefaultPorts.Add(Http, 80);
			DefaultPorts.Add(Https, 443);
			DefaultPorts.Add(Http2, 80);
			DefaultPorts.Add(Https2, 443);
		}

		/// <summary>
		/// Returns true only when the scheme has an entry and the port equals it. For example
		/// (Http, 80) gives true, while (Http, 8080) and (Ws, 80) give false.
		/// </summary>
		public static bool IsDefaultPort(InternedName scheme, ushort port)
		{
			if (!DefaultPorts.ContainsKey(scheme))
			{
				return false;
			}
			return DefaultPorts[scheme] == port;
		}
	}
}
