/*
 * RC4 state: the two running indices and the 256-entry permutation, reset by each init.
 */
namespace Aspose.Cells.Encryption
{
	internal class ContextARCFOUR_Impl
	{
		public uint m_X;

		public uint m_Y;

		public uint[] m_S = new uint[256];
	}
}
