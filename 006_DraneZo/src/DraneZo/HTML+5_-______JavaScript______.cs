/*
 * Holds a list wrapper of table cells, CGM import and load options that carry a page size, and
 * types that read portfolio collection data out of document dictionaries. Collection finds the
 * "CI" dictionary through its document context and caches it, then derives a schema from "S", sort
 * info from "View" and a default entry name from "D". It sorts copies of its file specifications
 * with that sort info. CollectionSchema turns each key other than "Type" into a CollectionField,
 * which reads its settings once in its constructor. CollectionItem flattens an item dictionary
 * into typed values keyed by entry name, which callers read back with a TryGet method per type.
 */
using System;

namespace DraneZo
{
    public sealed class Cells : System.Collections.Generic.IEnumerable<Cell>, System.Collections.IEnumerable
    {
        /// <summary>
        /// Backing store: every Add overload ends in Add(Cell), so enumeration order is insertion
        /// order unless Insert is used.
        /// </summary>
        private System.Collections.Generic.List<Cell> list = new System.Collections.Generic.List<Cell>();

        public Cells()
        {
        }

        /// <summary>
        /// Creates an empty cell, appends it and returns it so the caller can fill it in place.
        /// </summary>
        public Cell Add()
        {
            Cell result = new Cell();
            Add(result);
            return result;
        }

        public Cell Add(string text, DraneZo.Text.TextState ts)
        {
            Cell result = new Cell();
            DraneZo.Text.TextFragment textFragment = new DraneZo.Text.TextFragment(text);
            // The given state is applied onto the fragment's own TextState rather than assigned to
            // it, so the fragment keeps its own state object.
            textFragment.TextState.ApplyChangesFrom(ts);
            result.Paragraphs.Add(textFragment);
            Add(result);
            return result;
        }

        /// <summary>
        /// Same as the formatted overload, but the fragment keeps its default text state.
        /// </summary>
        public Cell Add(string text)
        {
            Cell result = new Cell();
            result.Paragraphs.Add(new DraneZo.Text.TextFragment(text));
            Add(result);
            return result;
        }

        public void Add(Cell cell)
        {
            list.Add(cell);
        }

        public void RemoveRange(int index, int count)
        {
            // List<T>.RemoveRange throws ArgumentOutOfRangeException for a negative index or count
            // and ArgumentException when index plus count exceeds Count.
            list.RemoveRange(index, count);
        }

        [Obsolete("Remove(Cell cell) method should be used instead.")]
        public void Remove(object obj)
        {
            // The cast throws InvalidCastException for any non-null argument that is not a Cell.
            list.Remove((Cell)obj);
        }

        public void Remove(Cell cell)
        {
            // Removes only the first matching cell; the bool from List.Remove is dropped, so an
            // absent cell is ignored without notice.
            list.Remove(cell);
        }

        public void Insert(int index, Cell cell)
        {
            // An index equal to Count appends; anything beyond it throws
            // ArgumentOutOfRangeException.
            list.Insert(index, cell);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // Both enumerators come from the same list, so adding or removing cells during a
            // foreach makes the next MoveNext throw InvalidOperationException.
            return list.GetEnumerator();
        }

        public System.Collections.Generic.IEnumerator<Cell> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        public void Dispose()
        {
        }

        public int Count
        {
            get
            {
                return list.Count;
            }
        }

        /// <summary>
        /// Valid indexes are 0 to Count-1; the setter replaces an existing cell and cannot append.
        /// </summary>
        public Cell this[int index]
        {
            get
            {
                return list[index];
            }
            set
            {
                list[index] = value;
            }
        }
    }

    /// <summary>
    /// Import options tied to the CGM format through the base constructor, adding a settable page
    /// size.
    /// </summary>
    public class CgmImportOptions : ImportOptions
    {
        private System.Drawing.SizeF pageSize;

        public CgmImportOptions()
            : base(DraneZo.ImportFormat.Cgm)
        {
            // Width 2480 and height 3508: height exceeds width, so the default is portrait; no
            // unit is stated here.
            pageSize = new System.Drawing.SizeF(2480f, 3508f);
        }

        // Gets or sets cgm image PageSize - default value is A4 size.
        public System.Drawing.SizeF PageSize
        {
            get
            {
                return pageSize;
            }
            set
            {
                // Any size is accepted, including zero or negative values.
                pageSize = value;
            }
        }
    }

    public sealed class CgmLoadOptions : LoadOptions
    {
        private System.Drawing.SizeF pageSize;
        /// <summary>
        /// Starts true, and neither constructor below changes it.
        /// </summary>
        internal bool useDefaultSize = true;

