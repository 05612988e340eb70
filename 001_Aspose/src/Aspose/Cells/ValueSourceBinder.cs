/*
 * Keeps key parameters converted by Bind. ItemCount reports the size of their curve and WriteData
 * writes through AlternateAlgorithm; both need Bind to have run, since domain is null before that.
 */
using System;
using System.IO;

namespace Aspose.Cells
{
	internal sealed class ValueSourceBinder : BaseWriter
	{
		private EcDomain domain;

		public void Bind(CipherParameters parameters)
		{
			// A conversion result that is not an EcDomain, including null, raises
			// ArgumentException and keeps the previous domain.
			EcDomain converted = KeyConverter2.Convert(parameters) as EcDomain;
			if (converted == null)
			{
				throw new ArgumentException(StringTable.Get(-301817372L));
			}
			domain = converted;
		}

		public int ItemCount()
		{
			return domain.GetParameters().GetCurve().GetSize();
		}

		public void WriteData(CipherParameters parameters, byte[] output, int offset)
		{
			// parameters must be a NamedReference, or the cast throws InvalidCastException.
			AlternateAlgorithm.Create(domain, (NamedReference)(object)parameters).Write(output, offset);
		}
	}
}
