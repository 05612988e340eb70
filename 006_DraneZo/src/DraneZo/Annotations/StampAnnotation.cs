/*
 * Represents a stamp annotation, reads and writes it as XFDF, and builds its appearance either
 * from a named icon or from a custom image. When the dictionary holds a "name" entry, the icon
 * branch wins everywhere and the image is ignored. CreateAppearance prepares the form: it sizes
 * the bounding box and Rect, registers the image once in currImage, and defines a GS0 graphic
 * state carrying Opacity. BuildOperators then draws either the icon glyphs or that cached image
 * under GS0.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;
using DraneZo.Operators;
using Image = System.Drawing.Image;
using Matrix = DraneZo.Matrix;
using Point = DraneZo.Point;
using Rectangle = DraneZo.Rectangle;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Class representing a stamp annotation and also providing its serialization to XFDF.
    /// </summary>
    public sealed class StampAnnotation : MarkupAnnotation
    {
        /// <summary>
        /// Each attribute, including "icon", is written before WriteXfdfElements, because XmlWriter
        /// accepts attributes only before an element's child content.
        /// </summary>
        internal override void WriteXfdfContent(XmlWriter writer)
        {
            //Specification of "Stamp" element attributes 
            writer.WriteStartElement("stamp");
            WriteXfdfAttributes(writer);

            if (GetDictionary().ContainsKey("name"))
            {
                writer.WriteAttributeString("icon", GetDictionary().GetChild("name").ToString());
            }
            WriteXfdfElements(writer);

            writer.WriteStartElement("ap");
            // The ap element carries the stored "ap" entry serialized to Base64 when one exists.
            IStreamObject apDictKey = GetDictionary().GetChild("ap");
            string valueToWrite;
            if (apDictKey != null)
            {
                valueToWrite = ObjectXmlSerializer.SerializeToBase64(apDictKey);
            }
            else
            {
                // Without a stored entry, a fixed appearance XML with a BBox array is used
                // instead; WriteString escapes it, so it lands as text rather than as child
                // markup.
                var sb = new System.Text.StringBuilder("<ap xmlns=\"");
                sb.Append("http://ns.adobe.com/xfdf/\"><N><dict>");
                sb.Append("<key>BBox</key><array>");
                sb.Append("<real>-179.075</real>");
                sb.Append("<real>-349.062</real>");
                sb.Append("<real>602.453</real>");
                sb.Append("<real>50.4133</real>");
                sb.Append("</array>");
                sb.Append("</dict>");
                sb.Append("<stream encoding=\"raw\"><![CDATA[ooo]]></stream></N></ap>");
                valueToWrite = sb.ToString();
            }

            writer.WriteString(valueToWrite);
            // The first call closes ap and the second closes stamp.
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        internal override void ReadXfdfContent(XmlReader reader)
        {
            // Attributes are read first, then GetElements collects the child elements into a
            // name-to-text map for the lookups below.
            ReadXfdfAttributes(reader);

            if (reader.MoveToAttribute("icon"))
            {
                Icon = StampIconConverter.ParseStampIcon(reader.GetAttribute("icon"));
            }

            var elements = XfdfReader.GetElements(reader);

            if (elements.TryGetValue("ap", out var apValue))
            {
                // Fills this annotation's own dictionary from the Base64 ap text, reversing
                // WriteXfdfContent.
                ObjectXmlSerializer.DeserializeFromBase64(apValue, GetDictionary());
            }

            if (elements.TryGetValue("trn-custom-data", out var trnValue))
            {
                // DTD processing is prohibited for this embedded fragment.
                var customDataReader = new XmlTextReader(new StringReader(trnValue)) { DtdProcessing = DtdProcessing.Prohibit };
                // The first Read reaches the fragment's root element and the second reaches its
                // first child; only a text child is used as image data.
                customDataReader.Read();
                customDataReader.Read();
                if (customDataReader.NodeType == XmlNodeType.Text)
                {
                    string content = customDataReader.ReadString();
                    // Only the text after the first comma is decoded, so "prefix,QUJD" keeps
                    // "QUJD". Without a comma no image is set, and invalid Base64 makes
                    // FromBase64String throw FormatException.
                    int commaIndex = content.IndexOf(',');
                    if (commaIndex != -1)
                    {
                        content = content.Substring(commaIndex + 1);
                        image = new MemoryStream(Convert.FromBase64String(content));
                    }
                }
            }

            // Remaining child elements are handed to the shared element reader.
            ReadXfdfElements(elements);
        }

        protected internal override void ReadXfdfAttributes(XmlReader reader)
        {
            base.ReadXfdfAttributes(reader);

            if (reader.MoveToAttribute("rotation"))
            {
                // Invariant culture makes "90.5" parse the same under every locale, and a
                // non-numeric value throws. The value is stored as "R" for SetIconForm.
                double rotation = double.Parse(reader.GetAttribute("rotation"), System.Globalization.CultureInfo.InvariantCulture);
                GetDictionary().AddChild("R", new NumericValue4(rotation));
            }

            if (reader.MoveToAttribute("icon"))
            {
                Icon = StampIconConverter.ParseStampIcon(reader.GetAttribute("icon"));
            }
        }

        /// <summary> Represents shape of the icon associated with the annotation. </summary>
        /// <value>This property contains shape of the icon and could be one of the DraneZo.StampIcon values.</value>
        public StampIcon Icon
        {
            // Reads the "name" entry; the setter writes it and rebuilds the appearance, which
            // moves drawing onto the icon branch.
            get => StampIconConverter.ParseStampIcon(CommonHelpers.GetTextEntry(GetDictionary(), "name"));
            set
            {
                GetDictionary().AddChild("name", new PathReference(StampIconConverter.StampIconToString(value)));
                UpdateAppearance(this);
            }
        }

        /// <summary> Provides a type of the PDF annotation selected in the DraneZo.AnnotationType enumeration. </summary>
        /// <value>This property contains the type of the annotation.</value>
        public override AnnotationType AnnotationType => AnnotationType.Stamp;

        /// <summary>
        /// <see cref="Visitor"/>
        /// </summary>
        /// <param name="visitor">An annotation selector visitor.</param>
        public override void Accept(AnnotationSelector visitor) => visitor.Visit(this);

        /// <summary>
        /// Form bounding box for icon appearances; SetIconForm divides its width by 3.8 to get the
        /// icon height.
        /// </summary>
        private static readonly Rectangle boundingBox = new Rectangle(179.075, 374.062, 424.453, 438.592, true);
        /// <summary>
        /// The raw user stream, loaded lazily from the appearance by the getter; currImage is the
        /// resource registered from it.
        /// </summary>
        private Stream image;
        private XImage currImage;

        /// <summary>
        /// Custom image, that can be specified to display with the stamp annotation. It should have valid stream
        /// (<see cref="Stream.CanSeek"/> == true) before add the annotation to the annotation collection. All image formats,
        /// supported by the following constructor <see cref="System.Drawing.Image(Stream)"/> allowed here.
        /// After the annotation was added you can change the stream to dispay the new value in the annotation.
        /// If custom image is not specified the default icon for stamp annotation will be used.
        /// </summary>
        public Stream Image
        {
            get
            {
                // The first read extracts an existing appearance image; if none is drawn, the
                // result stays null.
                image ??= GetImage();
                return image;
            }
            set
            {
                image = value;
                // Assigning null only clears the field; the appearance is not rebuilt.
                if (image != null)
                {
                    SetDefaultIcon();
                    updateFormResources();
                }
            }
        }

        internal override bool RequiresAppearance() => true;

        internal override List<Operator> BuildOperators(Annotation.AppearanceStateKey helper, Annotation annotation)
        {
            List<Operator> ops = new List<Operator>();
            // An empty list results when there is neither a name nor a currImage, so
            // CreateAppearance must run first for an image to appear.
            if (annotation.GetDictionary().ContainsKey("name"))
            {
                ops.Add(new GSave());
                ops.Add(new GS("GS0"));
                ops.AddRange(GlyphPathWriter.CreateStampOperators(Icon));
                ops.Add(new GRestore());
            }
            else if (currImage != null)
            {
                ops.Add(new GSave());
                ops.Add(new GS("GS0"));
                // Scales the unit-square image space to width by height, which matches the BBox
                // set in CreateAppearance.
                ops.Add(new ConcatenateMatrix(currImage.Width, 0, 0, currImage.Height, 0, 0));
                ops.Add(new Do(currImage.Name));
                ops.Add(new GRestore());
            }
            return ops;
        }

        internal override XForm CreateAppearance(string resourceName, Annotation owner)
        {
            XForm form = base.CreateAppearance(resourceName, owner);
            if (owner.GetDictionary().ContainsKey("name"))
            {
                SetIconForm(form, owner);
            }
            else if (image != null)
            {
                // The stream is added to the form's image resources only once; later builds reuse
                // currImage.
                if (currImage == null)
                {
                    string id = form.GetResources().Images.Add(image);
                    currImage = form.GetResources().Images[id];
                }
                // The image form uses an identity matrix and a box exactly the image's size.
                form.Matrix = new Matrix();
                form.BBox = new Rectangle(0, 0, currImage.Width, currImage.Height, true);
            }

            INamedValueMap props = GetDictionary();
            INamedValueMap as1 = new DictionaryNode((DocumentContext)props), as2 = new DictionaryNode((DocumentContext)props);
            // GS0 uses the Normal blend, with Opacity applied to both stroking (CA) and filling
            // (ca).
            as2.SetChild("BM", new PathReference("Normal"));
            as2.SetChild("CA", new NumericValue4(Opacity));
            as2.SetChild("ca", new NumericValue4(Opacity));

            as1.SetChild("GS0", as2);
            // Registering GS0 in the form resources lets the GS operator emitted by BuildOperators
            // resolve.
            form.GetResources().GetExternalGraphicStates().SetChild("GS0", as2);
            return form;
        }

        private void SetIconForm(XForm form, Annotation owner)
        {
            form.BBox = boundingBox;
            double rotation = 0;
            if (GetDictionary().ContainsKey("R"))
            {
                rotation = GetDictionary().GetChild("R").GetSm().Precision();
            }

            // Unrotated: the Rect is shrunk to the icon's 3.8:1 aspect and kept centred. For a
            // 200×100 Rect, h=245.378/3.8≈64.57 and scale=min(0.815,1.549)=0.815, giving about
            // 200×52.6.
            if (rotation == 0)
            {
                var h = boundingBox.Width / 3.8;

                var scale = Math.Min(owner.Rect.Width / boundingBox.Width, owner.Rect.Height / h);

                var w = boundingBox.Width * scale;
                h = h * scale;

                double cx = owner.Rect.LLX + owner.Rect.Width / 2, cy = owner.Rect.LLY + owner.Rect.Height / 2;
                owner.Rect = new Rectangle(cx - w / 2, cy - h / 2, cx + w / 2, cy + h / 2, true);

            }
            else
            {
                // Rotated: the form gets a rotation matrix and the Rect is fitted to the rotated
                // box.
                var matrix = LoadStampIconMatrix(rotation);
                owner.Rect = CalibrateStampIconRect(owner.Rect, matrix, form.BBox.Width, form.BBox.Height);
                form.Matrix = new Matrix(matrix);
            }
        }

        /// <summary>
        /// Builds [cos, sin, -sin, cos, 0, 0] scaled by one of two factors. For 30°, |30%90|≤45
        /// gives factor 1/√15.44≈0.2545, so cos≈0.220 and sin≈0.127; Abs makes -60 pick the other
        /// factor.
        /// </summary>
        private static double[] LoadStampIconMatrix(double angle)
        {
            var rotation = angle * System.Math.PI / 180;
            double factor;
            if (Math.Abs(angle % 90) > 45)
            {
                factor = 1 / Math.Sqrt(1.0692520775623269);
            }
            else
            {
                factor = 1 / Math.Sqrt(3.86 * 4);
            }

            var cos = Math.Cos(rotation) * factor;
            var sin = Math.Sin(rotation) * factor;

            return new double[] { cos, sin, -sin, cos, 0, 0 };
        }

        private static Rectangle CalibrateStampIconRect(Rectangle rect, double[] matrix, double width, double height)
        {
            // The axis-aligned extent of the transformed box is |a·w|+|c·h| wide and |b·w|+|d·h|
            // high.
            var w = System.Math.Abs(matrix[0] * width) + System.Math.Abs(matrix[2] * height);
            var h = System.Math.Abs(matrix[1] * width) + System.Math.Abs(matrix[3] * height);

            // A uniform scale keeps that aspect while fitting inside rect, and the result stays
            // centred on rect's centre.
            var scale = Math.Min(rect.Width / w, rect.Height / h);

            double cx = rect.LLX + rect.Width / 2, cy = rect.LLY + rect.Height / 2;
            return new Rectangle(cx - w * scale / 2, cy - h * scale / 2, cx + w * scale / 2, cy + h * scale / 2, true);
        }

        private XImage GetLocalizedImage()
        {
            XImage result = null;
            // The first Do operator naming an image resource wins; null means no image is drawn.
            foreach (var op in NormalAppearance.Contents)
            {
                if (op is Do && NormalAppearance.GetResources().Images.Contains(((Do)op).Name))
                {
                    result = NormalAppearance.GetResources().Images[((Do)op).Name];
                    break;
                }
            }
            return result;
        }

        private Stream GetImage()
        {
            Stream str = null;

            var oimage = GetLocalizedImage();
            if (oimage != null)
            {
                str = new MemoryStream();
                // The image is re-encoded as PNG whatever its source format, and the stream is
                // rewound so callers read from the start.
                oimage.Save(str, ImageFormat.Png);
                str.Seek(0, SeekOrigin.Begin);
            }

            return str;
        }
    }
}
