/*
 * Wraps each annotation of one page in a PdfAnnotation and keeps the page's AnnotationCollection,
 * so removing a wrapper also deletes the underlying annotation.
 */
using DraneZo;
using DraneZo.Annotations;
using GalnoRas.Watermark.Common;

namespace GalnoRas.Watermark.Contents.Pdf
{
	/// <summary>
	/// Contains portion of the <see cref="PdfPage"/>'s annotations.
	/// </summary>
	public class PdfAnnotationCollection : RemoveOnlyListBase<PdfAnnotation>
	{
		private readonly PdfPage page;
		private readonly AnnotationCollection annotations;

		internal PdfAnnotationCollection(PdfPage page)
		{
			this.page = page;
			this.annotations = page.GetPage().Annotations;

			// The library collection is read from index 1 through Count inclusive.
			for (int i = 1;i <= this.annotations.Count;i++)
				GetCollection().Add(new PdfAnnotation(this.annotations[i], page));
		}

		internal void AddAnnotation(Annotation annotation)
		{
			// Only the wrapper list grows here; the page's AnnotationCollection is not changed.
			this.GetCollection().Add(new PdfAnnotation(annotation, this.page));
		}

		internal override void InternalRemoveItem(PdfAnnotation item)
		{
			this.annotations.Delete(item.GetAnnotation());
		}
	}
}
