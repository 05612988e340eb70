/*
 * Creates a figure structure element for an image. The constructor builds a dictionary parented to
 * the document's root element, plus an attribute dictionary holding the image's FixHeight and
 * FixWidth, the given BBox corners and a placement name. ApplyIndex later writes the page's
 * counter value into the dictionary and passes it to the image. The Page setter stores the page's
 * dictionary, and TaggedPdfContent.Add calls both, so a figure is complete only after it has been
 * added to a page.
 */
using DraneZo.TaggedPdf;
using DraneZo;
using DraneZo.Text;
using DraneZo.Structure;

namespace DraneZo.TaggedPdf
{
	public class TaggedPdfFigureElement : TaggedPdfElement
	{
		private StructureTree structureTree;

		private int index;

		private PdfDictionary figureDictionary;

		internal Page pageValue;

		/// <summary>
		/// Separate from TaggedPdfElement.Tag, which is never set for figures; the Tag property
		/// below reads this field.
		/// </summary>
		private string tag;

		internal Image image;

		public TaggedPdfFigureElement(Document doc, Image image, Rectangle BBox) : base(doc)
		{
			this.image = image;
			structureTree = doc.focr.bimg();
			tag = StringTable.zlf(-881705159);
			PdfBaseObject attributes;
			ContentSequence bboxArray, attributeArray;
			// doc.TaggedPdfContent must already exist, because its frhq becomes this figure's
			// parent entry.
			PdfBaseObject parentObject = doc.TaggedPdfContent.structureElement.frhq;
			IPdfReference reference = new PdfObjectReference(structureTree);
			figureDictionary = new PdfDictionary(structureTree, structureTree.adky().bunf(), 0, (IContentItem)reference);
			figureDictionary.afir().bmfu(StringTable.zlf(-881161778), (IContentItem)new PdfName(StringTable.zlf(-881721537)));
			figureDictionary.afir().bmfu(StringTable.zlf(-881163824), (IContentItem)parentObject);
			figureDictionary.afir().bmfu(StringTable.zlf(-881165816), (IContentItem)new PdfName(tag));
			figureDictionary.afir().bmfu(StringTable.zlf(-881165793), (IContentItem)new PdfString(structureTree, StringTable.zlf(-881184938)));
			figureDictionary.afir().bmfu(StringTable.zlf(-881160296), (IContentItem)new PdfString(structureTree, StringTable.zlf(-881754036)));
			attributeArray = new PdfArray(structureTree);
			figureDictionary.afir().bmfu(StringTable.zlf(-881163757), (IContentItem)attributeArray);
			PdfObjectReference attributesReference = new PdfObjectReference(structureTree);
			attributes = new PdfDictionary(structureTree, structureTree.adky().bunf(), 0, (IContentItem)attributesReference);
			attributeArray.akam((IContentItem)attributes);
			attributes.afir().bmfu(StringTable.zlf(-881165925), (IContentItem)new PdfName(StringTable.zlf(-881670596)));
			attributes.afir().bmfu(StringTable.zlf(-881162046), (IContentItem)new KerningItem(image.FixHeight));
			attributes.afir().bmfu(StringTable.zlf(-881161822), (IContentItem)new KerningItem(image.FixWidth));
			bboxArray = new PdfArray(structureTree);
			PdfBaseObject bboxObject = new PdfDictionary(structureTree, structureTree.adky().bunf(), 0, (IContentItem)bboxArray);
			attributes.afir().bmfu(StringTable.zlf(-881187764), (IContentItem)bboxObject);
			// Corners are appended in LLX, LLY, URX, URY order. A 100 by 50 box at the origin
			// gives 0, 0, 100, 50.
			bboxArray.akam((IContentItem)new KerningItem(BBox.LLX));
			bboxArray.akam((IContentItem)new KerningItem(BBox.LLY));
			bboxArray.akam((IContentItem)new KerningItem(BBox.URX));
			bboxArray.akam((IContentItem)new KerningItem(BBox.URY));
			PdfName placementName = new PdfName(StringTable.zlf(-881721497));
			PdfBaseObject placementObject = new PdfDictionary(structureTree, structureTree.adky().bunf(), 0, (IContentItem)placementName);
			attributes.afir().bmfu(StringTable.zlf(-881705002), (IContentItem)placementObject);
			structureElement = new DraneZo.Structure.FigureElement((PdfBaseObject)figureDictionary);
		}

		/// <summary>
		/// Each call puts in a fresh one-item array, so calling it with 2 and then 5 leaves only 5
		/// in the dictionary and passes 5 to the image.
		/// </summary>
		internal void ApplyIndex(int newIndex)
		{
			index = newIndex;
			ContentSequence kids = new PdfArray(structureTree);
			kids.akam((IContentItem)new KerningItem((double)GetIndex()));
			figureDictionary.afir().bmfu(StringTable.zlf(-881165871), (IContentItem)kids);
			image.fqcq(index);
		}

		internal int GetIndex()
		{
			return index;
		}

		public DraneZo.Page Page
		{
			get
			{
				return pageValue;
			}
			set
			{
				pageValue = value;
				// If value is null, reading pageValue.fqup throws NullReferenceException after the
				// field has already been assigned.
				structureElement.frhq.afir().bmfu(StringTable.zlf(-881838224), (IContentItem)((object)pageValue.fqup.focr.bimg().aqvp().asqn(pageValue.Number) as PdfDictionary));
			}
		}

		public string Tag
		{
			get
			{
				return tag;
			}
		}

	}
}
