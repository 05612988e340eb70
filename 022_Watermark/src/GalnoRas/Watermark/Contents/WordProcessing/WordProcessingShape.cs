/*
 * A shape wrapper locates its place in the section on construction: it walks up the parent chain
 * and, if it finds a header or footer, links the matching header/footer wrapper from the owning
 * section. It also wraps the shape's fill and image data against the section's content. The text
 * fragments and the image wrapper are created lazily on first read. Setters that move or resize
 * the shape first change wrapping, the reference frame or the size locks so the new value takes
 * effect.
 */
using System;
using GalnoRas.Watermark.Contents.Image;
using GalnoRas.Watermark.Search;

namespace GalnoRas.Watermark.Contents.WordProcessing {

    /// <summary>
    /// Wraps one ZenbeMex drawing shape. Text, image, link, size, position and rotation are
    /// read and written on the native node.
    /// </summary>
    public class WordProcessingShape : ShapeSearchAdapter, IRotatableTwoDObject, ITwoDObject, IHyperlinkHolder {

        private WordProcessingFormattedTextFragmentCollection formattedTextFragments;

        private WordProcessingWatermarkableImage image;

        private WordProcessingSection section;

        private WordProcessingHeaderFooter headerFooter;

        private WordImageFill fillSource;

        private ZenbeMex.Drawing.Shape nativeShape;

        internal WordProcessingShape(ZenbeMex.Drawing.Shape shape, WordProcessingSection wordProcessingSection) {
            this.SetNativeShape(shape);
            this.SetSection(wordProcessingSection);
            // The search starts at the shape itself; a null result means the shape is not inside
            // any header or footer, and HeaderFooter stays null.
            ZenbeMex.HeaderFooter headerFooter = this.FindHeaderFooter(shape);
            if (headerFooter != null) {
                OfficeHeaderFooterType type = HeaderFooterMapper.ToOfficeType(headerFooter.HeaderFooterType);
                // The native header/footer kind is mapped to the Office type that indexes the
                // section's HeadersFooters.
                this.SetHeaderFooter(wordProcessingSection.HeadersFooters[type]);
            }
            // Section must already be set here, because the fill wrapper needs the section's
            // content.
            this.SetFillSource(new WordImageFill(this.GetNativeShape().Fill, this.GetNativeShape().ImageData, this.Section.GetContent4()));
        }

        public WordProcessingSection Section => this.section;
        private void SetSection(WordProcessingSection s)
        {
            this.section = s;
        }

        public WordProcessingHeaderFooter HeaderFooter => this.headerFooter;
        private void SetHeaderFooter(WordProcessingHeaderFooter s) => this.headerFooter = s;

        public WordProcessingShapeType ShapeType => (WordProcessingShapeType)this.GetNativeShape().ShapeType;

        public bool IsWordArt => this.GetNativeShape().IsWordArt;

        public string AlternativeText {
            get => this.GetNativeShape().AlternativeText;
            set {
                if (value == null)
                {
                    value = string.Empty;
                }
                this.GetNativeShape().AlternativeText = value;
            }
        }

        public string Name => this.GetNativeShape().Name;

        public bool BehindText {
            get => this.GetNativeShape().BehindText;
            set => this.GetNativeShape().BehindText = value;
        }

        public string Text {
            // Text reads and writes through the fragment collection, so the first access also
            // creates that collection.
            get => this.FormattedTextFragments.Text;
            set => this.FormattedTextFragments.Text = value;
        }

        public FormattedTextFragmentCollection FormattedTextFragments {
            get {
                // The collection type is picked once, on first access. WordArt shapes get the
                // WordArt collection and other shapes get the run-based one, and the choice is not
                // revisited afterwards.
                if (this.formattedTextFragments == null) {
                    if (this.GetNativeShape().IsWordArt) {
                        this.formattedTextFragments = new WordProcessingWordArtShapeFormattedTextFragmentCollection(this.GetNativeShape());
                    } else {
                        this.formattedTextFragments = new WordProcessingShapeFormattedTextFragmentCollection(this.GetNativeShape());
                    }
                }
                return this.formattedTextFragments;
            }
        }

        public WordProcessingWatermarkableImage Image {
            get {
                if (this.image == null) {
                    // Picture bytes in ImageData take priority over an image fill. When neither
                    // has bytes, the result is null and nothing is cached, so the next read checks
                    // again. Both branches pass ImageData, so even a fill image is tied to the
                    // shape's ImageData.
                    if (this.GetNativeShape().HasImage && this.GetNativeShape().ImageData.ImageBytes != null) {
                        this.image = new WordProcessingWatermarkableImage(this.Section.GetContent4(), this.GetNativeShape().ImageData, this.GetNativeShape().ImageData.ImageBytes);
                    } else if (this.GetNativeShape().Fill.Visible && this.GetNativeShape().Fill.ImageBytes != null) {
                        this.image = new WordProcessingWatermarkableImage(this.Section.GetContent4(), this.GetNativeShape().ImageData, this.GetNativeShape().Fill.ImageBytes);
                    }
                }
                return this.image;
            }
            set {
                // Validate runs before any change is made to the shape.
                ContentWatermarkRegistry.Validate();
                // The previous wrapper is detached from this shape's ImageData before anything new
                // is attached.
                if (this.image != null) {
                    this.image.UnregisterImageData(this.GetNativeShape().ImageData);
                }
                // The fill is hidden on every set, so a fill image the getter could have returned
                // no longer shows; any new image lives in ImageData instead.
                this.GetNativeShape().Fill.Visible = false;
                // Null clears the picture bytes. A non-null image is first bound to this section's
                // content and then registered on ImageData.
                if (value == null) {
                    if (this.GetNativeShape().ImageData.ImageBytes != null) {
                        this.GetNativeShape().ImageData.ImageBytes = null;
                    }
                } else {
                    value.BindContent(this.Section.GetContent4());
                    value.RegisterImageData(this.GetNativeShape().ImageData);
                }
                this.image = value;
            }
        }

