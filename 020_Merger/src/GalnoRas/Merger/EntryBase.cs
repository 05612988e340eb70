/*
 * An abstract base with no state, whose subclasses produce one byte for each call to NextByte.
 */
using System.CodeDom.Compiler;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;

namespace GalnoRas.Merger
{
	internal abstract class EntryBase
	{
		protected EntryBase()
		{
		}

		public abstract byte NextByte();
	}
}
