/*
 * Pairs the algorithm settings with the RC4 state owned by one cipher instance.
 */
namespace Aspose.Cells.Encryption
{
	internal class CipherARCFOUR_Impl
	{
		public Cipher_Impl m_cipher = new Cipher_Impl();

		public ContextARCFOUR_Impl m_context = new ContextARCFOUR_Impl();
	}
}
