/*
 * Wraps an element's attribute entry as a collection of attribute dictionaries, one per owner. The
 * constructor turns whatever entry it receives (none, a collection, or a single dictionary) into a
 * collection object. FindAttributes scans that collection by the value under the key that
 * StructureAttributes.Owner reads, and either returns the first match or appends a new dictionary.
 * GetAttributes and CreateAttributes differ only in whether a missing owner gets created.
 */
using DraneZo.Tagged;
using System;

namespace DraneZo.LogicalStructure
{
	/// <summary>
	/// Represents a collection of structure attributes associated with a structure element.
	/// </summary>
    public class StructureAttributeCollection
    {
        private StructureElement _structureElement;
        private IPdfObject _dictionary;

        internal StructureAttributeCollection(IPdfObject dict, StructureElement element)
        {
            _structureElement = element;
            // With no existing entry, a fresh collection is made and seeded with one dictionary
            // whose owner is the element's DefaultAttributeOwner. GetAttributes for that owner
            // therefore succeeds without a CreateAttributes call.
            if (dict == null)
            {
                var storage = new AnnotationWrapper(element.hacf());
                _dictionary = PdfObjectFactory.dlgq(element.hacf(), element.hacf().GetStyle().__nbc37d2b06aae1501981c30bb(), 0, (IPdfObject)storage);
                _dictionary
                    .GetNumberValue()
                    .Add((IPdfObject)new StructureAttributes(null, element).GetAttributeDictionary());
            }
            else if (dict.GetNumberValue() != null)
            {
                _dictionary = dict;
            }
            else if (dict.GetStreamValue() != null)
            {
                // A lone dictionary is wrapped as the only item of a new collection, so
                // FindAttributes can always iterate a collection.
                var storage = new AnnotationWrapper(element.hacf());
                _dictionary = PdfObjectFactory.dlgq(element.hacf(), element.hacf().GetStyle().__nbc37d2b06aae1501981c30bb(), 0, (IPdfObject)storage);
                storage.Add(dict);
            }
            else
            {
                // Any other kind of entry is rejected instead of being replaced.
                throw new NotSupportedException();
            }
        }

        internal IPdfObject GetAttributeObject()
        {
            return _dictionary;
        }

        internal void SetAttributeObject(IPdfObject newDictionary)
        {
            _dictionary = newDictionary;
        }

		/// <summary>
		/// Gets the structure attributes by specified owner standard.
		/// </summary>
		/// <param name="ownerStandard">The owner standard.</param>
		/// <returns>Structure attributes.</returns>
		public StructureAttributes GetAttributes(AttributeOwnerStandard ownerStandard)
		{
            return FindAttributes(ownerStandard, false);
        }

		/// <summary>
		/// Creates structure attributes by specified owner standard.
		/// </summary>
		/// <param name="ownerStandard">The owner standard.</param>
		/// <returns>Structure attributes.</returns>
		public StructureAttributes CreateAttributes(AttributeOwnerStandard ownerStandard)
		{
            return FindAttributes(ownerStandard, true);
        }

        private StructureAttributes FindAttributes(AttributeOwnerStandard owner, bool createIfNotExists)
        {
            BorderStyle2 attributesItem = default;

            var dictItems = GetAttributeObject().GetNumberValue();
            // This is reached when the stored object has no collection view, for example after
            // SetAttributeObject was given a non-collection object.
            if (dictItems == null)
                throw new TaggedException(ErrorMessages.bqmv);

            foreach (IPdfObject item in dictItems)
            {
                var attributes = item.GetStreamValue();
                // Items that are not dictionaries, or that lack the owner key, are skipped. When
                // several dictionaries share an owner, the first one wins.
                if (attributes != null && attributes.__n03e70ab57057d868816778a3(StringTable.gike(-259803124)) && ((ObjectConverter.diok(attributes[StringTable.gike(-259803124)], null) == owner.Owner)))
                {
                    return new StructureAttributes(attributes, _structureElement);
                }
                attributesItem = attributes;
            }

            // Example: a collection holding only a Layout dictionary, asked for Table with create
            // set, gains a second dictionary whose owner entry is the Table name, and that
            // dictionary is returned. Without create, the result is null.
            if (createIfNotExists)
            {
                attributesItem = new CosObjectMap(_structureElement.hacf());
                attributesItem.__nb49603b0857283e0e5208a28(StringTable.gike(-259803124), (IPdfObject)new CosNameObject(owner.Owner));

                dictItems.Add((IPdfObject)attributesItem);
                return new StructureAttributes(attributesItem, _structureElement);
            }
            return null;
        }
    }
}
