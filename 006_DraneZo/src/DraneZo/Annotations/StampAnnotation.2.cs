/*
 * Represents a stamp annotation, drawn either from a named icon or from a raster image, and
 * converts it to and from XFDF. Reading XFDF stores the rotation angle and icon in the annotation
 * dictionary and may load an image stream from base64 text. Appearance generation runs in two
 * halves that share state. CreateAppearanceForm sizes the form, caches the embedded image as an
 * XImage and registers a graphics state carrying Opacity. CreateAppearanceOperators then draws the
 * icon or that cached image under the same graphics-state name. The Image getter falls back to
 * extracting a PNG from the existing normal appearance.
 */
using System.Collections.Generic;
using System.Xml;
using DraneZo.Operators;
using System.Drawing;
using System.IO;
using System;
using System.Text;

namespace DraneZo.Annotations
{
    /// <summary>Represents stamp annotation</summary>
    public sealed class StampAnnotation : MarkupAnnotation
    {
        /// <summary>
        /// Image bytes from the Image setter, from base64 text read in ReadXfdf, or lazily
        /// extracted from the appearance; CreateAppearanceForm embeds them only when no icon key is
        /// present.
        /// </summary>
        private Stream stampImage;
        /// <summary>
        /// Cached image resource of the appearance form, set the first time CreateAppearanceForm
        /// embeds stampImage, so later passes reuse it instead of adding the stream again.
        /// </summary>
        private XImage stampImageResource;
        /// <summary>
        /// Fixed bounding box for icon stamps, given as corner coordinates, so it is 245.378 wide
        /// and 64.53 tall; SetFixedSize scales and rotates the annotation rectangle against it.
        /// </summary>
        private static readonly Rectangle OriginalSize = new Rectangle(179.075, 374.062, 424.453, 438.592, true);

