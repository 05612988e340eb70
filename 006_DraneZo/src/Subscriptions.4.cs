/// <summary>
/// Collects thin static wrappers, grouped by argument kind. Each forwards its arguments in order to
/// one helper and returns that helper's IDisposable.
/// </summary>
internal static class Subscriptions {
	internal static class ValueSubscriptions {
		public static System.IDisposable SubscribeTaggedValue(object source, System.Tuple<object, ServiceHost> target) {
			return rov.enex(source, target);
		}
		
		public static System.IDisposable SubscribeFlag(zpq source, bool flag) {
			return dpo.bdtc(source, flag);
		}
	}
	
	
	/// <summary>
	/// Inside Subscriptions, the unqualified name StreamSubscriptions means this nested class, not
	/// the top-level class of the same name.
	/// </summary>
	internal static class StreamSubscriptions {
		public static System.IDisposable SubscribeWithHandler(zpq source, ayv options, jnz<ntl, qah> handler) {
			return wiq.ftmm(source, options, handler);
		}
		
		public static System.IDisposable SubscribeMemoryStream(zpq source, System.IO.MemoryStream stream) {
			return pzv.eefs(source, stream);
		}
		
		public static System.IDisposable SubscribeEntries(zpq source, System.Collections.Generic.List<System.Tuple<string, EncodedContent, string>> entries) {
			return leu.deob(source, entries);
		}
	}
	
	
	internal static class ConversionSubscriptions {
		public static System.IDisposable SubscribeStream(zpq source, System.IO.Stream stream) {
			return ysh.ghqj(source, stream);
		}
		
		public static System.IDisposable SubscribeByteSource(ServiceHost host, cbk<rwk, rjd, lzc, byte[]> converter) {
			return xat.fxdw(host, converter);
		}
		
		/// <summary>
		/// Takes the same arguments as SubscribeStreamAlternate but forwards to aakn.grfz instead
		/// of ine.clhd, so the two cannot be swapped.
		/// </summary>
		public static System.IDisposable SubscribeStreamWithFlag(zpq source, ServiceHost host, System.IO.Stream stream, bool flag) {
			return aakn.grfz(source, host, stream, flag);
		}
		
		public static System.IDisposable SubscribeStreamAlternate(zpq source, ServiceHost host, System.IO.Stream stream, bool flag) {
			return ine.clhd(source, host, stream, flag);
		}
		
		public static System.IDisposable SubscribeFlagsObject(jnz<bool, uint[]> handler, object state) {
			return bqv.atep(handler, state);
		}
		
		public static System.IDisposable SubscribeIndexed(bool flag, int index, ServiceHost host) {
			return xlg.fzea(flag, index, host);
		}
	}
}
