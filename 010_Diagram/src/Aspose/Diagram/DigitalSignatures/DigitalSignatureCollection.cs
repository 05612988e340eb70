using System.Collections;

namespace Aspose.Diagram.DigitalSignatures
{
	/// <summary>
	/// Represents collection of digital signatures of password protected projects.
	/// 
	/// </summary>
	public class DigitalSignatureCollection : IEnumerable
	{
		/// <summary>
		/// Holds entries as object; Add accepts null and duplicates without checking.
		/// </summary>
		private ArrayList signatures;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DigitalSignatureCollection"/> class.
		/// 
		/// </summary>
		public DigitalSignatureCollection()
		{
			this.signatures = new ArrayList();
		}

		/// <summary>
		/// Adds a new digital signature into collection.
		/// 
		/// </summary>
		/// <param name="digitalSignature">The digitalSignature.</param>
		public void Add(DigitalSignature digitalSignature)
		{
			this.signatures.Add(digitalSignature);
		}

		/// <summary>
		/// Gets the enumerator over collection of the digital signatures.
		/// 
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			// Each call wraps the live list, so adding while enumerating affects what the
			// enumerator sees.
			return new SignatureEnumerator(this.signatures);
		}

		/// <summary>
		/// Gets the count of the digital signatures.
		/// </summary>
		internal int GetCount()
		{
			// Counts every entry added, including null and repeated ones.
			return this.signatures.Count;
		}
	}
}
