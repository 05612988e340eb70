/*
 * Shared numeric constants; STREAM_SEEK_TO_END equals the largest 32-bit unsigned value, which
 * Encrypter also uses as its starting position.
 */
namespace Aspose.Cells.Encryption
{
	internal class EncryConsts
	{
		public const ulong STREAM_SEEK_TO_END = 4294967295uL;

		public const uint RTL_DIGEST_LENGTH_MD5 = 16u;

		public const uint CIPHER_CBLOCK_ARCFOUR = 256u;

		public const int SAL_MAX_ENUM = 2147483647;

		public const uint DIGEST_LBLOCK_MD5 = 16u;

		public const uint DIGEST_CBLOCK_MD5 = 64u;
	}
}
