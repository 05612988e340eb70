/*
 * Holds two integers and serializes them as two little-endian 32-bit values, First then Second.
 */
using System.IO;
namespace Aspose.Diagram
{
	internal sealed class IndexPair
	{
		internal int First;
		internal int Second;
		internal IndexPair(int e, int f)
		{
			this.First = e;
			this.Second = f;
		}
		internal IndexPair(BinaryReader e)
		{
			this.First = e.ReadInt32();
			this.Second = e.ReadInt32();
		}
		/// <summary>
		/// The write order must match the order the reading constructor uses.
		/// </summary>
		internal void Write(BinaryWriter e)
		{
			e.Write(this.First);
			e.Write(this.Second);
		}
	}
}
