/*
 * Maps string names to appointment values kept in a name-keyed store. A read looks up the stored
 * object and converts either a nested entry or the object itself. A write wraps the converted
 * destination in a new dictionary object, numbered from the document's object table, and stores it
 * under the name. Count and Names read the same store.
 */
using DraneZo;
using DraneZo.Annotations;

internal sealed class AnnotationCollection4 : INamedDestinationCollection
{
	private Document document;

	private TextValueConverter destinations;

	public AnnotationCollection4(Document a, TextValueConverter b)
	{
		destinations = b;
		document = a;
	}

	public IAppointment this[string index]
	{
		get
		{
			IStreamObject a = destinations.Lookup(index);
			if (a != null)
			{
				// The setter stores the destination under this key inside its wrapper dictionary,
				// so this key is tried before the object is converted directly.
				if (a.GetDictionary() != null && a.GetDictionary()[StringDecoder2.GetString(1580717241)] != null)
				{
					return DestinationConverter.ToAppointment(a.GetDictionary()[StringDecoder2.GetString(1580717241)]);
				}

				if (a.GetSdl() != null)
				{
					return DestinationConverter.ToAppointment(a);
				}
			}

			return null;
		}

		set
		{
			new DictionaryNode((DocumentContext)document.rawDocument.GetDocumentNode());
			IDocumentNode c = document.rawDocument.GetDocumentNode();
			IStreamObject a = DestinationConverter.ToDestination((DocumentContext)c, value);
			INamedValueMap b = new DictionaryNode((DocumentContext)c);
			b.AddChild(StringDecoder2.GetString(1580717241), a);
			b.AddChild(StringDecoder2.GetString(1580566002), (IStreamObject)new PathReference(StringDecoder2.GetString(1581203928)));
			// Each assignment allocates a fresh object number, so setting the same name twice
			// builds a second object.
			LazyPdfObject f = new LazyPdfObject((DocumentContext)c, c.GetObjectTable().AllocateNumber(), 0, (IStreamObject)b);
			IChannelState g = f;
			destinations.AddValue(index, g);
		}
	}

	public int Count
	{
		get
		{
			return destinations.CountEntries();
		}
	}

	public void Remove(string name)
	{
		destinations.Contains(name);
	}

	public void Add(string name, IAppointment appointment)
	{
		this[name] = appointment;
	}

	public string[] Names
	{
		get
		{
			DefaultValueDictionary<string, IStreamObject> b = destinations.ToDictionary();
			string[] a = new string[b.Count];
			b.Keys.CopyTo(a, 0);
			return a;
		}
	}
}
