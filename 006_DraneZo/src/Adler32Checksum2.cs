/// <summary>
/// Updates a running Adler-32 checksum: s1 (low 16 bits) sums the bytes and s2 (high 16 bits) sums
/// s1, both reduced modulo 65521 after each block of at most 5552 bytes; a null buffer returns 1.
/// </summary>
internal sealed class Adler32Checksum2 {
	internal long Update(long adler, byte[] buffer, int index, int length) {
		if (buffer == null) {
			return 1L;
		}

		long s1 = adler & 65535L;
		long s2 = adler >> 16 & 65535L;
		while (length > 0) {
			int count = length < 5552 ? length : 5552;
			length -= count;
			for (; count >= 16; count -= 16) {
				for (int step = 0; step < 16; step++) {
					s1 += buffer[index++] & 255;
					s2 += s1;
				}
			}

			if (count != 0) {
				do {
					s1 += buffer[index++] & 255;
					s2 += s1;
					count--;
				} while (count != 0);
			}

			s1 %= 65521L;
			s2 %= 65521L;
		}

		return s2 << 16 | s1;
	}
}