        /// <summary>
        /// pageSize is left at default(SizeF), which is 0 by 0.
        /// </summary>
        public CgmLoadOptions()
        {
            loadFormat = DraneZo.LoadFormat.CGM;
        }

        public CgmLoadOptions(System.Drawing.SizeF pageSize)
        {
            loadFormat = DraneZo.LoadFormat.CGM;
            this.pageSize = pageSize;
        }

        /// <summary>
        /// Read-only: the page size can only be given through the constructor.
        /// </summary>
        public System.Drawing.SizeF PageSize
        {
            get
            {
                return pageSize;
            }
        }
    }

    public class Collection : EmbeddedFileCollection
    {
        private CollectionSchema schema;
        private CollectionSortInfo sortInfo;
        /// <summary>
        /// Cached "CI" dictionary; stays null until a lookup finds that key.
        /// </summary>
        private IDocumentCollection schemeAndViewDictionary;

        public CollectionSchema Schema
        {
            get
            {
                // Built on first access and cached: if "CI" or its "S" entry is missing, an empty
                // schema is cached, and keys added later are not picked up.
                if (schema == null)
                {
                    if (SchemaAndViewDictionary != null && SchemaAndViewDictionary.ContainsKey("S"))
                    {
                        schema = new CollectionSchema(SchemaAndViewDictionary["S"].Dictionary());
                    }
                    else
                    {
                        schema = new CollectionSchema();
                    }
                }
                return schema;
            }
        }

        internal CollectionSortInfo GetSortInfo()
        {
            // Same lazy pattern as Schema, using the "View" entry; a missing entry caches a
            // default CollectionSortInfo.
            if (sortInfo != null)
            {
                return sortInfo;
            }
            if (SchemaAndViewDictionary != null && SchemaAndViewDictionary.ContainsKey("View"))
            {
                sortInfo = new CollectionSortInfo(SchemaAndViewDictionary["View"].Dictionary());
            }
            else
            {
                sortInfo = new CollectionSortInfo();
            }
            return sortInfo;
        }

        private IDocumentCollection SchemaAndViewDictionary
        {
            get
            {
                // Only a found dictionary is cached, so while "CI" is absent every access queries
                // GetCollections() again and returns null.
                if (schemeAndViewDictionary == null && DocumentContext.GetCollections().Dictionary().ContainsKey("CI"))
                {
                    schemeAndViewDictionary = DocumentContext.GetCollections().Dictionary()["CI"].Dictionary();
                }
                return schemeAndViewDictionary;
            }
        }

        public string DefaultEntry
        {
            get
            {
                // Not cached: read on each call, and null when "CI" or its "D" entry is missing.
                if (SchemaAndViewDictionary != null && SchemaAndViewDictionary.ContainsKey("D"))
                {
                    return SchemaAndViewDictionary["D"].String().ConvertToString();
                }
                return null;
            }
        }

        public System.Collections.Generic.IList<FileSpecification> GetSortedCollection()
        {
            // Sorts a new list copied from this collection, so the collection's own order is left
            // unchanged.
            var sortedCollection = new System.Collections.Generic.List<FileSpecification>(this);
            sortedCollection.Sort(new FileSpecificationComparer(GetSortInfo()));
            return sortedCollection;
        }
    }

    public class CollectionField
    {
        /// <summary>
        /// Source dictionary for this field; every property is read from it once in Init and has no
        /// public setter.
        /// </summary>
        private readonly IDocumentCollection fieldInfo;
        private FieldValueType type;
        private CollectionFieldSubtype subtype;
        private string name;
        private System.Nullable<int> sortOrder;
        private bool isVisible;
        private bool isEditable;

        internal CollectionField(IDocumentCollection fieldInfo)
        {
            this.fieldInfo = fieldInfo;
            // Defaults are set before Init so they survive when "N" or "V" is missing: empty name
            // and visible; isEditable stays false and sortOrder stays null.
            SetName(string.Empty);
            SetIsVisible(true);
            Init();
        }

        /// <summary>
        /// Filed type
        /// </summary>
        public FieldValueType FiledType
        {
            get
            {
                return type;
            }
        }

        private void SetType(FieldValueType type)
        {
            this.type = type;
        }

        /// <summary>
        /// Subtype of the field.
        /// </summary>
        public CollectionFieldSubtype Subtype
        {
            get
            {
                return subtype;
            }
        }

        private void SetSubtype(CollectionFieldSubtype subtype)
        {
            this.subtype = subtype;
        }
        /// <summary>
        /// Name of the field
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
        }

