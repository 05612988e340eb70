/*
 * Wraps one attribute dictionary that belongs to a single owner, and reads and writes typed
 * attribute values in it. The constructor ensures the owner entry exists, which Owner relies on.
 * HasAttribute and SetAttribute compare each key's owner with it and throw on a mismatch.
 * SetAttribute turns the typed value of a StructureAttribute into the matching PDF object and
 * stores it under the key, replacing any previous value.
 */
using DraneZo.Tagged;

namespace DraneZo.LogicalStructure
{
	/// <summary>
	/// Represents the structure attributes.
	/// </summary>
	public class StructureAttributes
    {
        private StructureElement _structureElement;
        private BorderStyle2 _attributes;

        internal StructureAttributes(BorderStyle2 dict, StructureElement element)
        {
            _structureElement = element;
            // Both branches leave the dictionary with an owner entry. An existing entry is kept,
            // and a missing one is filled from the element's DefaultAttributeOwner, so a passed
            // dictionary without an owner gains one.
            if (dict != null)
            {
                _attributes = dict;
                if (!_attributes.__n03e70ab57057d868816778a3(StringTable.gike(-259803124)))
                {
                    _attributes.__nb49603b0857283e0e5208a28(StringTable.gike(-259803124),
                        (IPdfObject)new CosNameObject(_structureElement.DefaultAttributeOwner.ToString()));
                }
            }
            else
            {
                _attributes = new CosObjectMap(_structureElement.hacf());
                _attributes.__nb49603b0857283e0e5208a28(StringTable.gike(-259803124),
                    (IPdfObject)new CosNameObject(_structureElement.DefaultAttributeOwner.ToString()));
            }
        }

        internal BorderStyle2 GetAttributeDictionary()
        {
            return _attributes;
        }

        internal void SetAttributeDictionary(BorderStyle2 newDictionary)
        {
            _attributes = newDictionary;
        }

		/// <summary>
		/// Gets the owner.
		/// </summary>
		public AttributeOwnerStandard Owner
        {
            get
            {
                // Reads the entry the constructor put in place, so it is present unless the
                // dictionary was replaced through SetAttributeDictionary.
                return (AttributeOwnerStandard)ObjectConverter.diok(_attributes[StringTable.gike(-259803124)], null);
            }
        }

		/// <summary>
		/// Gets the structure attribute by specified key.
		/// If this attributes don't exist already, then a new attribute will be created.
		/// </summary>
		/// <param name="key">The attribute key.</param>
		/// <returns>Structure attribute.</returns>
		public StructureAttribute GetAttribute(AttributeKey key)
        {
            // Builds a new StructureAttribute on each call. When the key is absent, the result
            // holds only the key, and nothing is added to the dictionary until SetAttribute is
            // called. An owner mismatch throws from HasAttribute.
            return HasAttribute(key) ? new StructureAttribute(key, _attributes[key.Key]) : new StructureAttribute(key);
        }

        internal bool HasAttribute(AttributeKey attribute)
        {
            if (attribute.Owner != Owner)
            {
                throw new TaggedException(ErrorMessages.bqmw, attribute.Owner.Owner, Owner.Owner);
            }
            return _attributes.__n03e70ab57057d868816778a3(attribute.Key);
        }

		/// <summary>
		/// Assigns an attribute to this structure attributes.
		/// </summary>
		/// <param name="attribute">The attribute to set.</param>
		public void SetAttribute(StructureAttribute attribute)
        {
            // The owner check runs before the initialization check, so a key of the wrong owner
            // reports the owner error even when its value is unset.
            if (attribute.Key.Owner != Owner)
            {
                throw new TaggedException(ErrorMessages.bqmw, attribute.Key.Owner.Owner, Owner.Owner);
            }

            if (!attribute.IsInitializedValue)
            {
                throw new TaggedException(ErrorMessages.bqmz);
            }

            IPdfObject value;

            // The value kinds are tried in a fixed order: name, string, number, name array, number
            // array. The first non-null one is written and the rest are ignored.
            var nameValue = attribute.GetNameValue();
            if (nameValue != null)
            {
                value = (IPdfObject)new CosNameObject(nameValue.Name);
            }
            else
            {
                var stringValue = attribute.GetStringValue();
                if (stringValue != null)
                {
                    value = (IPdfObject)new CosStringObject(_structureElement.hacf(), stringValue);
                }
                else
                {
                    var numberValue = attribute.GetNumberValue();
                    if (numberValue != null)
                    {
                        value = (IPdfObject)new PdfNumber(numberValue.Value);
                    }
                    else
                    {
                        AttributeName[] arrayValue;
                        double?[] arrayNumberValue;
                        if ((arrayValue = attribute.GetArrayValue()) != null)
                        {
                            var array = new AnnotationWrapper(_structureElement.hacf());
                            foreach (var item in arrayValue)
                            {
                                // Null slots are kept as PDF nulls so positions line up. For
                                // example, names A, null, B become a three-item array with a null
                                // in the middle.
                                if (item != null)
                                {
                                    array.Add((IPdfObject)new CosNameObject(item.Name));
                                }
                                else
                                {
                                    array.Add((IPdfObject)new PdfNull());
                                }
                            }
                            value = (IPdfObject)array;
                        }
                        else if ((arrayNumberValue = attribute.GetArrayNumberValue()) != null)
                        {
                            var array = new AnnotationWrapper(_structureElement.hacf());
                            foreach (var item in arrayNumberValue)
                            {
                                // Numbers follow the same rule: 1.5, null, 2 become a three-item
                                // array with a null second item.
                                if (item != null)
                                {
                                    array.Add((IPdfObject)new PdfNumber(item.Value));
                                }
                                else
                                {
                                    array.Add((IPdfObject)new PdfNull());
                                }
                            }
                            value = (IPdfObject)array;
                        }
                        else
                        {
                            // An initialized attribute with none of the kinds set is stored as an
                            // explicit PDF null, and the key is not removed.
                            value = (IPdfObject)new PdfNull();
                        }
                    }
                }
            }

            // Writing under an existing key overwrites the old value.
            _attributes.__nb49603b0857283e0e5208a28(attribute.Key.Key, value);
        }
    }
}
