/*
 * Settings checked by the Cipher routines before any key schedule or keystream work.
 */
namespace Aspose.Cells.Encryption
{
	internal class Cipher_Impl
	{
		public rtlCipherAlgorithm m_algorithm;

		public rtlCipherDirection m_direction;

		public rtlCipherMode m_mode;
	}
}
