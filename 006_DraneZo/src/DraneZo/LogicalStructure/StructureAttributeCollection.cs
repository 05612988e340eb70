/*
 * Keeps the list of attribute dictionaries attached to a structure element, and finds or adds the
 * one that belongs to a given owner standard. The constructor turns the source into an object
 * whose GetSdl list holds dictionaries. A null source gets a new array seeded with one
 * default-owner dictionary. A source that already has a list is used as it is. A source that is a
 * single dictionary is placed in a new array. GetAttributes and CreateAttributes both go through
 * FindAttributes, which scans that list for a dictionary with a matching owner entry and appends a
 * new one only when asked to create.
 */
namespace DraneZo.LogicalStructure
{
    public class StructureAttributeCollection
    {
        private StructureElement element;
        private IStreamObject attributeObject;
        internal StructureAttributeCollection(IStreamObject source, StructureElement structureElement)
        {
            element = structureElement;
            // With no source, the default dictionary comes from a StructureAttributes built with a
            // null dictionary, so it already carries the element's DefaultAttributeOwner.
            if (source == null)
            {
                JsonArrayNode array = new JsonArrayNode(structureElement.GetDocument());
                attributeObject = PdfObjectFactory.CreateDictionaryWithParent(
                    structureElement.GetDocument(),
                    structureElement.GetDocument().GetObjectTable().GetNextObjectNumber(),
                    0,
                    array);
                attributeObject.GetSdl().Add(new StructureAttributes(null, structureElement).GetAttributeDictionary());
            }
            else if (source.GetSdl() != null)
            {
                attributeObject = source;
            }
            else if (source.GetDictionary() != null)
            {
                JsonArrayNode array = new JsonArrayNode(structureElement.GetDocument());
                attributeObject = PdfObjectFactory.CreateDictionaryWithParent(
                    structureElement.GetDocument(),
                    structureElement.GetDocument().GetObjectTable().GetNextObjectNumber(),
                    0,
                    array);
                // The source dictionary becomes the only element of the new array, so lookups
                // still find it.
                array.Add(source);
            }
        }
        internal IStreamObject GetAttributeObject()
        {
            return attributeObject;
        }
        internal void SetAttributeObject(IStreamObject value)
        {
            attributeObject = value;
        }
        public StructureAttributes GetAttributes(AttributeOwnerStandard ownerStandard)
        {
            return FindAttributes(ownerStandard, false);
        }
        public StructureAttributes CreateAttributes(AttributeOwnerStandard ownerStandard)
        {
            return FindAttributes(ownerStandard, true);
        }
        private StructureAttributes FindAttributes(AttributeOwnerStandard ownerStandard, bool create)
        {
            INamedValueMap attributes = default;
            IMutableNodeList list = GetAttributeObject() != null ? GetAttributeObject().GetSdl() : null;
            // A missing attribute object and a missing list are both reported as TaggedException
            // Message06, not as a null result.
            if (list == null)
            {
                throw new DraneZo.Tagged.TaggedException(
                    MessageTemplate.Message06,
                    System.Array.Empty<string>());
            }

            // Scanning stops at the first match, so if two dictionaries share an owner, the later
            // one is never returned.
            foreach (IStreamObject item in list)
            {
                INamedValueMap dictionary = item.GetDictionary();
                // Items that are not dictionaries, or that lack the owner key, are skipped, and
                // the owner entry's string form must equal ownerStandard.Owner exactly.
                if (dictionary != null &&
                    dictionary.ContainsKey(StringDecoder2.GetString(1580565986)) &&
                    ExpressionHelper.ToStringOrDefault(dictionary[StringDecoder2.GetString(1580565986)], null) == ownerStandard.Owner)
                {
                    attributes = dictionary;
                    return new StructureAttributes(attributes, element);
                }
            }
            // The new dictionary holds only the owner entry and goes at the end of the list, so a
            // later lookup for the same owner finds it instead of creating another.
            if (create)
            {
                attributes = new DictionaryNode(element.GetDocument());
                attributes.AddChild(StringDecoder2.GetString(1580565986), new PathReference(ownerStandard.Owner));
                list.Add(attributes);
                return new StructureAttributes(attributes, element);
            }
            // When nothing matches and create is false, the caller gets null.
            return null;
        }
    }
}