        private void SetName(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Sort order
        /// </summary>
        public System.Nullable<int> Order
        {
            get
            {
                return sortOrder;
            }
        }

        private void SetSortOrder(System.Nullable<int> sortOrder)
        {
            this.sortOrder = sortOrder;
        }

        /// <summary>
        /// Users can view and sort on the field
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return isVisible;
            }
        }

        private void SetIsVisible(bool isVisible)
        {
            this.isVisible = isVisible;
        }

        /// <summary>
        /// Users can edit the field
        /// </summary>
        public bool IsEditable
        {
            get
            {
                return isEditable;
            }
        }

        private void SetIsEditable(bool isEditable)
        {
            this.isEditable = isEditable;
        }

        private void Init()
        {
            // Each key is optional; a missing key leaves the default set by the constructor.
            if (fieldInfo.ContainsKey("N"))
            {
                SetName(fieldInfo["N"].String().GetLabel());
            }

            if (fieldInfo.ContainsKey("O"))
            {
                SetSortOrder(fieldInfo["O"].Number().ToInteger());
            }

            if (fieldInfo.ContainsKey("V"))
            {
                SetIsVisible(fieldInfo["V"].Boolean().GetKey());
            }

            if (fieldInfo.ContainsKey("E"))
            {
                SetIsEditable(fieldInfo["E"].Boolean().GetKey());
            }

            ParseAndSetType();
        }

        private void ParseAndSetType()
        {
            // Subtype is set before type because the type is derived from the Subtype property;
            // without a name-valued "Subtype" entry, the subtype is None and the type keeps its
            // default enum value.
            if (fieldInfo.ContainsKey("Subtype") && fieldInfo["Subtype"].IsName())
            {
                SetSubtype(SubtypeConverter.ToCollectionFieldSubtype(fieldInfo["Subtype"].Name()));
                SetType(SubtypeConverter.ToCollectionFieldType(Subtype));
            }
            else
            {
                SetSubtype(CollectionFieldSubtype.None);
            }
        }
    }

    ///<summary>
    /// Contains Item Data for Set according with Schema
    /// Item data types are strictly mapped to schema data types.
    ///</summary>
    public class CollectionItem
    {
        /// <summary>
        /// Source dictionary; null when the parameterless constructor is used, which leaves
        /// allValues empty so IsEmpty is true.
        /// </summary>
        private readonly IDocumentCollection internalDictionary;
        /// <summary>
        /// Values keyed by entry name, stored as Value&lt;int&gt;, Value&lt;double&gt;,
        /// Value&lt;DateTime&gt; or Value&lt;string&gt;; each TryGet method matches only its exact
        /// type.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, object> allValues = new System.Collections.Generic.Dictionary<string, object>();

        #region PublicStruct
        /// <summary>
        /// Pairs a value with its prefix string; both are fixed at construction.
        /// </summary>
        public class Value<T>
        {
            private readonly string prefix;
            private readonly T data;

            internal Value()
            {
                data = default(T);
                prefix = string.Empty;
            }

            internal Value(string prefix, T value)
            {
                data = value;
                this.prefix = prefix;
            }

            public string Prefix
            {
                get { return prefix; }
            }

            public T Data
            {
                get { return data; }
            }
        }

        #endregion

        internal CollectionItem()
        {
        }

        internal CollectionItem(IDocumentCollection dictionary)
        {
            internalDictionary = dictionary;
            Init();
        }

        private void Init()
        {
            string curretName = string.Empty;
            IDocumentCollection typeDictionary;
            // "Type" is skipped; a dictionary entry gives its prefix from "P" and its data from
            // "D", and yields nothing without "D"; any other entry is stored with an empty prefix.
            foreach (var name in internalDictionary.GetKeys())
            {
                if (name == "Type")
                {
                    continue;
                }
                curretName = name;
                if (internalDictionary[curretName].IsDictionary())
                {
                    typeDictionary = internalDictionary[curretName].Dictionary();
                    string prefix = string.Empty;
                    if (typeDictionary.ContainsKey("P"))
                    {
                        prefix = typeDictionary["P"].String().ConvertToString();
                    }
                    if (typeDictionary.ContainsKey("D"))
                    {
                        SetValue(typeDictionary["D"], curretName, prefix);
                    }
                }
                else
                {
                    SetValue(internalDictionary[curretName], curretName, string.Empty);
                }
            }
        }

        private void SetValue(PdfObject value, string curretName, string prefix)
        {
            // Whole numbers become ints: 3.0 % 1 is 0, giving Value<int> 3, while 2.5 % 1 is 0.5,
            // giving Value<double> 2.5.
            if (value.IsNumber())
            {
                double doubleValue = value.Number().DoubleValue();

                if (NumberHelper.AreEqual(0d, doubleValue % 1d))
                {
                    allValues[curretName] = new Value<int>(prefix, value.Number().ToInteger());
                }
                else
                {
                    allValues[curretName] = new Value<double>(prefix, doubleValue);
                }
            }
            else
            {
                // Strings are tried as PDF dates first, so a string that parses as a date is read
                // only through TryGetDateTimeValue. Values that are neither number nor string
                // store nothing, so their name is missing.
                if (value.IsString())
                {
                    ITextRun stringValue = value.String();
                    DateTime dateValue;
                    if (DateParser.TryPdfDateToDateTime(stringValue, out dateValue))
                    {
                        allValues[curretName] = new Value<DateTime>(prefix, dateValue);
                    }
                    else
                    {
                        var textValue = stringValue.ConvertToString();
                        allValues[curretName] = new Value<string>(prefix, textValue);
                    }
                }
            }
        }

        public bool IsEmpty
        {
            get
            {
                return allValues.Count == 0;
            }
        }


        /// <summary>
        /// True only for entries that produced a stored value, not for every key in the source
        /// dictionary.
        /// </summary>
        public bool HasName(string name)
        {
            return allValues.ContainsKey(name);
        }

        /// <summary>
        /// Gets all possible names of the values.
        /// </summary>
        public System.Collections.Generic.ICollection<string> AllNames
        {
            get
            {
                return allValues.Keys;
            }
        }

        /// <summary>
        /// Returns false with value null when the name is missing or holds another type; a whole
        /// number stored as int makes TryGetDoubleValue return false.
        /// </summary>
        public bool TryGetIntValue(string name, out Value<int> value)
        {
            value = null;
            object genericValue;
            if (!allValues.TryGetValue(name, out genericValue))
            {
                return false;
            }
            value = genericValue as Value<int>;
            if (value != null)
            {
                return true;
            }
            return false;
        }

        public bool TryGetDoubleValue(string name, out Value<double> value)
        {
            value = null;
            object genericValue;
            if (!allValues.TryGetValue(name, out genericValue))
            {
                return false;
            }
            value = genericValue as Value<double>;
            if (value != null)
            {
                return true;
            }
            return false;
        }

        public bool TryGetTextValue(string name, out Value<string> value)
        {
            value = null;
            object genericValue;
            if (!allValues.TryGetValue(name, out genericValue))
            {
                return false;
            }
            value = genericValue as Value<string>;
            if (value != null)
            {
                return true;
            }
            return false;
        }

        public bool TryGetDateTimeValue(string name, out Value<DateTime> value)
        {
            value = null;
            object genericValue;
            if (!allValues.TryGetValue(name, out genericValue))
            {
                return false;
            }
            value = genericValue as Value<DateTime>;
            if (value != null)
            {
                return true;
            }
            return false;
        }
    }

	/// <summary>
	///  This class represents Collections schema for PDF Portfolio
	///  In Collections schema, each item is a description of one or many similar field of the collection items.
	/// </summary>
	public class CollectionSchema
	{
		/// <summary>
		/// Null for the parameterless constructor, so HasName is then false for every name.
		/// </summary>
		private IDocumentCollection internalDictionary;
		private System.Collections.Generic.Dictionary<string, CollectionField> fieldsDictionary = new System.Collections.Generic.Dictionary<string, CollectionField>();

		/// <summary>
		/// Get all possible fields
		/// </summary>
		public System.Collections.Generic.ICollection<CollectionField> AllFields
		{
			get
			{
				return fieldsDictionary.Values;
			}
		}

		/// <summary>
		/// Gets all possible names of the fields.
		/// </summary>
		public System.Collections.Generic.ICollection<string> AllNames
		{
			get
			{
				return fieldsDictionary.Keys;
			}
		}

		internal CollectionSchema()
		{
		}

		internal CollectionSchema(IDocumentCollection dictionary)
		{
			internalDictionary = dictionary;
			if (internalDictionary != null)
			{
				// Every entry except "Type" must hold a dictionary, since CreateField calls
				// Dictionary() on it; a repeated key would overwrite the earlier field.
				foreach (System.Collections.Generic.KeyValuePair<string, PdfObject> item in internalDictionary)
				{
					if (item.Key == "Type")
					{
						continue;
					}
					fieldsDictionary[item.Key] = CreateField(item.Key);
				}
			}
		}

		private CollectionField CreateField(string name)
		{
			return new CollectionField(internalDictionary[name].Dictionary());
		}


		public bool HasName(string name)
		{
			// Checks the raw dictionary, not fieldsDictionary, so HasName("Type") can be true
			// while GetCollectionField("Type") returns null.
			return internalDictionary != null && internalDictionary.ContainsKey(name);
		}

		public CollectionField GetCollectionField(string name)
		{
			CollectionField field;
			// Returns null for a missing name instead of throwing.
			if (fieldsDictionary.TryGetValue(name, out field))
			{
				return field;
			}
			return null;
		}
	}
}
