/*
 * Fills the three tables of CipherBase from the ASCII bytes of the given text and its reverse,
 * combined with rows of CipherTables.Matrix. Its three Transform methods then mix those tables
 * with the matrix, each in a different way. CreateInstance returns a new instance of this class so
 * the base type can create one for another text.
 */
using System;
using System.CodeDom.Compiler;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Serialization;

namespace GalnoRas.Merger
{
	internal sealed class StringTransform : CipherBase
	{
		internal StringTransform(string text) : base(text)
		{
			// Encoding.ASCII turns any character above 127 into '?', so such characters all give
			// the same byte.
			byte[] bytes = Encoding.ASCII.GetBytes(text);
			byte[] array = Encoding.ASCII.GetBytes(text);
			Array.Reverse(array, 0, array.Length);
			// The text must be at least as long as FirstTable, or bytes[i] and array[i] go past
			// the end and throw. Results are cast to byte, so a sum above 255 wraps; for example,
			// a matrix value of 250 plus 65 / 2 = 32 stores 26.
			for (int i = 0; i < this.FirstTable().Length; i++)
			{
				this.FirstTable()[i] = (byte)((int)CipherTables.Matrix[0, i] + (int)bytes[i] / 2);
				this.SecondTable()[i] = (byte)((int)CipherTables.Matrix[1, i] | (int)array[i] / 3);
				this.ThirdTable()[i] = (byte)((int)CipherTables.Matrix[2, i] | (int)bytes[i] / 4);
			}
		}

		/// <summary>
		/// XORs the table byte at index with the character at that position in the text, so index
		/// must be valid for both.
		/// </summary>
		internal override char TransformFirst(string text, int index)
		{
			return (char)(this.FirstTable()[index] ^ text[index]);
		}

		internal override char TransformSecond(string text, int index)
		{
			// The subtraction binds tighter than |, so the matrix value minus 15 is computed first
			// and then ORed with the table byte. The text argument is not used.
			return (char)(this.SecondTable()[index] | CipherTables.Matrix[1, index] - 15);
		}

		internal override char TransformThird(string text, int index)
		{
			char result = '0';
			// The multiplication branch is taken at indexes 0, 3, 6 and so on, and the OR branch
			// at every other index. The char cast keeps only the low 16 bits of the product.
			if (index % 3 == 0)
			{
				result = (char)(this.ThirdTable()[index] * CipherTables.Matrix[0, index] / 2);
			}
			else
			{
				result = (char)(this.ThirdTable()[index] | CipherTables.Matrix[1, index] / 3);
			}
			return result;
		}

		internal override CipherBase CreateInstance(string text)
		{
			return new StringTransform(text);
		}
	}
}
