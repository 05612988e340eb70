/*
 * Base of every tagged element. It holds the tag, MCID, page, parent and a TaggedPdfChildElements
 * created in the constructor with this element as owner. Subclasses assign structureElement,
 * because TaggedPdfChildElements.Add reads structureElement.frhq of both the child and the owner.
 */
using DraneZo;
using DraneZo.TaggedPdf;
using DraneZo.Text;
using DraneZo.Structure;

namespace DraneZo.TaggedPdf
{
	public class TaggedPdfElement
	{
		private StructureTree structureTree;

		private DraneZo.Page page;

		internal bool IsMarked;

		private int mcid;

		private string tag;

		internal DraneZo.Structure.Element structureElement;

		private TaggedPdfElement parent;

		internal DraneZo.TaggedPdf.TaggedPdfChildElements children;

		internal TaggedPdfElement(Document document)
		{
			StructureTree tree = document.focr.bimg();
			children = new DraneZo.TaggedPdf.TaggedPdfChildElements(tree, this);
			new PdfObjectReference(tree);
		}

		public virtual int MCID
		{
			get
			{
				return mcid;
			}
			set
			{
				mcid = value;
			}
		}

		public string Tag
		{
			get
			{
				return tag;
			}
			set
			{
				tag = value;
			}
		}

		/// <summary>
		/// The text and figure subclasses declare their own Page without override, so which Page
		/// runs depends on the variable's static type.
		/// </summary>
		public virtual DraneZo.Page Page
		{
			get
			{
				return page;
			}
		}

		internal virtual void SetPage(DraneZo.Page page)
		{
			this.page = page;
		}

		public TaggedPdfElement Parent
		{
			get
			{
				return parent;
			}
		}

		internal void SetParent(TaggedPdfElement parent)
		{
			this.parent = parent;
		}

		public DraneZo.TaggedPdf.TaggedPdfChildElements ChildElements
		{
			get
			{
				return children;
			}
		}

		public void Add(DraneZo.Page page, TaggedPdfElement element)
		{
			// The page is set here because the child collection records only the parent.
			element.SetPage(page);
			children.Add(element);
		}

	}
}
