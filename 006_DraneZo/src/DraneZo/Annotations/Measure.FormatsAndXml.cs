/*
 * Wraps a measure dictionary so that callers can read and write a scale ratio, an origin point, a
 * factor and six lists of number formats as typed properties, and copies part of that state to and
 * from XML. Every property reads from and writes to the single dictionary returned by GetValueMap.
 * Getters tolerate a null dictionary or a missing key and return null or a default. Most setters
 * assume the dictionary exists. WriteXml and ReadXml handle only the scale ratio and the area,
 * distance, X and Y format lists.
 */
using System;
using System.Xml;

namespace DraneZo.Annotations
{
	///<summary>Represents a measure annotation</summary>
	public partial class Measure
	{
		#region private

		/// <summary>
		/// Backing dictionary for every property. It is null when the internal constructor receives
		/// null, and getters then return null or their defaults.
		/// </summary>
		private IObjectDictionary measureDictionary;

		/// <summary>
		/// Wraps an existing dictionary as it is, without adding any entries.
		/// </summary>
		internal Measure(IObjectDictionary measure)
		{
			measureDictionary = measure;
		}

		///<summary>Create Measure annotation</summary>
		public Measure(Annotation annotation)
		{
			// A new dictionary is created against the annotation's node, and two name entries are
			// set at once so that a fresh measure carries them before any property is assigned.
			measureDictionary = new PdfDictionaryObject(annotation.GetDocumentNode());
			GetValueMap().SetValue(StringTable2.GetString2(-1499676679), new PdfName(StringTable2.GetString2(-1500217914)));
			GetValueMap().SetValue(StringTable2.GetString2(-1499769950), new PdfName(StringTable2.GetString2(-1500248450)));
		}

		#endregion private

		#region public

		internal IObjectDictionary GetValueMap() => measureDictionary;

		///<summary>Represents the scale ratio for the annotation’s Distance, Area, and Angle values</summary>
		public string ScaleRatio
		{
			get
			{
				// Returns null unless the dictionary exists, holds the key, and its value converts
				// to a string object.
				string result = null;
				if (GetValueMap() != null)
				{
					if (GetValueMap().ContainsKey(StringTable2.GetString2(-1499707980)))
					{
						var val = GetValueMap()[StringTable2.GetString2(-1499707980)];
						if (val != null)
						{
							if (val.ToStringObject() != null)
								result = (string)val.ToStringObject().ExtractString();
						}
					}
				}
				return result;
			}
			set
			{
				// Makes this setter throw ArgumentException when there is no dictionary, instead
				// of failing later on a null reference.
				IsMeasureExists();
				GetValueMap().SetValue(StringTable2.GetString2(-1499707980), new AlternateTextObject(GetValueMap(), value));
			}
		}

		private void IsMeasureExists()
		{
			if (GetValueMap() == null)
				throw new ArgumentException(StringTable2.GetString2(-1500248471));
		}

		///<summary>Represents the X-axis NumberFormat array for the annotation. This is optional and defaults to the Y-axis array.</summary>
		public NumberFormatList XFormat
		{
			get => GetNumberFormatList(StringTable2.GetString2(-1499532355));
			set => SetNumberFormatList(StringTable2.GetString2(-1499532355), value);
		}

		///<summary>Represents the Y-axis NumberFormat array for the annotation</summary>
		public NumberFormatList YFormat
		{
			get => GetNumberFormatList(StringTable2.GetString2(-1499532363));
			set => SetNumberFormatList(StringTable2.GetString2(-1499532363), value);
		}

		///<summary>Represents the distance NumberFormat array for the annotation</summary>
		public NumberFormatList DistanceFormat
		{
			get => GetNumberFormatList(StringTable2.GetString2(-1499685331));
			set => SetNumberFormatList(StringTable2.GetString2(-1499685331), value);
		}

		/// <summary>
		/// Shared by all six format properties. Returns null when the dictionary is missing, the
		/// key is absent or the entry yields no array; otherwise it wraps the stored array in a new
		/// list.
		/// </summary>
		private NumberFormatList GetNumberFormatList(string key)
		{
			NumberFormatList result = null;
			if (GetValueMap() != null)
			{
				if (GetValueMap().ContainsKey(key))
				{
					PdfArray arr = (PdfArray)GetValueMap()[key].GetRange();
					if (arr != null)
						result = new NumberFormatList((PdfArray)arr);
				}
			}

			return result;
		}

		/// <summary>
		/// The value must not be null, because GetValueArray is called on it. Its array replaces
		/// whatever was stored under the key.
		/// </summary>
		private void SetNumberFormatList(string key, NumberFormatList value)
		{
			GetValueMap().SetValue(key, value.GetValueArray());
		}

		///<summary>Represents the area NumberFormat array for the annotation</summary>
		public NumberFormatList AreaFormat
		{
			get => GetNumberFormatList(StringTable2.GetString2(-1499679015));
			set => SetNumberFormatList(StringTable2.GetString2(-1499679015), value);
		}

		///<summary>Represents the angle NumberFormat array for the annotation</summary>
		public NumberFormatList AngleFormat
		{
			get => GetNumberFormatList(StringTable2.GetString2(-1499532387));
			set => SetNumberFormatList(StringTable2.GetString2(-1499532387), value);
		}

		///<summary>Represents the slope NumberFormat array for the annotation</summary>
		public NumberFormatList SlopeFormat
		{
			get => GetNumberFormatList(StringTable2.GetString2(-1499532315));
			set => SetNumberFormatList(StringTable2.GetString2(-1499532315), value);
		}

