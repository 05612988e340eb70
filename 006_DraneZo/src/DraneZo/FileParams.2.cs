/*
 * Exposes a file specification's parameter dictionary as typed properties that read and write
 * entries by key name. Both constructors only set the shared parameters field that every property
 * goes through. Absent entries give defaults: -1 for Size, DateTime.MinValue for the dates, and
 * null for CheckSum when reading fails.
 */
namespace DraneZo
{
	/// <summary>
	/// File specification
	/// </summary>
	public sealed class FileParams
	{
		internal INamedObjectCollection parameters;

        internal FileParams(INamedObjectCollection baseDictionary)
        {
            parameters = baseDictionary;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileParams"/> class.
        /// </summary>
        /// <param name="spec">File specification</param>
		public FileParams(FileSpecification spec)
		{
			// Rejects a specification with no underlying element before the dictionary wrapper is
			// built over it.
			if (spec.getBasedElement() == null)
			{
				throw new System.Exception("File specification was not loaded");
			}
            parameters = new PdfDictionary((INodeBase)spec.getBasedElement());
		}

		/// <summary>
		/// File size
		/// </summary>
        public int Size
        {
            // Passes -1 as the fallback value for the Size entry.
            get { return DictionaryHelper.GetInt(parameters, "Size", -1); }
        }

        internal void SetSize(int value)
        {
            INumericValue size = PdfObjectFactory.CreateInteger(value);
            parameters.SetElement("Size", (IDocumentObject)size);
        }

		/// <summary>
		/// Creation date
		/// </summary>
		public System.DateTime CreationDate
		{
			get 
			{
				if (parameters.ContainsKey("CreationDate"))
				{
					return PdfObjectFactory.ConvertDate((IDocumentNode)parameters.GetElement("CreationDate")).GetTag();
				}
				return System.DateTime.MinValue;
			}
			set
			{
				// A new string node is created for the dictionary, filled with the converted date,
				// then stored under the key.
				IDocumentNode date = new PdfString((INodeBase)parameters);
				PdfObjectFactory.ConvertDate(value, date);
				parameters.SetElement("CreationDate", (IDocumentObject)date);
			}
		}

		/// <summary>
		/// Modification date
		/// </summary>
		public System.DateTime ModDate
		{
			get 
			{
				if (parameters.ContainsKey("ModDate"))
				{
					return PdfObjectFactory.ConvertDate((IDocumentNode)parameters.GetElement("ModDate")).GetTag();
				}
				else
				{
					return System.DateTime.MinValue;
				}
			}
			set
			{
				IDocumentNode date = new PdfString((INodeBase)parameters);
				PdfObjectFactory.ConvertDate(value, date);
				parameters.SetElement("ModDate", (IDocumentObject)date);
			}
		}

		/// <summary>
		/// Checksum of file for checking file correction
		/// </summary>
		public string CheckSum
		{
			get
			{
				try
				{
					// Any exception from the lookup or the hex conversion is swallowed, so a
					// missing or unreadable entry yields null.
					return DictionaryHelper.ToHexString(DictionaryHelper.GetString(parameters, "CheckSum"));
				}
				catch (System.Exception)
				{
				}
				return null;
			}
		}
	}
}
