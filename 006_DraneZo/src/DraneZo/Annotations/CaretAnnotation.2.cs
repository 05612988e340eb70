/*
 * Handles a caret markup annotation and its XFDF form. Writing emits a "caret" element with the
 * common markup attributes, then "frame" from Rect and "symbol" from Sy when those keys exist,
 * then the child elements. Reading applies the same attributes in the same order through the Frame
 * and Symbol setters. Both properties read and write the annotation dictionary directly rather
 * than a cached value.
 */
using System;
using System.Xml;

namespace DraneZo.Annotations
{
    public sealed class CaretAnnotation : MarkupAnnotation
    {
        #region private methods

        internal override void WriteXfdf(XmlWriter writer)
        {
            writer.WriteStartElement("caret");
            this.WriteXfdfAttributes(writer);

            // Frame and symbol are written only when their keys exist, so an annotation without
            // Rect or Sy gets no such attribute.
            if (GetEngineDictionary().Contains("Rect")) writer.WriteAttributeString("frame", Frame.ToString());
            if (GetEngineDictionary().Contains("Sy")) writer.WriteAttributeString("symbol", CaretSymbolConverter.ToXfdfName(Symbol));

            WriteXfdfElements(writer);
            writer.WriteEndElement();
        }

        internal override void ReadXfdf(XmlReader reader)
        {
            ReadXfdfAttributes(reader);

            if (reader.MoveToAttribute("frame"))
                Frame = Rectangle.Parse(reader.GetAttribute("frame"));

            if (reader.MoveToAttribute("symbol"))
                Symbol = CaretSymbolConverter.FromName(reader.GetAttribute("symbol"));

            // Child elements are read last, after every attribute of the current element has been
            // consumed.
            ReadXfdfElements(XfdfReader.GetElements(reader));
        }

        #endregion private methods

        public override AnnotationType AnnotationType => AnnotationType.Caret;

        public Rectangle Frame
        {
            get
            {
                // Rect is read as left, bottom, right, top; any failure, such as a missing key or
                // fewer than four numbers, returns Rectangle.Trivial instead of throwing.
                try
                {
                    var array = GetEngineDictionary()["Rect"].AsArray();
                    double left = (double)array[0].AsNumber().GetDouble();
                    double bottom = array[1].AsNumber().GetDouble();
                    double right = array[2].AsNumber().GetDouble();
                    double top = array[3].AsNumber().GetDouble();

                    return new Rectangle(left, bottom, right, top, true);
                }
                catch (Exception)
                {
                    return Rectangle.Trivial;
                }
            }
            set
            {
                GetEngineDictionary().Set("Rect", (PdfObject)value.ToPdfArray((INodeContainer)GetEngineDictionary()));
            }
        }

        public CaretSymbol Symbol
        {
            get
            {
                // Reads Sy as text on every access and maps it through CaretSymbolConverter.
                return CaretSymbolConverter.FromName(PdfUtilities.ReadTextItem(GetEngineDictionary(), "Sy"));
            }
            set
            {
                GetEngineDictionary().Set("Sy", new PdfName(CaretSymbolConverter.ToPdfName(value)));
            }
        }

        /// <summary>
        /// Visitor dispatch: calls the overload of Visit that takes a CaretAnnotation.
        /// </summary>
        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }
    }
}
