/*
 * Writes pages, groups, image frames and text fragments as elements through an XmlOutputWriter,
 * using element and attribute names from a string table. The standalone flag decides whether a
 * page opens and closes a whole document or is written as nested elements, and how internal link
 * addresses are formatted. BeginPage must come first: it stores the page number used by link and
 * colour entries recorded with the name resolver. WriteGroup and CloseElement bracket nested
 * content, and EndPage closes what BeginPage opened. Locations and sizes given in inches are
 * multiplied by 72 before writing.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Diagram
{
    /// <summary>
    /// Contains methods that export pages, groups, images and text fragments.
    /// </summary>
    internal sealed class ShapeContentWriter
    {
        //fields

        private bool clipOpened;
        private readonly NameResolver nameResolver;
        private readonly XmlOutputWriter writer;
        private readonly bool standalone;
        /// <summary>
        /// Set by BeginPage and formatted into the colour-style and external-link entries recorded
        /// for this page.
        /// </summary>
        private int pageNumber;

        //constructors

        internal ShapeContentWriter(NameResolver resolver, XmlOutputWriter consumer, bool isStandalone) {
            nameResolver = resolver;
            writer = consumer;
            standalone = isStandalone;
        }

        //methods

        internal void BeginPage(int max, float x, float y) {
            // Stored so that later entries recorded during this page carry its number. It is also
            // formatted into a page attribute below.
            pageNumber = max;
            // A standalone page starts its root element with StartElement. Otherwise the same name
            // goes through WriteString.
            if (standalone) {
                writer.StartElement(StringTable.GetString2(-231367703));
            } else {
                writer.WriteString(StringTable.GetString2(-231367703));
            }
            // These two attributes are written only for standalone output.
            if (standalone) {
                writer.WriteNamedAttribute(StringTable.GetString2(-231420461), StringTable.GetString2(-231367054));
                writer.WriteNamedAttribute(StringTable.GetString2(-231367687), StringTable.GetString2(-231367729));
            }
            writer.WriteNamedAttribute(StringTable.GetString2(-231367839), StringTable.GetString2(-231438245));
            // x and y are converted from inches to pixels.
            writer.WriteValue( StringTable.GetString2(-231455377), PenStyleLookup.InchesToPixels(x));
            writer.WriteValue( StringTable.GetString2(-231455389), PenStyleLookup.InchesToPixels(y));
            writer.WriteNamedAttribute(StringTable.GetString2(-231419173), string.Format(StringTable.GetString2(-231367803), max));
            // The description is emitted as a comment only for standalone output, and only when it
            // has content.
            if ( DataConversionHelper.HasContent( nameResolver.GetOptions().GetDescription() ) && standalone ) {
                writer.GetWriter().WriteComment(
                    string.Format( StringTable.GetString2(-231367781), nameResolver.GetOptions().GetDescription() )
                );
            }
            // Opens the inner content element. The first EndElement in EndPage closes it.
            writer.WriteString( StringTable.GetString2(-231368094) );
            // Shape text is written in points
            TransformMatrix matrix = new TransformMatrix();
            // The scale 1/0.75 turns points into pixels, so 12 points become 16 units.
            matrix.Scale( ( 1 / 0.75f ), ( 1 / 0.75f ), MatrixOrder.Prepend );
            writer.WriteValue(StringTable.GetString2(-231368073), matrix);
        }

        /// <summary>
        /// Closes the inner element. A standalone page then closes the document, while a nested
        /// page closes its outer element.
        /// </summary>
        internal void EndPage() {
            writer.EndElement();
            if (standalone) {
                writer.CloseDocument();
            } else {
                writer.EndElement();
            }
        }

        /// <summary>
        /// Opens a group element but leaves it open. The caller closes it with CloseElement after
        /// writing the children.
        /// </summary>
        internal void WriteGroup(Drawing2 part) {
            writer.WriteString(StringTable.GetString2(-231368094));

            // The link is registered before its address attribute is written, so fully qualified
            // addresses are recorded for this page.
            if ( part.GetHyperlink() != null ) {
                RegisterLink( part.GetHyperlink() );
                writer.WriteNamedAttribute( StringTable.GetString2(-231368099),
                        this.GetLinkAddress( part.GetHyperlink() )
                        );
            }

            if ( part.GetDocument() != null ) {
                writer.WriteValue(StringTable.GetString2(-231368073), part.GetDocument());
            }

            // The path is written only when the part passes ShapeTests.HasRemoteGeometry.
            if (ShapeTests.HasRemoteGeometry(part)) {
                SvgPathBuilder value = new SvgPathBuilder();
                writer.WriteNamedAttribute(StringTable.GetString2(-231368159),
                        value.BuildPath(part.GetFormat(), true)
                    );
            }

        }

        internal void CloseElement() {
            writer.EndElement();
        }

        internal void WriteClip(ShapeGeometry bounds) {
            clipOpened = ShapeXmlSerializer.WriteShape(writer, nameResolver, bounds);
        }

        /// <summary>
        /// Closes only what WriteClip opened. A clip that returned false leaves nothing to close.
        /// </summary>
        internal void EndClip() {
            if (clipOpened) {
                ShapeXmlSerializer.CloseElement((XmlDocumentWriter) writer);
            }
        }

        /// <summary>
        /// Writes an outer element with the image's location and size as a path, an optional mask,
        /// and an inner element holding the image data. Both elements are closed before returning.
        /// </summary>
        internal void WriteImageFrame(EmbeddedImage image) {

            writer.WriteString( StringTable.GetString2(-231368140) );

            if ( image.GetOptions() != null ) {

                RegisterLink( image.GetOptions() );

                writer.WriteNamedAttribute(StringTable.GetString2(-231368099),
                    this.GetLinkAddress( image.GetOptions() )
                    );

            }

            ShapeGeometry imageBounds = ShapeGeometry.FromRectangle( new System.Drawing.RectangleF(
                                image.GetLocation(),
                                image.GetSize()));

            SvgPathBuilder dtmVal = new SvgPathBuilder();

            writer.WriteNamedAttribute(StringTable.GetString2(-231368177),
                dtmVal.BuildPath( imageBounds, false )
                    );

            // A mask is written only when the image has a context to adjust with.
            if ( image.GetContext() != null ) {
                WriteImageMask( image );
            }

            writer.WriteString( StringTable.GetString2(-231368190) );

            System.Drawing.RectangleF bounds;
            System.Drawing.RectangleF bounds2 =
                image.GetBounds();
            // Bounds are converted from inches to points. For example, (1, 2, 3, 0.5) becomes (72,
            // 144, 216, 36).
            bounds = new System.Drawing.RectangleF(
                bounds2.X*72,
                image.GetBounds().Y*72,
                image.GetBounds().Width*72,
                image.GetBounds().Height*72
                );

            SectionWriter.WriteImage( writer,
                nameResolver,
                image.GetImageData(),
                image.GetParent(),
                bounds,
                WrapMode.Clamp,
                null);

            writer.EndElement();

            writer.EndElement();
        }

        /// <summary>
        /// The text is stripped of invalid characters, then filtered by the resolver with the bidi
        /// setting. Nothing at all is written if the result is empty.
        /// </summary>
        internal void WriteTextShape(TextShape fragment, bool allowBiDiReorder) {
            string text = writer.StripInvalidChars(fragment.GetText());

            text = nameResolver.FilterName(fragment.GetTextStyle().Metrics(), text, allowBiDiReorder);

            if (DataConversionHelper.HasContent(text)) {

                // Text beginning with a certain prefix gets another fixed string put in front of
                // it.
                text = text.StartsWith(StringTable.GetString2(-231468006)) ? StringTable.GetString2(-231368174) + text : text;

                writer.WriteString(StringTable.GetString2(-231367957));
                // Coordinates are in inches, and multiplying by 72 gives points.
                writer.WriteValue(StringTable.GetString2(-231367944), ((fragment.GetLocation().X)*72));
                writer.WriteValue(StringTable.GetString2(-231367986), ((fragment.GetLocation().Y)*72));
                writer.WriteNamedAttribute(StringTable.GetString2(-231367972), text);

                // A background colour records a colour-style entry tagged with the current page
                // number.
                if (fragment.GetBackColor() != ArgbColor.Empty)
                    nameResolver.AddEntry(ExportEntryKind.ColorStyle, string.Format(StringTable.GetString2(-231368024), pageNumber));

                // The fore colour is used if it is set, then the back colour, then black. For
                // example, an empty fore colour with a red back colour gives red.
                ArgbColor style =
                    (fragment.GetForeColor().IsEmpty()) ?
                    ((fragment.GetBackColor().IsEmpty()) ? ArgbColor.Black : fragment.GetBackColor())
                    : fragment.GetForeColor();

                writer.WriteValue(StringTable.GetString2(-231445308), style);
                writer.WriteValue(StringTable.GetString2(-231368410), (fragment.GetTextStyle().FontSize()*72));
                // The font name comes from the resolver, not directly from the style.
                string name = nameResolver.ResolveName(fragment.GetTextStyle().Metrics());
                writer.WriteNamedAttribute(StringTable.GetString2(-231368440), name);

                // Written only when GetScriptName returns a non-empty value.
                string script = GetScriptName(fragment.GetTextStyle());
                if (DataConversionHelper.HasContent(script))
                    writer.WriteNamedAttribute(StringTable.GetString2(-231368418), script);

                if (fragment.GetDocument() != null) {
                    writer.WriteValue(StringTable.GetString2(-231368073), fragment.GetDocument());
                }

                if (fragment.GetFormat() != null) {
                    SvgPathBuilder value = new SvgPathBuilder();
                    writer.WriteNamedAttribute(StringTable.GetString2(-231368159),
                        value.BuildPath(fragment.GetFormat(), true)
                        );
                }

                // A link on the fragment is registered first, then written as an address
                // attribute.
                if (fragment.GetParent() != null) {
                    RegisterLink( fragment.GetParent() );

                    writer.WriteNamedAttribute(StringTable.GetString2(-231368099),
                        this.GetLinkAddress( fragment.GetParent() )
                        );
                }

                writer.EndElement();
            }
        }

        /// <summary>
        /// The position is rounded and written as is, without the ×72 scaling the other methods
        /// apply. The colour is always Empty.
        /// </summary>
        internal void WriteTextAt(string value, System.Drawing.PointF position) {
            writer.WriteString(StringTable.GetString2(-231368140));
            writer.WriteNamedAttribute(StringTable.GetString2(-231419173), value);

            string val = string.Format(
                                    StringTable.GetString2(-231368219),
                                    ValueFormatter.FormatFloatRound(position.X),
                                    ValueFormatter.FormatFloatRound(position.Y));

            writer.WriteNamedAttribute( StringTable.GetString2(-231368177), val );

            writer.WriteValue(StringTable.GetString2(-231445308), ArgbColor.Empty);

            writer.EndElement();
        }

        /// <summary>
        /// Returns empty when the font metrics' style equals the requested style. Otherwise it
        /// picks a name for bold with italic, bold alone or italic alone; any other difference
        /// gives empty.
        /// </summary>
        private static string GetScriptName( TextMeasurer charStyle ) {
            string script = string.Empty;
            if (charStyle.Metrics().GetStyle() != charStyle.FontStyle()) {
                if (charStyle.IsBold() && charStyle.IsItalic()) {
                    script = StringTable.GetString2(-231368203);
                } else if (charStyle.IsBold()) {
                    script = StringTable.GetString2(-231368232);
                } else if (charStyle.IsItalic()) {
                    script = StringTable.GetString2(-231368283);
                }
            }
            return script;
        }

        /// <summary>
        /// External addresses are written unchanged. Internal ones are replaced by the resolver's
        /// alias in a format chosen by the standalone flag.
        /// </summary>
        private string GetLinkAddress( ShapeHyperlink path ) {
            if (!path.IsInternal()) {
                return path.Address();
            }

            return string.Format(
                    standalone ? StringTable.GetString2(-231368313) : StringTable.GetString2(-231368308),
                    nameResolver.GetAlias(path.Address() ) );
        }
        /// <summary>
        /// Applies the context's adjustment to a new image built from the data, encodes it as PNG
        /// and writes it with point bounds. The finally blocks release the stream and the image
        /// even when writing fails.
        /// </summary>
        private void WriteImageMask( EmbeddedImage v )
        {
            writer.WriteString(StringTable.GetString2(-231368601));
            PixelImage image =
                new PixelImage(v.GetImageData());

            try {
                image.ApplyAdjustment(v.GetContext());
                System.IO.MemoryStream mStream = new System.IO.MemoryStream();
                try {
                    image.SaveAs(mStream, ImageFormat2.Png);
                    SectionWriter.WriteImage(writer,
                        nameResolver,
                        mStream.ToArray(),
                        v.GetParent(),
                        new System.Drawing.RectangleF(
                            v.GetBounds().X*72,
                            v.GetBounds().Y*72,
                            v.GetBounds().Width*72,
                            v.GetBounds().Height*72),
                        WrapMode.Clamp,
                        null
                        );
                } finally { mStream.Dispose(); }
            } finally { image.Dispose(); }
            // Closes the element opened at the start of this method.
            writer.EndElement();
        }

        /// <summary>
        /// Only fully qualified addresses add an external-link entry for the current page. Other
        /// addresses record nothing.
        /// </summary>
        private void RegisterLink( ShapeHyperlink path ) {
            if (PathUtility.IsFullyQualified( path.Address() ))
            {
                nameResolver.AddEntry(ExportEntryKind.ExternalLink,
                    string.Format(StringTable.GetString2(-231368626), pageNumber)
                    );
            }
        }
    }
}
