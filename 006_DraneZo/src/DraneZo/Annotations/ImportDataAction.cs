namespace DraneZo.Annotations
{
	/// <summary>
	/// The action's data consists of one or more KVP pairs that is imported in into the
	/// target document.
	/// </summary>
	public class ImportDataAction : PdfAction
	{
		/// <summary>
		/// Cached after the first read, so later changes made directly to the dictionary are not
		/// seen.
		/// </summary>
		private FileSpecification data;

		/// <summary>
		/// Initializes a new instance of the <see cref="ImportDataAction"/> class.
		/// </summary>
		/// <param name="dictionary">The action's dictionary.</param>
		internal ImportDataAction(INamedValueMap dictionary)
		{
			SetDictionary(dictionary);
		}

		/// <summary>
		/// Gets or sets the file specification which contains data to import.
		/// </summary>
		public FileSpecification Data
		{
			get
			{
				// The entry is used only when it resolves to a dictionary; any other form of entry
				// returns null.
				if (data == null && GetDictionary().ContainsKey(MessageLookup.GetString(1580565794)) && GetDictionary()[MessageLookup.GetString(1580565794)].AsDictionary() != null)
				{
					data = new FileSpecification((IStreamObject)GetDictionary()[MessageLookup.GetString(1580565794)].AsDictionary());
				}

				return data;
			}

			set
			{
				data = value;
				// The cache is updated even when there is no dictionary to write to. A null value
				// throws once a dictionary exists.
				if (GetDictionary() != null)
				{
					GetDictionary().AsDictionary().AddChild(MessageLookup.GetString(1580565794), value.ToPdfObject(GetDictionary()));
				}
			}
		}
	}
}
