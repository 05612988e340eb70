/// <summary>
/// Byte array helpers: trim leading zeros, left-pad with zeros, and pass data to a key exchange's
/// secret computation.
/// </summary>
internal sealed class ByteArrayHelper {

	/// <summary>
	/// One zero byte is kept when every byte is zero: [0,0,5] gives [5], and [0,0] gives [0].
	/// </summary>
	public static byte[] TrimLeadingZeros(byte[] data) {
        int num = 0;
        while (true)
        {
            if (data[num++] != 0)
                break;

            if (num >= data.Length)
                break;
        }

        num--;
        if (num > 0)
        {
            var trimmed = new byte[data.Length - num];
            System.Buffer.BlockCopy(data, num, trimmed, 0, trimmed.Length);
            return trimmed;
        }
        return data;
    }

	public static byte[] PadToLength(byte[] data, int length) {
        var r = new byte[length];
        // The data is right-aligned, so the leading bytes of the result stay zero.
        System.Buffer.BlockCopy(data, 0, r, r.Length - data.Length, data.Length);

        return r;
    }

	public static byte[] ApplyTransform(KeyExchange exchange, byte[] data) {
		return exchange.ComputeSecret(data);
	}
}