		///<summary>Represents the point of the user space origin used to compute the coordinates of the point (X,Y) for a measurement as an array of numbers.</summary>
		public Point Origin
		{
			get
			{
				// Needs at least two array entries, read as X then Y: the array [72, 144] gives
				// Point(72, 144), while a one-entry array or a non-numeric entry gives null.
				Point point = null;
				if (GetValueMap() != null)
				{
					if (GetValueMap().ContainsKey(StringTable2.GetString2(-1499532299)))
					{
						PdfArray A = (PdfArray)this.GetValueMap()[StringTable2.GetString2(-1499532299)].GetRange();
						if (A != null)
						{
							if (A.GetCount() > 1)
							{
								IntegerValue2 AX = (IntegerValue2)A[0].ToNumber();
								IntegerValue2 AY = (IntegerValue2)A[1].ToNumber();
								if (AX != null)
								{
									if (AY != null)
										point = new Point(AX.ToDouble(), AY.ToDouble());
								}
							}
						}
					}
				}
				return point;
			}
			set
			{
				// Stores a fresh two-number array built from value.X and value.Y, replacing any
				// earlier origin.
				GetValueMap().SetValue(StringTable2.GetString2(-1499532299),
				new AnnotationReference(this.GetValueMap(),
				new IDocumentNode2[] { new PdfNumberObject(value.X),
					new PdfNumberObject(value.Y)}));
			}
		}

		///<summary>Specifies how much corresponds to 1 unit</summary>
		public double XYFactor
		{
			get
			{
				// A factor that is absent, or whose entry is not a number, reads as 1.
				if (GetValueMap() != null && GetValueMap().ContainsKey(StringTable2.GetString2(-1500248565)) && GetValueMap()[StringTable2.GetString2(-1500248565)].ToNumber() != null)
					return (double)GetValueMap()[StringTable2.GetString2(-1500248565)].ToNumber().ToDouble();
				return 1;
			}
			set
			{
				GetValueMap().SetValue(StringTable2.GetString2(-1500248565), new PdfNumberObject(value));
			}
		}

		internal void WriteXml(System.Xml.XmlWriter writer)
		{
			// The scale ratio is written first because XmlWriter accepts attributes on the current
			// element only before any child element. The format lists follow in a fixed order:
			// area, distance, X, Y.
			if (GetValueMap().ContainsKey(StringTable2.GetString2(-1499707980)))
				writer.WriteAttributeString(StringTable2.GetString2(-1500248571), ScaleRatio);

			if (GetValueMap().ContainsKey(StringTable2.GetString2(-1499679015)))
			{
				writer.WriteStartElement(StringTable2.GetString2(-1500248521));
				AreaFormat.WriteXml(writer);
				writer.WriteEndElement();
			}

			if (GetValueMap().ContainsKey(StringTable2.GetString2(-1499685331)))
			{
				writer.WriteStartElement(StringTable2.GetString2(-1500248615));
				DistanceFormat.WriteXml(writer);
				writer.WriteEndElement();
			}

			if (GetValueMap().ContainsKey(StringTable2.GetString2(-1499532355)))
			{
				writer.WriteStartElement(StringTable2.GetString2(-1500248625));
				XFormat.WriteXml(writer);
				writer.WriteEndElement();
			}

			if (GetValueMap().ContainsKey(StringTable2.GetString2(-1499532363)))
			{
				writer.WriteStartElement(StringTable2.GetString2(-1500248580));
				YFormat.WriteXml(writer);
				writer.WriteEndElement();
			}
		}

		internal void ReadXml(System.Xml.XmlReader reader)
		{
			// Depth and IsEmptyElement are captured before MoveToAttribute, because that call
			// moves the reader onto an attribute node, where IsEmptyElement is false and the depth
			// differs.
			int depth = reader.Depth;
			bool isEmpty = reader.IsEmptyElement;
			if (reader.MoveToAttribute(StringTable2.GetString2(-1500248571)))
				ScaleRatio = reader.GetAttribute(StringTable2.GetString2(-1500248571));

			// Reading stops at the measure's own end element, so following nodes are left to the
			// caller.
			if (isEmpty)
				return;
			while (reader.Read())
			{
				// An end element at the captured depth is the measure's own closing tag.
				if (reader.NodeType == XmlNodeType.EndElement && reader.Depth == depth)
					break;
				if (reader.NodeType == XmlNodeType.Element)
				{
					// Each recognised child replaces the stored list. An empty list is stored
					// under its key first, and then its ReadXml appends one format per nested
					// entry. Unrecognised elements are passed over, and the loop keeps reading.
					if (reader.Name == StringTable2.GetString2(-1500248521))
					{
						AreaFormat = new NumberFormatList(this);
						AreaFormat.ReadXml(reader, this);
					}

					if (reader.Name == StringTable2.GetString2(-1500248615))
					{
						DistanceFormat = new NumberFormatList(this);
						DistanceFormat.ReadXml(reader, this);
					}

					if (reader.Name == StringTable2.GetString2(-1500248625))
					{
						XFormat = new NumberFormatList(this);
						XFormat.ReadXml(reader, this);
					}

					if (reader.Name == StringTable2.GetString2(-1500248580))
					{
						YFormat = new NumberFormatList(this);
						YFormat.ReadXml(reader, this);
					}
				}
			}
		}

		#endregion public
	}
}
