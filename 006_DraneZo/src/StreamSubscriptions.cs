/// <summary>
/// Groups two forwarding methods that pass their arguments to separate helpers and return each
/// helper's IDisposable unchanged.
/// </summary>
internal static class StreamSubscriptions {
	internal static class DocumentSubscriptions {
		public static System.IDisposable SubscribeDocument(zpq source, ilm document) {
			return ydc.gdpe(source, document);
		}
	}
	
	
	internal static class FlaggedSubscriptions {
		public static System.IDisposable SubscribeFlaggedStream(bool first, bool second, System.IO.Stream stream) {
			return bgb.aqxf(first, second, stream);
		}
	}
}
