/*
 * Wraps the attribute array of a StructureElement and finds or adds attribute dictionaries in it
 * by owner. The constructor turns whatever node it receives into an array: null gives a new
 * indirect array holding one default StructureAttributes dictionary, an array is used as is, and a
 * single dictionary is wrapped in a new array. GetAttributes and CreateAttributes share one
 * private lookup that scans the array for a dictionary whose owner entry matches. Only
 * CreateAttributes appends a new dictionary when no match is found. Each result is a new
 * StructureAttributes wrapper over a dictionary held in the array, so edits made through it land
 * in that array.
 */
using System;
using DraneZo.Tagged;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Provides access to a set of attribute (<see cref="StructureAttributes"/>) objects.
    /// </summary>
    public class StructureAttributeCollection
    {
        /// <summary>
        /// Supplies the tag context for new objects, and every StructureAttributes returned by the
        /// lookup is bound to it.
        /// </summary>
        private StructureElement _structElem;
        /// <summary>
        /// Holds the array form of the attributes, which GetAttributes needs; GetAttributes throws
        /// TaggedException when GetRange() on it yields null.
        /// </summary>
        private IDocumentNode2 _attributeArray;

        internal StructureAttributeCollection(IDocumentNode2 attributes, StructureElement structureElement)
        {
            _structElem = structureElement;
            // Any other node kind, one that is neither an array nor a dictionary, reaches the
            // NotSupportedException at the end.
            if (attributes == null)
            {
                PdfArray arrayTemp = new AnnotationReference(structureElement.GetTagContext());
                _attributeArray = PdfObjectFactory.CreateIndirect(structureElement.GetTagContext(), structureElement.GetTagContext().GetParent().GetObjectTable(), 0, (IDocumentNode2)arrayTemp);
                // Even with no input, the array starts with one dictionary, owned by the element's
                // DefaultAttributeOwner as set in the StructureAttributes constructor.
                _attributeArray.GetRange().Add((IDocumentNode2)new StructureAttributes(null, structureElement).GetDictionary());
            }
            else if (attributes.GetRange() != null)
                _attributeArray = attributes;
            else if (attributes.GetCollection() != null)
            {
                PdfArray arrayTemp = new AnnotationReference(structureElement.GetTagContext());
                _attributeArray = PdfObjectFactory.CreateIndirect(structureElement.GetTagContext(), structureElement.GetTagContext().GetParent().GetObjectTable(), 0, (IDocumentNode2)arrayTemp);
                // The existing dictionary becomes the only item of the new array, so later lookups
                // treat it like any other array entry.
                arrayTemp.Add(attributes);
            }
            else
                throw new NotSupportedException();
        }

        internal IDocumentNode2 GetAttributeDictionary() => _attributeArray;

        internal void SetAttributeDictionary(IDocumentNode2 attributeArray) => _attributeArray = attributeArray;

        /// <summary>
        /// Gets a <see cref="StructureAttributes"/> object, owned by <paramref name="ownerStandard"/>.
        /// </summary>
        /// <param name="ownerStandard">The owner of attributes.</param>
        /// <returns>If there is not a <see cref="StructureAttributes"/> object with such <paramref name="ownerStandard"/>, returns null.</returns>
        public StructureAttributes GetAttributes(AttributeOwnerStandard ownerStandard) =>
            this.GetAttributes(ownerStandard, false);

        /// <summary>
        /// Creates a <see cref="StructureAttributes"/> object, owned by <paramref name="ownerStandard"/>.
        /// </summary>
        /// <param name="ownerStandard">The owner of attributes.</param>
        /// <returns>Returns a <see cref="StructureAttributes"/> object.</returns>
        public StructureAttributes CreateAttributes(AttributeOwnerStandard ownerStandard) =>
            this.GetAttributes(ownerStandard, true);

        private StructureAttributes GetAttributes(AttributeOwnerStandard owner, bool createIfNotPresent)
        {
            PdfArray attributeArray = GetAttributeDictionary().GetRange();
            if (attributeArray == null)
                throw new TaggedException(TaggedErrorMessage.AttributesNotArray, Array.Empty<string>());
            foreach (IDocumentNode2 item in attributeArray)
            {
                IObjectDictionary attributeDictionary = item.GetCollection();
                // Items that are not dictionaries or lack the owner entry are skipped; the first
                // dictionary whose owner name equals owner.Owner is returned, so any later
                // duplicate for that owner is never reached.
                if (attributeDictionary != null && attributeDictionary.ContainsKey(StringTable2.GetString2(-1499532299)) && ContentPlacer.ToNameString(attributeDictionary[StringTable2.GetString2(-1499532299)], null) == owner.Owner)
                    return new StructureAttributes(attributeDictionary, _structElem);
            }
            if (createIfNotPresent)
            {
                IObjectDictionary attributeDictionary = new PdfDictionaryObject(_structElem.GetTagContext());
                attributeDictionary.Set(StringTable2.GetString2(-1499532299), new PdfName(owner.Owner));
                // Appended at the end, so a later lookup for the same owner finds this dictionary
                // instead of creating another one.
                attributeArray.Add((IDocumentNode2)attributeDictionary);
                return new StructureAttributes(attributeDictionary, _structElem);
            }
            return null;
        }
    }
}
