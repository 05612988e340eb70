using DraneZo;
using GalnoRas.Watermark.Exceptions;
using System;
using DraneZo.Operators;
using DraneZo.Text;
using aspose = DraneZo.Artifact;

namespace GalnoRas.Watermark.Contents.Pdf
{
    /// <summary>
    /// Represents an artifact.
    /// </summary>
    public class PdfArtifact : PdfShape
    {
        private readonly DraneZo.Matrix matrix;
        private readonly Size size;
        private readonly Point position;
        private readonly XForm m_XForm;
        private PdfPage page;
        private aspose artifact;

        /// <summary>
        /// Initializes a new <see cref="PdfArtifact"/> class.
        /// </summary>
        internal PdfArtifact(aspose artifact, PdfPage page) : base(page)
        {
            this.SetArtifact(artifact);
            // The matrix starts from the page rotation. Each concatenate-matrix operator in the
            // artifact contents is then multiplied in front of it, in stream order.
            matrix = page.GetPage().RotationMatrix;

            foreach (var op in Artifact.Contents)
            {
                ConcatenateMatrix cm = op as ConcatenateMatrix;

                if (cm != null)
                {
                    // Operand order matters here, because matrix multiplication is not
                    // commutative.
                    matrix = cm.Matrix.Multiply(matrix);
                }
            }

            if (Artifact.Form != null)
            {
                // The form's own transform is applied last, after the content-stream matrices.
                matrix = Artifact.Form.ApplyTransform(matrix);

				m_XForm = artifact.Form.GetContentsXForm();
				// If the form has no contents XForm, size and position keep their default values.
				if (m_XForm.NotNull())
				{
                    size = m_XForm.Rectangle.ApplyTransform(matrix);
					var outRect = matrix.Transform(m_XForm.Rectangle);
					position = new Point(outRect.LLX, outRect.LLY);
				}
            }
            else if (Artifact.Image != null)
            {
                // An image is painted into the unit square, so transforming (0,0,1,1) gives its
                // placed bounds. For example, a scale of 200×100 with a translation of (50,60)
                // gives position (50,60) and size 200×100.
                var rect = matrix.Transform(new Rectangle(0, 0, 1, 1));
                position = new Point(rect.LLX, rect.LLY);
                size = new Size(rect.Width, rect.Height);
            }
            else
            {
                // Artifacts with neither a form nor an image report zero position and zero size.
                position = new Point(0, 0);
                size = new Size(0, 0);
            }

            this.SetPage(page);
        }

        /// <summary>
        /// Gets artifact's PDF page.
        /// </summary>
        public PdfPage Page => page;

        private void SetPage(PdfPage page) => this.page = page;

        /// <summary>
        /// Gets or sets artifact's text.
        /// </summary>
        public override string Text
        {
            // The getter reads the artifact's own text, while the setter is handled by the base
            // shape.
            get => Artifact.Text;
            set => base.Text = value;
        }

        /// <summary>
        /// Gets artifact type.
        /// </summary>
        public PdfArtifactType ArtifactType => Artifact.Type;

        /// <summary>
        /// Gets artifact subtype.
        /// </summary>
        public PdfArtifactSubtype ArtifactSubtype => Artifact.Subtype;

        /// <summary>
        /// Gets artifact opacity value.
        /// </summary>
        public double Opacity => Artifact.Opacity;

        /// <summary>
        /// Gets X coordinate of the artifact.
        /// </summary>
        public override double X => position.GetX();

        /// <summary>
        /// Gets Y coordinate of the artifact.
        /// </summary>
        public override double Y => position.GetY();

        /// <summary>
        /// Gets rotated angle of the <see cref="PdfArtifact"/>.
        /// </summary>
        public override double RotateAngle => matrix.ApplyTransformToRotationDegree();

        /// <summary>
        /// Gets width of the artifact.
        /// </summary>
        public override double Width => size.GetWidth();

        /// <summary>
        /// Gets height of the artifact.
        /// </summary>
        public override double Height => size.GetHeight();

        internal aspose Artifact => artifact;

        private void SetArtifact(aspose artifact) => this.artifact = artifact;

        /// <summary>
        /// Gets artifact appearance XForm.
        /// </summary>
        internal override XForm XForm => Artifact.Form;

        /// <summary>
        /// Gets artifact XForm.
        /// </summary>
        internal override XForm XForm2 => m_XForm;
    }
}
