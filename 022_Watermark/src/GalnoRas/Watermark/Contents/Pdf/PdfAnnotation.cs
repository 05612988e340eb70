using DraneZo;
using DraneZo.Annotations;
using GalnoRas.Watermark.Exceptions;

namespace GalnoRas.Watermark.Contents.Pdf
{
	/// <summary>
	/// Represents a PDF annotation.
	/// </summary>
	public class PdfAnnotation : PdfShape
	{
		private readonly Size size;
        private readonly Point position;
        private readonly XForm appearanceXForm;
		private readonly XForm contentsXForm;
		private readonly double rotateAngle;
		private PdfPage page;
        private Annotation annotation;

		internal PdfAnnotation(Annotation annotation, PdfPage page)
			: base(page)
		{
			this.SetAnnotation(annotation);
			this.SetPage(page);
			// Size, position and rotation are computed only when the annotation has a non-null
			// normal appearance; otherwise these fields keep their default values.
			if (annotation.Appearance.ContainsKey(Constant.NormalAppearance))
			{
				if (annotation.Appearance[Constant.NormalAppearance] != null)
				{
					appearanceXForm = annotation.Appearance[Constant.NormalAppearance];
					double scaleX = 1;
					double scaleY = 1;
					if (appearanceXForm.NotNull())
					{
						// The scale factors stretch the appearance bounding box onto the
						// annotation rectangle. For example, a box 50 wide drawn into an
						// annotation 100 wide gives scaleX 2.
						scaleX = this.GetAnnotation().Width / appearanceXForm.BBox.Width;
						scaleY = this.GetAnnotation().Height / appearanceXForm.BBox.Height;
					}
					// The matrix places the scaled appearance at the rectangle's lower-left
					// corner. Page rotation and then the form's own transform are applied after
					// it, and reordering these steps changes the result.
					Matrix matrix = new Matrix(scaleX, 0, 0, scaleY, this.GetAnnotation().Rect.LLX, this.GetAnnotation().Rect.LLY);
					matrix = matrix.Multiply(page.GetPage().RotationMatrix);
					matrix = appearanceXForm.ApplyTransform(matrix);
					rotateAngle = matrix.ApplyTransformToRotationDegree();
					contentsXForm = appearanceXForm.GetContentsXForm();
					if (contentsXForm.NotNull())
					{
						// A contents rectangle equal to the unit square (0,0,1,1) is not measured;
						// the bounding box is used instead. The double.Epsilon tolerance means
						// only an essentially exact match counts.
						Rectangle contentRect = (contentsXForm.Rectangle.NearEquals(new Rectangle(0, 0, 1, 1), double.Epsilon))
							? contentsXForm.BBox
							: contentsXForm.Rectangle;

						size = contentRect.ApplyTransform(matrix);
						Rectangle transformedRect = matrix.Transform(contentRect);
						position = new Point(transformedRect.LLX, transformedRect.LLY);
					}
					else
					{
						// Without a contents form, the size is the unrotated annotation rectangle,
						// while the position still follows the page rotation.
						size = new Size(annotation.Rect.Width, annotation.Rect.Height);

                        Rectangle transformedRect = page.GetPage().RotationMatrix.Transform(annotation.Rect);
                        position = new Point(transformedRect.LLX, transformedRect.LLY);
                    }
				}
			}
		}

		/// <summary>
		/// Gets annotation's PDF page.
		/// </summary>
		public PdfPage Page => page;

		private void SetPage(PdfPage page) => this.page = page;

		/// <summary>
		/// Gets annotation type of the <see cref="PdfAnnotation"/>.
		/// </summary>
		public PdfAnnotationType AnnotationType => GetAnnotation().AnnotationType;

		/// <summary>
		/// Gets X coordinate of the left lower corner of annotation.
		/// </summary>
		public override double X => position.GetX();

		/// <summary>
		/// Gets Y coordinate of the left lower corner of annotation.
		/// </summary>
		public override double Y => position.GetY();

		/// <summary>
		/// Gets rotate angle of the <see cref="PdfAnnotation"/>.
		/// </summary>
		public override double RotateAngle => rotateAngle;

		/// <summary>
		/// Gets width of the <see cref="PdfAnnotation"/>.
		/// </summary>
		public override double Width => size.GetWidth();

		/// <summary>
		/// Gets height of the <see cref="PdfAnnotation"/>.
		/// </summary>
		public override double Height => size.GetHeight();

		internal Annotation GetAnnotation() => annotation;

		private void SetAnnotation(Annotation annotation) => this.annotation = annotation;

		/// <summary>
		/// Gets annotation appearance XForm.
		/// </summary>
		internal override XForm XForm => appearanceXForm;

		/// <summary>
		/// Gets annotation XForm.
		/// </summary>
		internal override XForm XForm2 => contentsXForm;
	}
}
