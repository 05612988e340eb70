/*
 * Pairs a DigestInfo with an IResolver and turns its certificate entries into DigestAlgorithmEntry
 * objects that share that resolver. Constructors and Create given no resolver use
 * FormatRegistry.Instance.
 */
namespace Aspose.Cells
{
	internal sealed class DigestInfoWrapper
	{
		private readonly DigestInfo digestInfo;

		private readonly IResolver finder;

		public DigestInfoWrapper(Aspose.Cells.DigestInfo info) : this(info, (Aspose.Cells.IResolver)FormatRegistry.Instance)
		{
		}

		[System.Obsolete("Use constructor taking 'IDigestAlgorithmFinder' instead")]
		public DigestInfoWrapper(Aspose.Cells.DigestInfo info, Aspose.Cells.ThemeResolver finder) : this(info, (Aspose.Cells.IResolver)finder)
		{
		}

		public DigestInfoWrapper(Aspose.Cells.DigestInfo info, Aspose.Cells.IResolver finder)
		{
			this.digestInfo = info;
			this.finder = finder;
		}

		public static DigestInfoWrapper Create(Aspose.Cells.SignerInfo signer)
		{
			return CreateWithFinder(signer, (Aspose.Cells.IResolver)FormatRegistry.Instance);
		}

		/// <summary>
		/// Throws ArgumentException naming the value when signer.ajtq() fails IsValidSize, which
		/// accepts only 24. The DigestInfo comes from DigestInfo.acav applied to signer.ajtp().
		/// </summary>
		public static Aspose.Cells.DigestInfoWrapper CreateWithFinder(Aspose.Cells.SignerInfo signer, Aspose.Cells.IResolver finder)
		{
			int hashAlgorithm = signer.ajtq();
			if (!IsValidSize(hashAlgorithm))
			{
				throw new System.ArgumentException("Not supported hash algorithm: " + hashAlgorithm.ToString());
			}
			return new Aspose.Cells.DigestInfoWrapper(Aspose.Cells.DigestInfo.acav(signer.ajtp()), finder);
		}

		public static bool IsValidSize(int size)
		{
			return 24 == (size);
		}

		public Aspose.Cells.DigestInfo GetDigestInfo()
		{
			return this.digestInfo;
		}

		/// <summary>
		/// Builds a new array on each call, converting every entry from acax() through CreateEntry.
		/// </summary>
		public Aspose.Cells.DigestAlgorithmEntry[] GetDigests()
		{
			return System.Array.ConvertAll(this.digestInfo.acax(), new System.Converter<Aspose.Cells.CertificateEntry, Aspose.Cells.DigestAlgorithmEntry>(this.CreateEntry));
		}

		private Aspose.Cells.DigestAlgorithmEntry CreateEntry(Aspose.Cells.CertificateEntry entry)
		{
			return new Aspose.Cells.DigestAlgorithmEntry(this.finder, entry);
		}
	}
}