        public WordProcessingHorizontalAlignment HorizontalAlignment => (WordProcessingHorizontalAlignment)this.GetNativeShape().HorizontalAlignment;

        public WordProcessingVerticalAlignment VerticalAlignment => (WordProcessingVerticalAlignment)this.GetNativeShape().VerticalAlignment;

        public WordProcessingRelativeHorizontalPosition RelativeHorizontalPosition => (WordProcessingRelativeHorizontalPosition)this.GetNativeShape().RelativeHorizontalPosition;

        public WordProcessingRelativeVerticalPosition RelativeVerticalPosition => (WordProcessingRelativeVerticalPosition)this.GetNativeShape().RelativeVerticalPosition;

        internal WordImageFill GetFillSource() => this.fillSource;
        private void SetFillSource(WordImageFill fa) => this.fillSource = fa;

        internal ZenbeMex.Drawing.Shape GetNativeShape() => this.nativeShape;
        private void SetNativeShape(ZenbeMex.Drawing.Shape s) => this.nativeShape = s;

        public string Hyperlink {
            get => this.GetNativeShape().HRef;
            set {
                // Validate runs before the link changes, and a null link is stored as an empty
                // string.
                ContentWatermarkRegistry.Validate();
                this.GetNativeShape().HRef = value ?? string.Empty;
            }
        }

        public double Width {
            get => this.GetNativeShape().Width;
            set {
                // Negative sizes are rejected and zero is allowed; the argument name comes from
                // StringLookup. Size locks are released before the value is written so the shape
                // keeps the new size.
                ArgumentChecker.CheckMinimum(StringLookup.GetString(1145195239), value, 0d);
                this.UnlockSize();
                this.GetNativeShape().Width = value;
            }
        }

        public double Height {
            get => this.GetNativeShape().Height;
            set {
                ArgumentChecker.CheckMinimum(StringLookup.GetString(1145195239), value, 0d);
                this.UnlockSize();
                this.GetNativeShape().Height = value;
            }
        }

        public double RotateAngle {
            get => this.GetNativeShape().Rotation;
            // The angle passes through AngleConverter.Normalize before it reaches the native
            // shape, so the getter can return a different number than the one set.
            set => this.GetNativeShape().Rotation = AngleConverter.Normalize(value);
        }

        public double X {
            get => this.GetNativeShape().Left;
            set {
                // Setting X turns off wrapping and makes the horizontal position page-relative, so
                // the value is measured from the page whatever the shape was anchored to before. Y
                // does the same vertically.
                this.DisableWrapping();
                this.GetNativeShape().RelativeHorizontalPosition = ZenbeMex.Drawing.RelativeHorizontalPosition.Page;
                this.GetNativeShape().Left = value;
            }
        }

        public double Y {
            get => this.GetNativeShape().Top;
            set {
                this.DisableWrapping();
                this.GetNativeShape().RelativeVerticalPosition = ZenbeMex.Drawing.RelativeVerticalPosition.Page;
                this.GetNativeShape().Top = value;
            }
        }

        /// <summary>
        /// Recurses up through ParentNode until a HeaderFooter is found or the chain ends. The node
        /// passed in is checked too, so for a shape in the body the walk reaches the top and
        /// returns null.
        /// </summary>
        internal ZenbeMex.HeaderFooter FindHeaderFooter(ZenbeMex.CompositeNode parentNode) {
            if (parentNode != null) {
                ZenbeMex.HeaderFooter headerFooter = parentNode as ZenbeMex.HeaderFooter;
                if (headerFooter != null) {
                    return headerFooter;
                }
                return this.FindHeaderFooter(parentNode.ParentNode);
            }
            return null;
        }

        internal override FormattedTextFragmentCollection FetchFormattedTextFragments() => this.FormattedTextFragments;
        internal override string FetchText() => this.Text;
        internal override void ApplyText(string s) => this.Text = s;
        internal override WatermarkableImage FetchImage() => this.Image;
        internal override void ApplyImage(byte[] s) {
            // Null bytes produce a null image, which the Image setter turns into clearing the
            // shape's picture.
            WordProcessingWatermarkableImage image = s != null ? new WordProcessingWatermarkableImage(s) : null;
            this.Image = image;
        }

        private void UnlockSize() {
            // Fit-to-text is turned off first so the text box does not resize the shape back to
            // fit its text.
            this.GetNativeShape().TextBox.FitShapeToText = false;
            // Any exception from releasing the aspect-ratio lock is swallowed, so the size change
            // still goes ahead.
            try {
                this.GetNativeShape().AspectRatioLocked = false;
            } catch {
            }
        }

        /// <summary>
        /// Wrap type None takes the shape out of the text flow before it is placed by absolute page
        /// position.
        /// </summary>
        private void DisableWrapping() => this.GetNativeShape().WrapType = ZenbeMex.Drawing.WrapType.None;
    }
}
