using System.Xml;

namespace DraneZo.Annotations
{
	public partial class Measure
	{
		///<summary>Represents a setting of the annotation measurment</summary>
		public class NumberFormatList
		{
			private PdfArray formats;

			/// <summary>
			/// Wraps the given array directly, so additions and removals change that array.
			/// </summary>
			internal NumberFormatList(PdfArray value)
			{
				formats = value;
			}

			///<summary>Create NumberFormat list</summary>
			public NumberFormatList(Measure measure)
			{
				// Starts an empty array parented to the measure's dictionary. It is attached only
				// when assigned to one of the measure's format properties.
				formats = new AnnotationReference(measure.GetValueMap());
			}

			internal PdfArray GetValueArray() => formats;

			///<summary>Appends an existing Format to the end of the NumberFormatList.</summary>
			public void Add(NumberFormat value)
			{
				formats.Add(value.GetValueMap());
			}

			///<summary>Inserts an existing Format before the element at a specified index of the AbsoluteDimensionCollection</summary>
			public void Insert(int index, NumberFormat value)
			{
				// Indexes are 1-based: index 1 maps to array position 0.
				formats.Insert(value.GetValueMap(), index - 1);
			}

			///<summary>Removes an existing element at a specified index of the AbsoluteDimensionCollection</summary>
			public void RemoveAt(int index)
			{
				formats.RemoveAt(index - 1);
			}

			///<summary>Gets or sets a specific element in the AbsoluteDimensionCollection</summary>
			public NumberFormat this[int index]
			{
				// Each get returns a new wrapper over the stored dictionary, so edits made through
				// it persist.
				get => new NumberFormat(formats[index - 1].GetCollection());
				set => formats[index - 1] = value.GetValueMap();
			}

			///<summary>Gets the number of items in the this structure</summary>
			public int Count => formats.GetCount();

			internal void WriteXml(System.Xml.XmlWriter writer)
			{
				writer.WriteStartElement(StringTable2.GetString2(-1500248409));
				// Counts from 1 to match the indexer. An empty list writes an empty container
				// element.
				for (var i = 1; i <= Count; i++)
				{
					writer.WriteStartElement(StringTable2.GetString2(-1500248502));
					this[i].WriteXml(writer);
					writer.WriteEndElement();
				};

				writer.WriteEndElement();
			}

			internal void ReadXml(System.Xml.XmlReader reader, Measure annotationMeasure)
			{
				// Format elements are appended in document order. The loop stops on the
				// container's end element, or on the container itself when it is written empty,
				// and leaves the reader positioned there for the caller.
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element && reader.Name == StringTable2.GetString2(-1500248502))
					{
						var numberFormat = new NumberFormat(annotationMeasure);
						numberFormat.ReadXml(reader);
						Add(numberFormat);
					}

					if ((reader.NodeType == XmlNodeType.EndElement || reader.IsEmptyElement) && reader.Name == StringTable2.GetString2(-1500248409))
						break;
				}
			}
		}
	}
}
