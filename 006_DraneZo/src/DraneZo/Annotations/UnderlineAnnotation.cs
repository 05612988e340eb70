using System;
using System.Xml;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents underline annotation.
    /// </summary>
    /// <seealso cref="DraneZo.Annotations.TextMarkupAnnotation" />
    /// <example>
    /// <para>The following examples shows how to add underline text annotation on a PDF page.</para>
    /// <code lang="c#">
    /// <![CDATA[
    /// Document pdfDocument = new Document(dataDir + "AddingUnderlineAnnotation.pdf");
    ///   Page page = pdfDocument.Pages[1];
    ///
    ///   // Get all the TextFragmentAbsorber object from page of the pdf
    ///   TextFragmentAbsorber absorber = new TextFragmentAbsorber("Facilisi");
    ///   page.Accept(absorber);
    ///
    ///   // Initialize the collection of the TextFragment objects)
    ///   TextFragmentCollection textFragmentCollection = absorber.TextFragments;
    ///   foreach (TextFragment textFragment in textFragmentCollection)
    ///   {
    ///       UnderlineAnnotation underline = new UnderlineAnnotation(page, textFragment.Rectangle);
    ///       underline.Subject = "Text Highlight";
    ///       underline.Title = "XXX";
    ///       underline.Modified = DateTime.Now;
    ///       underline.Color = Color.Gold;
    ///       underline.Opacity = 0.5;
    ///
    ///       // Specify the quadrilateral points
    ///       underline.QuadPoints = new Point[] { new Point(120,180.45), new Point(230.25,180.45), new Point(120,166), new Point(230.25,166) };
    ///       page.Annotations.Add(underline);
    ///   }
    ///   dataDir = dataDir + "AddingUnderlineAnnotation_out.pdf";
    ///   pdfDocument.Save(dataDir);
    /// ]]>
    /// </code>
    /// </example>
    public sealed class UnderlineAnnotation : TextMarkupAnnotation
    {
        #region Overrides of Annotation

        internal override void WriteXfdf(XmlWriter writer)
        {
            // Each annotation is written as one element whose name identifies the underline kind;
            // attributes must be written before child elements, because XmlWriter cannot add
            // attributes once content has started.
            writer.WriteStartElement(StringDecoder2.GetString(1580697638));
            this.WriteXfdfAttributes(writer);
            this.WriteXfdfElements(writer);
            // Closes the element opened above, so the writer is left at the same depth it started
            // at.
            writer.WriteEndElement();
        }

        #endregion

        #region Overrides of Annotation

        /// <summary>
        /// Describes underline annotation creation from  annotation selector side
        /// </summary>
        /// <param name="visitor">Annotation selector object.</param>
        public override void Accept(AnnotationSelector visitor)
        {
            // Double dispatch lets the selector pick its underline overload without a type check.
            visitor.Visit(this);
        }

        /// <summary>
        /// Gets the type of the annotation.
        /// </summary>
        public override AnnotationType AnnotationType => AnnotationType.Underline;

        #endregion
    }
}
