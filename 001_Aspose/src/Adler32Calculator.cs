/// <summary>
/// Computes an Adler-32 checksum over length bytes of buffer from offset, continuing from the
/// checksum passed in, so data can be summed in pieces by feeding each result back in. A null
/// buffer returns 1, the Adler-32 starting value.
/// </summary>
internal sealed class Adler32Calculator {
	public Adler32Calculator() {
	}

	internal long UpdateAdler(long adler, byte[] buffer, int offset, int length) {
		if (buffer == null) {
			return 1L;
		}
		// The low 16 bits hold the running byte sum, and the next 16 bits hold the sum of those
		// sums.
		long low = adler & 65535L;
		long high = adler >> 16 & 65535L;
		while (length > 0) {
			// Both sums are reduced modulo 65521 after at most 5552 bytes, the zlib chunk limit;
			// the inner loop handles sixteen bytes per pass.
			int count = length < 5552 ? length : 5552;
			length -= count;
			while (count >= 16) {
				low += buffer[offset++] & 255;
				high += low;
				low += buffer[offset++] & 255;
				high += low;
				low += buffer[offset++] & 255;
				high += low;
				low += buffer[offset++] & 255;
				high += low;
				low += buffer[offset++] & 255;
				high += low;
				low += buffer[offset++] & 255;
				high += low;
				low += buffer[offset++] & 255;
				high += low;
				low += buffer[offset++] & 255;
				high += low;
				low += buffer[offset++] & 255;
				high += low;
				low += buffer[offset++] & 255;
				high += low;
				low += buffer[offset++] & 255;
				high += low;
				low += buffer[offset++] & 255;
				high += low;
				low += buffer[offset++] & 255;
				high += low;
				low += buffer[offset++] & 255;
				high += low;
				low += buffer[offset++] & 255;
				high += low;
				low += buffer[offset++] & 255;
				high += low;
				count -= 16;
			}
			if (count != 0) {
				do {
					low += buffer[offset++] & 255;
					high += low;
					count--;
				}
				while (count != 0);
			}
			low %= 65521L;
			high %= 65521L;
		}
		return high << 16 | low;
	}
}
