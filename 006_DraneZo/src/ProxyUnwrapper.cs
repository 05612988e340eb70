/// <summary>
/// Resolves a payload kind or a binary payload from a graphics element's resolved target.
/// UnwrapProxy returns null for a null element, and ResolveFromSource feeds its result into
/// ResolveFromObject. ResolveFromObject and ExtractPayload accept only a ScopeEntry whose hash
/// code, XORed with three values computed from that method's own seed array, equals its Depth.
/// Anything else yields PayloadKind.None or null. ExtractPayload also requires Owner to be Binary
/// and Target to be a non-empty object array whose first element is a byte array, which it wraps in
/// a new DataBlock4.
/// </summary>
static class ProxyUnwrapper {
	public static object UnwrapProxy(GraphicsElement element)
	{
		object target = null;
		bool hasElement = element != null;

		if (hasElement) {
			target = element.ResolveTarget();
		}

		object result = target;
		return result;
	}

	public static PayloadKind ResolveFromSource(GraphicsElement element)
	{
		object target = UnwrapProxy(element);

		PayloadKind kind = ResolveFromObject(target);
		return kind;
	}

	public static PayloadKind ResolveFromObject(object value)
	{
		PayloadKind kind = PayloadKind.None;
		ScopeEntry candidate = value as ScopeEntry;
		ScopeEntry entry = candidate;
		bool hasEntry = entry != null;

		if (hasEntry) {
			int[] seeds = [12672, 9753, 3823, 13641225, 9009800, 191398324, 13];
			int first = seeds[0] * seeds[1] + seeds[2];
			int second = seeds[3] - seeds[4];
			int third = seeds[5] / seeds[6];
			int check = entry.GetHashCode() ^ first ^ second ^ third;
			bool matches = check == entry.Depth;

			if (matches) {
				kind = (PayloadKind)entry.Owner;
			}
		}

		PayloadKind result = kind;

		return result;
	}

	public static DataBlock4 ExtractPayload(object value)
	{
		DataBlock4 block = null;
		ScopeEntry candidate = value as ScopeEntry;
		ScopeEntry entry = candidate;
		bool hasEntry = entry != null;

		if (hasEntry) {
			int[] seeds = [865156873, 7, 7852, 12478, 4611095, 83131, 177, 8761];
			int first = seeds[0] / seeds[1];
			int second = seeds[2] + seeds[3] + seeds[4];
			int third = seeds[5] * seeds[6] + seeds[7];
			int check = entry.GetHashCode() ^ first ^ second ^ third;
			bool matches = check == entry.Depth;

			if (matches) {
				object[] items = entry.Target as object[];
				PayloadKind kind = (PayloadKind)entry.Owner;

				bool hasBytes = items != null && items.Length != 0 && kind == PayloadKind.Binary && items[0] is byte[];

				if (hasBytes) {
					byte[] bytes = (byte[])items[0];
					block = new DataBlock4();
					block.Bytes = bytes;
				}
			}
		}

		DataBlock4 result = block;

		return result;
	}
}
