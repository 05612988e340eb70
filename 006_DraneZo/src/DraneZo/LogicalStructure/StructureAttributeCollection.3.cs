/*
 * Manages the array of attribute dictionaries attached to a structure element. It finds a
 * dictionary by its "O" owner entry, or appends a new one. The constructor makes sure the
 * container is always array-shaped, whether the source is absent, already an array, or a single
 * dictionary. GetOrCreateAttributes depends on that array shape.
 */
using DraneZo.Tagged;

namespace DraneZo.LogicalStructure
{
	public class StructureAttributeCollection
	{
		private StructureElement element;

		private IDocumentObject container;

		/// <summary>
		/// With a null source, a new array is created that already holds one dictionary for the
		/// default owner. An array source is used as it is. A single dictionary is wrapped in a new
		/// array. Any other source throws.
		/// </summary>
		internal StructureAttributeCollection(IDocumentObject source, StructureElement structureElement)
		{
			element = structureElement;
			if (source == null)
			{
				IItemList3 list = new DirectPdfArray(structureElement.hhdg());
				container = PdfObjectFactory.gcsv(structureElement.hhdg(), structureElement.hhdg().GetStyle().__n10a886427af2c2060bc77da3(), 0, (IDocumentObject)list);
				container.GetLayout().__n015ae0946d4d309b01699e0f((IDocumentObject)new StructureAttributes(null, structureElement).GetDictionary());
			}
			else if (source.GetLayout() != null)
			{
				container = source;
			}
			else
			{
				if (source.__nce988007bbac7410c647fb11() == null)
				{
					throw new System.NotImplementedException();
				}
				IItemList3 list2 = new DirectPdfArray(structureElement.hhdg());
				container = PdfObjectFactory.gcsv(structureElement.hhdg(), structureElement.hhdg().GetStyle().__n10a886427af2c2060bc77da3(), 0, (IDocumentObject)list2);
				list2.__n015ae0946d4d309b01699e0f(source);
			}
		}

		internal IDocumentObject GetContainer()
		{
			return container;
		}

		internal void SetContainer(IDocumentObject value)
		{
			container = value;
		}

		public StructureAttributes GetAttributes(AttributeOwnerStandard ownerStandard)
		{
			return GetOrCreateAttributes(ownerStandard, false);
		}

		public StructureAttributes CreateAttributes(AttributeOwnerStandard ownerStandard)
		{
			return GetOrCreateAttributes(ownerStandard, create: true);
		}

		/// <summary>
		/// Returns the first dictionary whose "O" value equals the owner string. If none matches,
		/// it appends a new dictionary with only "O" set when create is true, or returns null
		/// otherwise. Duplicate owners resolve to the earliest entry.
		/// </summary>
		private StructureAttributes GetOrCreateAttributes(AttributeOwnerStandard ownerStandard, bool create)
		{
			IItemList3 items = GetContainer().GetLayout();
			if (items == null)
			{
				// A container that has no array form cannot be searched.
				throw new TaggedException(ExceptionMessages.diqz);
			}
			foreach (IDocumentObject item in items)
			{
				INamedObjectCollection dictionary = item.__nce988007bbac7410c647fb11();
				if (dictionary != null && dictionary.__n2df2806579443dbb33beeca3("O") && ValueConverter4.fjsx(dictionary["O"], null) == ownerStandard.Owner)
				{
					return new StructureAttributes(dictionary, element);
				}
			}
			if (create)
			{
				INamedObjectCollection newDictionary = new PdfDictionary(element.hhdg());
				newDictionary.__n0b2088b2941d5cfd5cadc479("O", new PdfName(ownerStandard.Owner));
				items.__n015ae0946d4d309b01699e0f((IDocumentObject)newDictionary);
				return new StructureAttributes(newDictionary, element);
			}
			return null;
		}
	}
}