        /// <summary>
        /// Converts to XfdfAsAnnot.
        /// </summary>
        internal override void WriteXfdf(XmlWriter writer)
        {
            // The icon key is written as an attribute, and the appearance goes into its own child
            // element after the common elements.
            writer.WriteStartElement(StringTable5.Lookup(-844179273));
            base.WriteXfdfAttributes(writer);

            if (GetDictionary().Contains(StringTable5.Lookup(-844739806)))
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844986466), GetDictionary().Get(StringTable5.Lookup(-844739806)).ToString());
            }

            WriteXfdfElements(writer);
            writer.WriteStartElement(StringTable5.Lookup(-844179269));
            PdfObject formXobject = GetDictionary().Get(StringTable5.Lookup(-844715414));
            string tempStr;

            if (formXobject != null)
            {
                // An existing form XObject under this key is serialized as it stands; otherwise a
                // fixed text assembled from table lookups is written in its place.
                tempStr = PdfValueCodec.Encode(formXobject);
            }
            else
            {
                StringBuilder builder = new StringBuilder(StringTable5.Lookup(-844179126));
                builder.Append(StringTable5.Lookup(-844179162));
                builder.Append(StringTable5.Lookup(-844178958));
                builder.Append(StringTable5.Lookup(-844178866));
                builder.Append(StringTable5.Lookup(-844178918));
                builder.Append(StringTable5.Lookup(-844178698));
                builder.Append(StringTable5.Lookup(-844178622));
                builder.Append(StringTable5.Lookup(-844178658));
                builder.Append(StringTable5.Lookup(-844178454));
                builder.Append(StringTable5.Lookup(-844176314));
                builder.Append(StringTable5.Lookup(-844176366));
                builder.Append(StringTable5.Lookup(-844176146));
                builder.Append(StringTable5.Lookup(-844176198));
                tempStr = builder.ToString();
            }
            writer.WriteString(tempStr);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Converts from XfdfAsAnnot.
        /// </summary>
        internal override void ReadXfdf(XmlReader reader)
        {
            ReadXfdfAttributes(reader);
            // ReadXfdfAttributes above already sets Icon from this same attribute.
            if (reader.MoveToAttribute(StringTable5.Lookup(-844986466)))
            {
                this.Icon = StampIconMapper.ParseStampIcon(reader.GetAttribute(StringTable5.Lookup(-844986466)));
            }

            Dictionary<string, string> dictionary = XfdfReader.GetElements(reader);

            if (dictionary.ContainsKey(StringTable5.Lookup(-844179269)))
            {
                // The content of this element is decoded directly into the annotation dictionary.
                PdfValueCodec.Decode(dictionary[StringTable5.Lookup(-844179269)], GetDictionary());
            }

            if (dictionary.ContainsKey(StringTable5.Lookup(-844728465)))
            {
                var xmlReader = new XmlTextReader(new StringReader(dictionary[StringTable5.Lookup(-844728465)])) { DtdProcessing = DtdProcessing.Prohibit };
                // The first Read lands on the element start and the second on its first child;
                // only a text child is used.
                xmlReader.Read();
                xmlReader.Read();

                if (xmlReader.NodeType == XmlNodeType.Text)
                {
                    string s = xmlReader.ReadString();
                    // Only the text after the first comma is treated as base64; without a comma no
                    // image is loaded. Invalid base64 makes Convert.FromBase64String throw a
                    // FormatException.
                    int index = s.IndexOf(',');
                    if (index != -1)
                    {
                        s = s.Substring(index + 1);
                        this.stampImage = new MemoryStream(Convert.FromBase64String(s));
                    }
                }
            }

            base.ReadXfdfElements(dictionary);
        }

        /// <summary>
        /// Reads the XFDF attributes.
        /// </summary>
        /// <param name="reader">The reader.</param>
        protected internal override void ReadXfdfAttributes(XmlReader reader)
        {
            base.ReadXfdfAttributes(reader);
            if (reader.MoveToAttribute(StringTable5.Lookup(-844991260)))
            {
                // Parsed with the invariant culture so that "12.5" reads the same in any locale; a
                // non-numeric value throws a FormatException. The angle is later read by
                // SetFixedSize.
                double angle = double.Parse(reader.GetAttribute(StringTable5.Lookup(-844991260)), System.Globalization.CultureInfo.InvariantCulture);
                GetDictionary().Set(StringTable5.Lookup(-845035616), new PdfNumber(angle));
            }

            if (reader.MoveToAttribute(StringTable5.Lookup(-844986466)))
            {
                this.Icon = StampIconMapper.ParseStampIcon(reader.GetAttribute(StringTable5.Lookup(-844986466)));
            }
        }

        /// <summary>
        /// Gets or sets the Stamp icon.
        /// </summary>
        /// <value>
        /// The Stamp icon.
        /// </value>
        public StampIcon Icon
        {
            get
            {
                // The icon is stored as a name under the same key whose presence selects the icon
                // branch in appearance creation and in WriteXfdf.
                return StampIconMapper.ParseStampIcon(PdfUtilities.ReadTextItem(GetDictionary(), StringTable5.Lookup(-844739806)));
            }
            set
            {
                GetDictionary().Set(StringTable5.Lookup(-844739806), new PdfName(StampIconMapper.ToName(value)));
                // Setting the icon refreshes the annotation at once, so the appearance follows the
                // new icon.
                UpdateAnnotation(this);
            }
        }

        /// <summary>
        /// Gets the type of the annotation.
        /// </summary>
        /// <returns>Type of annotation</returns>
        /// <value>
        /// Always returns <see cref="AnnotationType.Stamp"/>
        /// </value>
        public override AnnotationType AnnotationType
        {
            get
            {
                return AnnotationType.Stamp;
            }
        }

        /// <summary>
        /// Accept annotation selector Visitor
        /// </summary>
        public override void Accept(AnnotationSelector visitor)
        {
            ((AnnotationSelector)visitor).Visit(this);
        }

        /// <summary>
        /// Gets or sets a stamp image as a stream containing the data in a PNG format.
        /// </summary>
        public Stream Image
        {
            get
            {
                // Extracted only once; after that, the cached stream is returned even if its
                // position has been moved by a reader.
                if (stampImage == null)
                {
                    stampImage = GetStampImageFromAnnotation();
                }

                return stampImage;
            }

            set
            {
                stampImage = value;
                // Assigning null only clears the field and leaves the current appearance
                // untouched.
                if (stampImage != null)
                {
                    CheckImageAppearance();
                    UpdateAppearanceWithNewImage();
                }
            }
        }

        /// <summary>
        /// Check whether an annotation needs to be processed to create an appearance for the annotation. A concrete annotation class can override this method if the annotation
        /// requires an appearance (appearance is not created automatically).
        /// </summary>
        /// <returns></returns>
        internal override bool CheckIfAppearanceNeedsToBeCreated()
        {
            // Every stamp goes through appearance creation, unlike annotations that decide this
            // from their XFDF name.
            return true;
        }

        internal override List<Operator> CreateAppearanceOperators(Annotation.AppearanceContext context, Annotation baseAnnotation)
        {
            List<Operator> operators = new List<Operator>();
            
            // The icon key takes priority over an image. With no icon and no cached image
            // resource, the list stays empty.
            if (baseAnnotation.GetDictionary().Contains(StringTable5.Lookup(-844739806)))
            {
                operators.Add(new GSave());
                operators.Add(new GS(StringTable5.Lookup(-844188178)));
                operators.AddRange(StampIconOperators.GetOperators(this.Icon));
                operators.Add(new GRestore());
            }
            else if (stampImageResource != null)
            {
                operators.Add(new GSave());
                operators.Add(new GS(StringTable5.Lookup(-844188178)));
                // Image XObjects fill the unit square, so scaling by the pixel width and height
                // maps the image onto the form BBox set in CreateAppearanceForm.
                operators.Add(new ConcatenateMatrix(stampImageResource.Width, 0, 0, stampImageResource.Height, 0, 0));
                operators.Add(new Do(stampImageResource.Name));
                operators.Add(new GRestore());
            }

            return operators;
        }

        internal override XForm CreateAppearanceForm(string streamText, Annotation baseAnnotation)
        {
            XForm dummyForm = base.CreateAppearanceForm(streamText, baseAnnotation);

            // The branches mirror CreateAppearanceOperators. Icon stamps get the fixed box, and
            // image stamps get a box the size of the image with an identity matrix.
            if (baseAnnotation.GetDictionary().Contains(StringTable5.Lookup(-844739806)))
            {
                SetFixedSize(dummyForm, baseAnnotation);
            }
            else if (stampImage != null)
            {
                if (stampImageResource == null)
                {
                    // The add returns a resource name, which is then used to fetch the XImage that
                    // the Do operator refers to.
                    var nm = dummyForm.GetResources().Images.Add(stampImage);
                    this.stampImageResource = dummyForm.GetResources().Images[nm];
                }

                dummyForm.Matrix = new Matrix();
                dummyForm.BBox = new Rectangle(0, 0, stampImageResource.Width, stampImageResource.Height, true);
            }

            INamedNodeCollection annotationDictionary = GetDictionary();
            INamedNodeCollection extGState1Dict = new PdfDictionary((INodeContainer)annotationDictionary);
            INamedNodeCollection tmpState = new PdfDictionary((INodeContainer)annotationDictionary);
            // The graphics-state dictionary is registered under the same name that the GS operator
            // selects. This is how the annotation's Opacity value reaches both opacity entries
            // when the appearance is drawn.
            tmpState.Add(StringTable5.Lookup(-844737472), new PdfName(StringTable5.Lookup(-845082634)));
            tmpState.Add(StringTable5.Lookup(-845047517), new PdfNumber(Opacity));
            tmpState.Add(StringTable5.Lookup(-844688473), new PdfNumber(Opacity));
            extGState1Dict.Add(StringTable5.Lookup(-844188178), tmpState);
            dummyForm.GetResources().GetExtGStateDictionary().Add(StringTable5.Lookup(-844188178), tmpState);

            return dummyForm;
        }

        private void SetFixedSize(XForm dummyForm, Annotation baseAnnotation)
        {
            // The BBox is set first, because the rotated branch measures dummyForm.BBox.
            dummyForm.BBox = OriginalSize;

            double angle = 0;
            if (GetDictionary().Contains(StringTable5.Lookup(-845035616)))
            {
                angle = GetDictionary().Get(StringTable5.Lookup(-845035616)).ToNumber().GetValue();
            }

            // Without rotation, the rectangle is refitted around its own center to the aspect
            // ratio of OriginalSize.Width by OriginalSize.Width / 3.8. For a 200 by 100 rectangle,
            // maxHeight is 64.573 and scale is min(0.815, 1.549) = 0.815, giving a 200 by 52.6
            // rectangle.
            if (angle == 0)
            {
                double maxHeight = OriginalSize.Width / 3.8;
                double scale = Math.Min(baseAnnotation.Rect.Width / OriginalSize.Width, baseAnnotation.Rect.Height / maxHeight);
                double width = OriginalSize.Width * scale;
                double height = maxHeight * scale;
                double x = baseAnnotation.Rect.LowerLeftX + baseAnnotation.Rect.Width / 2;
                double y = baseAnnotation.Rect.LowerLeftY + baseAnnotation.Rect.Height / 2;

                baseAnnotation.Rect = new Rectangle(x - width / 2, y - height / 2, x + width / 2, y + height / 2, true);
            }
            else
            {
                // With rotation, the form matrix rotates and shrinks the box, and the rectangle
                // becomes the rotated extent, fitted into the old rectangle.
                double[] rotateMatrixStampCoef = CalculateRotationMatrix(angle);
                baseAnnotation.Rect = ExpandRect(baseAnnotation.Rect, rotateMatrixStampCoef, dummyForm.BBox.Width, dummyForm.BBox.Height);
                dummyForm.Matrix = new Matrix(rotateMatrixStampCoef);
            }
        }

        private static double[] CalculateRotationMatrix(double angle)
        {
            double angleInRadians = angle * Math.PI / 180;
            double coef;
            // The scale factor depends on the angle within each quarter turn, and Math.Abs keeps
            // negative angles working. For example, 30 degrees gives 30, so coef is 1 /
            // sqrt(15.44), about 0.2545; 60 degrees gives 60, which takes the other branch.
            if(Math.Abs(angle % 90) > 45)
            {
                coef = 1.0 / Math.Sqrt(1.0692520775623269);
            }
            else
            {
                coef = 1.0 / Math.Sqrt(15.44);
            }

            return new[] // cosA sinA -sinA cosA
            {
                Math.Cos(angleInRadians) * coef, Math.Sin(angleInRadians) * coef,
                -Math.Sin(angleInRadians) * coef, Math.Cos(angleInRadians) * coef,
                0, 0
            };
        }

        private static Rectangle ExpandRect(Rectangle currentRect, double[] rotateMatrix, double fWidth, double fHeight)
        {
            // This is the axis-aligned extent of the rotated and scaled box. For example, at 0
            // degrees with the small coefficient, a 245.378 by 64.53 box becomes about 62.4 by
            // 16.4 before fitting.
            double newWidth = Math.Abs(rotateMatrix[0] * fWidth) + Math.Abs(rotateMatrix[2] * fHeight);
            double newHeight = Math.Abs(rotateMatrix[1] * fWidth) + Math.Abs(rotateMatrix[3] * fHeight);

            // The smaller ratio keeps the result inside the current rectangle in both directions
            // while preserving the rotated aspect ratio, centered on the old midpoint.
            var scale = Math.Min(currentRect.Width / newWidth, currentRect.Height / newHeight);
            double middleX = currentRect.LowerLeftX + currentRect.Width / 2;
            double middleY = currentRect.LowerLeftY + currentRect.Height / 2;

            return new Rectangle(middleX - newWidth * scale / 2, middleY - newHeight * scale / 2, middleX + newWidth * scale / 2, middleY + newHeight * scale / 2, true);
        }

        private XImage GetApResource()
        {
            Operator op = null;
            XImage imageInternal = null;

            // Scans the normal appearance content and stops at the first Do whose name is an image
            // resource. Form XObjects or missing resources are skipped, and the result is null if
            // there is no match.
            foreach (Operator op_loopVariable in this.NormalAppearance.Contents)
            {
                op = op_loopVariable;
                if (op is Do)
                {
                    string name = (op as Do).Name;
                    if (this.NormalAppearance.GetResources().Images.Contains(name))
                    {
                        imageInternal = this.NormalAppearance.GetResources().Images[name];
                        break;
                    }
                }
            }

            return imageInternal;
        }

        private Stream GetStampImageFromAnnotation()
        {
            Stream result = null;

            XImage stampImage = GetApResource();
            
            if (stampImage != null)
            {
                result = new MemoryStream();
                // The extracted image is re-encoded as PNG and rewound to position 0, so callers
                // can read it from the start.
                stampImage.Save(result, System.Drawing.Imaging.ImageFormat.Png);
                result.Seek(0, SeekOrigin.Begin);
            }

            return result;
        }
    }
}
