using System;
using System.Collections;
using System.Xml;
using System.Text;

using PdfModel;
using DorroNix;

namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Annotation representing a freehand "scribble" composed of one or more polylines.
	/// PDF 1.3
	/// </summary>
	public sealed class InkAnnotation : MarkupAnnotation
	{

		#region Methods

		/// <summary>
		/// Writes an "ink" element with an "inklist" child holding one "gesture" element per
		/// stroke. Throws when the annotation has no InkList entry, because the format requires it.
		/// </summary>
		internal override void WriteXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("ink");
			WriteXfdfAttributes(xmlWriter);

			// The border is written only when a BS entry exists, so a default border is not added
			// to the output.
			if(this.GetEngineDictionary().ContainsKey("BS"))
			{
				this.Border.WriteXfdf(xmlWriter);
			}

			if(this.GetEngineDictionary().ContainsKey("InkList"))
			{
			xmlWriter.WriteStartElement("inklist");
			foreach(object gesture in this.InkList)
			{
				xmlWriter.WriteStartElement("gesture");

				StringBuilder sb=new StringBuilder();
				foreach(Point pt in (Point[])gesture)
				{
					sb.AppendFormat(invariantCulture, "{0},{1};", pt.X, pt.Y);
				}
				// Drops the trailing ';' from the last point. For example, "1,2;3,4;" becomes
				// "1,2;3,4". A gesture with no points leaves nothing to drop.
				if (sb.Length > 0)
					sb.Remove(sb.Length-1, 1);

				xmlWriter.WriteString(sb.ToString());

				xmlWriter.WriteEndElement();
			}
			}
			else
				throw new ApplicationException(message1);
	
			// This closes "inklist". It is reached only after the element was opened, because the
			// else branch throws.
			xmlWriter.WriteEndElement(); // inklist
			
			WriteXfdfElements(xmlWriter);

			xmlWriter.WriteEndElement(); // ink
		}

		/// <summary>
		/// Reads the format that WriteXml produces. Each gesture text is split on ';' into points
		/// and each point on ',' into X and Y, using invariant culture.
		/// </summary>
		internal override void ReadXml(XmlReader xmlReader)
		{
			ReadXfdfAttributes(xmlReader);

			this.Border = new Border(this);
			this.Border.ReadXfdf(xmlReader);

			Hashtable elements = XfdfReader.GetElements(xmlReader);
			
			IList inkList;

			if(elements.ContainsKey("inklist"))
			{
				XmlTextReader inklistReader=new XmlTextReader(new System.IO.StringReader((string)elements["inklist"]));
				inklistReader.XmlResolver=null;
				// The first Read positions on the "inklist" root, so the loop below sees only its
				// children.
				inklistReader.Read(); // ignore root tag

				inkList= new ArrayList();

				while(inklistReader.Read())
				{
					if(inklistReader.NodeType==XmlNodeType.Element && inklistReader.Name=="gesture")
					{
						string[] pointStrings=inklistReader.ReadString().Split(';');
						Point[] gesture=new Point[pointStrings.Length];

						for(int j=0; j<pointStrings.Length; j++)
						{
							string[] coords=pointStrings[j].Split(',');
							gesture[j]=new Point(Double.Parse(coords[0], invariantCulture), Double.Parse(coords[1], invariantCulture));
						}
						inkList.Add(gesture);
					}
				}
			}
			else
				throw new ApplicationException("Required attribute is absent in XFDF stream");
			
			// The setter is called only after every gesture has parsed, so a malformed point
			// leaves the existing InkList entry untouched.
			this.InkList=inkList;

			ReadXfdfElements(elements);
		}

		#endregion Methods

		#region Visitor pattern

		public override void Accept(AnnotationSelector visitor)
		{
			visitor.Visit(this);
		}

		#endregion Visitor pattern

		#region Annotation Construction

		internal InkAnnotation(IAnnotationDictionary dict, Document doc) : base(dict, doc) {}

		/// <summary>
		/// Construct annotation with desired Rectangle
		/// </summary>
		public InkAnnotation(Page page, Rectangle rect, IList inkList) : base(page, rect)
		{
			this.GetEngineDictionary().Add("Subtype", new PdfName("Ink"));
			this.InkList=inkList;
		}

		#endregion Annotation Construction

		#region Properties

			/// <value>
		/// An array of n-tuples representing the individual gestures drawn as part of freehand ink annotation. <br/>
		/// Each n-tuple comprises a sequence of pairs of coordinates (x1 y1 x2 y2...) defining a single gesture.
		///  An individual gesture is approximated by a cubic B-spline curve with Bezier control points computed based on the specified (x, y) coordinates. <br/>
		/// The author of a PDF document should specify these coordinates explicitly (to minimize the space required) <br/>
		/// 
		/// Type of <code>values</code> elements is <code>Point</code>
		/// </value>
		public IList InkList
		{
			// Rebuilds gestures from flat number arrays. Any failure, including a missing entry,
			// yields null rather than an exception.
			get
			{
				try
				{
					ArrayList list=new ArrayList();

					IPdfArray array=GetEngineDictionary()["InkList"].GetArray();
					foreach(IPdfValue element in array)
					{
						IPdfArray inkListSet=element.GetArray();
						// Numbers are paired as X and Y. An odd trailing number is dropped, so
						// five numbers give two points.
						int coordinatesCount=inkListSet.Count / 2;

						Point[] gesture=new Point[coordinatesCount];

						for(int i=0; i<coordinatesCount; i++)
						{
							gesture[i]=new Point(
								inkListSet[2*i].GetNumber().DoubleValue(),
								inkListSet[2*i+1].GetNumber().DoubleValue());
						}
						list.Add(gesture);
					}

					return list;
				}
				catch(Exception)
				{
					return null;
				}
			}
			set
			{
				// A null value is ignored and the stored InkList stays as it was.
				if(value!=null)
				{
					IPdfArray rootArray=new PdfArray((IPdfContext)GetEngineDictionary());

					foreach(object gesture in value)
					{
						IPdfArray gestureArray=new PdfArray((IPdfContext)GetEngineDictionary());
						foreach(Point pt in (Point[])gesture)
						{
							gestureArray.Add(new PdfNumber(pt.X));
							gestureArray.Add(new PdfNumber(pt.Y));
						}
						rootArray.Add(gestureArray);
					}
					
					GetEngineDictionary()["InkList"]=rootArray;
				}
			}
		}
		#endregion Properties
	}
}
