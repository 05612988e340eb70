/*
 * Base for PDF shapes whose text and image are held in a form XObject. Subclasses supply the
 * geometry and two forms, the shape's own and its parent. Text is read by flattening the text in
 * the shape form and written through a formatted-fragment collection built on first use. Image
 * access goes through an XObjectProcessor obtained from the parent form when first needed and then
 * cached; setting an image rewrites the operator list so that a matrix and a Do operator draw it.
 * The search adapter overrides route to these same properties.
 */
using DraneZo;
using DraneZo.Operators;
using DraneZo.Text;
using GalnoRas.Watermark.Contents.Image;
using GalnoRas.Watermark.Search;

namespace GalnoRas.Watermark.Contents.Pdf
{
    public abstract class PdfShape : ShapeSearchAdapter, IRotatableTwoDObject, ITwoDObject
    {
        private readonly PdfPage _pdfPage;
        /// <summary>
        /// Filled by CheckProcessor; while it is null, each image access tries again to obtain it.
        /// </summary>
        private XObjectProcessor _xObjectProcessor;
        /// <summary>
        /// The image last returned or assigned; the setter detaches it from the processor's image
        /// collection before replacing it.
        /// </summary>
        private PdfWatermarkableImage _image;
        private FormattedTextFragmentCollection _formattedTextFragments;

        public abstract double X { get; }

        public abstract double Y { get; }

        public abstract double Width { get; }

        public abstract double Height { get; }

        public abstract double RotateAngle { get; }

        internal abstract XForm GetParentXForm();

        internal abstract XForm GetXForm();

        internal PdfShape(PdfPage pdfPage)
        {
            _pdfPage = pdfPage;
        }

        /// <summary>
        /// Gets or sets text.
        /// </summary>
        public virtual string Text
        {
            get
            {
                // Returns the empty string when the shape has no form or its form is not an actual
                // XObject form.
                if (GetXForm() != null)
                {
                    if (PdfAssistant.IsActuallyXForm(GetXForm()))
                    {
                        TextAbsorber absorber = new TextAbsorber(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Flatten));
                        absorber.Visit(GetXForm());
                        return absorber.Text;
                    }
                }
                return string.Empty;
            }

            // Writing goes through FormattedTextFragments, so the collection type chosen in
            // CreateFormattedTextFragments decides what happens to the text.
            set => FormattedTextFragments.SetText(value);
        }

        /// <summary>
        /// Gets formatted text fragments.
        /// </summary>
        public FormattedTextFragmentCollection FormattedTextFragments => _formattedTextFragments ?? (_formattedTextFragments = CreateFormattedTextFragments());

