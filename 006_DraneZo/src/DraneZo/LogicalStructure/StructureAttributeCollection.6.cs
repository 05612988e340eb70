/*
 * Wraps the array of attribute objects attached to a structure element and lets callers look up,
 * or add, the attribute dictionary for a given owner. The constructor leaves the container as a
 * node whose GetParentNode yields that array. It builds a new array when none is given or when the
 * data holds a single dictionary. GetAttributes and CreateAttributes both go through
 * FindAttributes, which matches dictionaries on their owner entry and appends a new one when
 * asked.
 */
using System;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Represents a structure attributes collection. Used to get attribute objects that apply to the content item.
    /// </summary>
    public class StructureAttributeCollection
    {
        private StructureElement structureElement;
        private IDomNode container;

        internal StructureAttributeCollection(IDomNode data, StructureElement element)
        {
            structureElement = element;
            // With no data, a new array is wrapped by ColorSpaceFactory.CreateIndirectObject using
            // the owner's next object number and 0. It is seeded with one dictionary whose owner
            // is the element's DefaultAttributeOwner.
            if (data == null)
            {
                var arr = new PdfArray(element.GetPropertyNode());
                container = ColorSpaceFactory.CreateIndirectObject(element.GetPropertyNode(), element.GetPropertyNode().GetOwner().GetNextObjectNumber(), 0, arr);

                var newAttributes = new StructureAttributes(element);
                container.GetParentNode().Add(newAttributes.GetDictionary());
            }
            else if (data.GetParentNode() != null)
            {
                container = data;
            }
            else if (data.GetDocument() != null)
            {
                // A single dictionary is placed in a new one-item array so that FindAttributes can
                // always iterate.
                var arr = new PdfArray(element.GetPropertyNode());
                container = ColorSpaceFactory.CreateIndirectObject(element.GetPropertyNode(), element.GetPropertyNode().GetOwner().GetNextObjectNumber(), 0, arr);
                arr.Add(data);
            }
            else
            {
                // Data that yields neither an array nor a dictionary is rejected.
                throw new NotImplementedException();
            }
        }

        /// <returns>Underlaying COS object</returns>
        internal IDomNode GetContainer()
        {
            return container;
        }

        /// <summary>
        /// Internal usage only. Sets the underlying COS object
        /// </summary>
        internal void SetContainer(IDomNode stm)
        {
            container = stm;
        }

        /// <summary>
        /// Gets attribute objects that apply to the content item.
        /// </summary>
        public StructureAttributes GetAttributes(AttributeOwnerStandard ownerStandard)
        {
            // Returns null when no dictionary for this owner exists.
            return FindAttributes(ownerStandard, false);
        }

        /// <summary>
        /// Creates attributes object. If attribute object of a specified owner exists, that object is returned. 
        /// </summary>
        public StructureAttributes CreateAttributes(AttributeOwnerStandard ownerStandard)
        {
            return FindAttributes(ownerStandard, true);
        }

        private StructureAttributes FindAttributes(AttributeOwnerStandard ownerStandard, bool create)
        {
            IPropertyDictionary dictionary;
            // Throws AttributesNotFound if SetContainer has given a node that yields no array.
            var arr = GetContainer().GetParentNode();
            if (arr == null)
            {
                throw new DraneZo.Tagged.TaggedException(ErrorMessages.AttributesNotFound, Array.Empty<string>());
            }

            // Items that yield no dictionary are skipped. The first dictionary whose owner text
            // equals ownerStandard.Owner wins, so a later duplicate is never returned.
            foreach (IDomNode child in arr)
            {
                var curDic = child.GetDocument();
                if (curDic != null && curDic.ContainsKey(StringTable2.GetString2(2122171111)))
                {
                    if (ObjectConverter.ConvertToString(curDic[StringTable2.GetString2(2122171111)], null) == ownerStandard.Owner)
                    {
                        return new StructureAttributes(curDic, structureElement);
                    }
                }
            }

            // The new dictionary is appended to the same array, so a later GetAttributes for this
            // owner finds it.
            if (create)
            {
                dictionary = new CosDictionaryObject(structureElement.GetPropertyNode());
                dictionary.SetValue(StringTable2.GetString2(2122171111), new PdfName(ownerStandard.Owner));
                arr.Add(dictionary);
                return new StructureAttributes(dictionary, structureElement);
            }

            return null;
        }
    }
}
