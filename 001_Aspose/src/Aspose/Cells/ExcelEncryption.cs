/*
 * Hashes a password into an int: each ASCII byte is rotated left within 15 bits by its position
 * plus one, the rotated values are XORed together, then with the byte count and a fixed constant.
 */
namespace Aspose.Cells
{
	internal class ExcelEncryption
	{
		internal ExcelEncryption()
		{
		}

		internal static int Encrypt(string password)
		{
			if (password == null || password == "")
			{
				return 0;
			}
			byte[] bytes = System.Text.Encoding.ASCII.GetBytes(password);
			int[] rotated = Rotate(bytes);
			int hash = rotated[0];
			for (int i = 1; i < rotated.Length; i++)
			{
				hash ^= rotated[i];
			}
			hash ^= rotated.Length;
			hash ^= 52811;
			return hash;
		}

		private static int[] Rotate(byte[] inputBytes)
		{
			int[] result = new int[inputBytes.Length];
			for (int i = 0; i < inputBytes.Length; i++)
			{
				int value = inputBytes[i];
				for (int j = 1; j < i + 2; j++)
				{
					value <<= 1;
					// Bit 15 wraps to bit 0: 16384 shifted gives 32768, and subtracting 32767
					// leaves 1.
					if (value > 32767)
					{
						value -= 32767;
					}
				}
				result[i] = value;
			}
			return result;
		}
	}
}