        /// <summary>
        /// Gets or sets image. If shape doesn't contain image it returns null (Nothing).
        /// </summary>
        public PdfWatermarkableImage Image
        {
            get
            {
                CheckProcessor();
                if (_xObjectProcessor != null)
                {
                    if (_xObjectProcessor.GetImage() != null)
                    {
                        // GetOrCreate reuses the wrapper that the content already holds for the
                        // same XImage, so repeated reads can return the same object.
                        _image = PdfWatermarkableImage.GetOrCreate(_xObjectProcessor.GetImages(), _xObjectProcessor.GetImageName(), _pdfPage.PdfContent);
                        return _image;
                    }
                }
                return null;
            }

            set
            {
                LicenseGuard.Verify();

                CheckProcessor();
                if (_xObjectProcessor != null)
                {
                    // The old image is detached from this collection and the image under the
                    // current name is deleted, so the old resource is gone before a new one is
                    // added.
                    if (_image != null)
                    {
                        _image.Detach(_xObjectProcessor.GetImages());
                    }

                    if (_xObjectProcessor.GetImage() != null)
                    {
                        _xObjectProcessor.GetImages().Delete(_xObjectProcessor.GetImageName());
                    }

                    if (value != null)
                    {
                        string imageName;
                        // An image built from bytes has no XImage yet: AddTo writes its buffer
                        // into the collection and the content registers the wrapper. An image that
                        // already has an XImage is added to this collection under a new name and
                        // attached under that name.
                        if (value.GetXImage() == null)
                        {
                            imageName = value.AddTo(_xObjectProcessor.GetImages());
                            _pdfPage.PdfContent.AddImage(value);
                        }
                        else
                        {
                            imageName = _xObjectProcessor.GetImages().Add(value.GetXImage());
                            value.Attach(_xObjectProcessor.GetImages(), imageName);
                        }

                        value.SetContent(_pdfPage.PdfContent);
                        _xObjectProcessor.SetDoOperator(new Do(imageName));
                        // With no usable matrix operator (missing, or its index outside 1..Count),
                        // both operators are inserted at the same index after any leading GSave
                        // operators, so the matrix ends up before Do; for operators [GSave, GSave,
                        // X], i is 3 and the result is [GSave, GSave, matrix, Do, X].
                        if (_xObjectProcessor.GetMatrixOperator() == null || _xObjectProcessor.GetMatrixOperator().Index <= 0 || _xObjectProcessor.GetMatrixOperator().Index > _xObjectProcessor.GetOperators().Count)
                        {
                            var i = 1;
                            while (i <= _xObjectProcessor.GetOperators().Count && _xObjectProcessor.GetOperators()[i] is GSave)
                            {
                                i = checked(i + 1);
                            }

                            // Scales the unit square to the image's width and height at the
                            // origin.
                            var concatenateMatrix = new Matrix(value.Width, 0, 0, value.Height, 0, 0);
                            _xObjectProcessor.SetMatrixOperator(new ConcatenateMatrix(concatenateMatrix));
                            _xObjectProcessor.GetOperators().Insert(i, _xObjectProcessor.GetDoOperator());
                            _xObjectProcessor.GetOperators().Insert(i, _xObjectProcessor.GetMatrixOperator());
                        }
                        else
                        {
                            // An existing matrix operator is kept and the new Do is inserted right
                            // after it.
                            _xObjectProcessor.GetOperators().Insert(_xObjectProcessor.GetMatrixOperator().Index + 1, _xObjectProcessor.GetDoOperator());
                        }
                    }

                    // Also assigned when value is null, so removing the image clears the cached
                    // wrapper.
                    _image = value;
                }
                else
                {
                    // Reached when there is no processor, that is when the shape has no parent
                    // form.
                    Guard.ThrowInvalidOperation();
                }
            }
        }

        /// <summary>
        /// Returns null without a parent form; otherwise reuses the processor found for the parent,
        /// or builds one from the shape form's images and contents, which then requires the shape's
        /// own form to be present.
        /// </summary>
        internal virtual XObjectProcessor PdfXObjectProcessor()
        {
            if (GetParentXForm() != null)
            {
                XObjectProcessor imageProc = PdfAssistant.GetXObjectProcessor(GetParentXForm());
                if (imageProc == null)
                {
                    imageProc = new XObjectProcessor(GetXForm().Resources.Images, GetXForm().Contents, null);
                }
                return imageProc;
            }
            return null;
        }

        internal override string GetShapeText() => Text;

        internal override void SetShapeText(string text) => Text = text;

        internal override FormattedTextFragmentCollection GetShapeFormattedTextFragments() => FormattedTextFragments;

        internal override WatermarkableImage GetShapeImage() => Image;

        /// <summary>
        /// Null bytes remove the image; other bytes become an unattached image, which the setter
        /// stores through AddTo.
        /// </summary>
        internal override void SetShapeImage(byte[] image) => Image = image != null ? new PdfWatermarkableImage(image) : null;

        private FormattedTextFragmentCollection CreateFormattedTextFragments()
        {
            // Real formatted text requires both forms to exist and both to be actual XObject
            // forms; every other case gets an empty NoFormattedText collection.
            if (GetParentXForm() == null || GetXForm() == null || !PdfAssistant.IsActuallyXForm(GetParentXForm()))
            {
                return new FormattedTextFragmentCollection(FormattedTextFragmentCollectionType.NoFormattedText);
            }

            if (PdfAssistant.IsActuallyXForm(GetXForm()))
            {
                return new PdfShapeFormattedTextFragmentCollection(GetXForm(), GetParentXForm());
            }

            return new FormattedTextFragmentCollection(FormattedTextFragmentCollectionType.NoFormattedText);
        }

        private void CheckProcessor()
        {
            if (_xObjectProcessor == null)
            {
                _xObjectProcessor = PdfXObjectProcessor();
            }
        }
    }
}
