/*
 * Wraps one attribute dictionary of a structure element, tied to a single owner stored in the
 * dictionary's owner entry. The constructor makes sure that entry exists, defaulting it to the
 * element's DefaultAttributeOwner. GetAttribute builds a StructureAttribute from the entry named
 * by the key. SetAttribute turns a StructureAttribute back into a PDF object and stores it under
 * that key. Both reject keys whose owner differs from this dictionary's owner.
 */
namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Represents a standard attributes that describe the appearance of content item  
    /// </summary>
    public partial class StructureAttributes
    {
        private StructureElement structureElement;
        private IPropertyDictionary dictionary;

        internal StructureAttributes(IPropertyDictionary data, StructureElement element)
        {
            structureElement = element;
            if (data != null)
            {
                dictionary = data;
                // An existing owner entry is kept, so a dictionary found by FindAttributes keeps
                // the owner it was matched on.
                if (!dictionary.ContainsKey(StringTable2.GetString2(2122171111)))
                {
                    dictionary.SetValue(StringTable2.GetString2(2122171111), new PdfName(structureElement.DefaultAttributeOwner.ToString()));
                }
            }
            else
            {
                // With no dictionary supplied, a new one is created on the element's property
                // node; it is not added to any array here.
                dictionary = new CosDictionaryObject(structureElement.GetPropertyNode());
                dictionary.SetValue(StringTable2.GetString2(2122171111), new PdfName(structureElement.DefaultAttributeOwner.ToString()));
            }
        }

        /// <returns>Underlaying COS object</returns>
        internal IPropertyDictionary GetDictionary()
        {
            return dictionary;
        }

        /// <summary>
        /// Internal usage only. Sets the underlying COS object
        /// </summary>
        internal void SetDictionary(IPropertyDictionary dic)
        {
            dictionary = dic;
        }

        /// <summary>
        /// Gets the standard structure attributes owner
        /// </summary>
        public AttributeOwnerStandard Owner
        {
            // Reads the owner entry as text and converts it with the explicit
            // AttributeOwnerStandard conversion; HasAttributeKey and SetAttribute compare keys
            // against this value.
            get => (AttributeOwnerStandard)ObjectConverter.ConvertToString(dictionary[StringTable2.GetString2(2122171111)], null);
        }

        /// <summary>
        /// Gets the value for a standard attribute of a specified key
        /// </summary>
        public StructureAttribute GetAttribute(AttributeKey key)
        {
            StructureAttribute value;
            // HasAttributeKey throws on an owner mismatch. An absent entry still gives a
            // StructureAttribute rather than null, with IsInitializedValue false.
            if (HasAttributeKey(key))
            {
                value = new StructureAttribute(key, dictionary[key.Key]);
            }
            else
            {
                value = new StructureAttribute(key, null);
            }

            return value;
        }

        internal bool HasAttributeKey(AttributeKey attributeKey)
        {
            var keyOwner = attributeKey.Owner;
            if (keyOwner != Owner)
            {
                // A mismatch is an error rather than false, so this cannot be used to probe keys
                // of another owner.
                throw new DraneZo.Tagged.TaggedException(ErrorMessages.AttributeOwnerMismatch, attributeKey.Owner.Owner, Owner.Owner);
            }
            return dictionary.ContainsKey(attributeKey.Key);
        }

        /// <summary>
        /// Sets the value for the standard structure attribute.
        /// </summary>
        public void SetAttribute(StructureAttribute attribute)
        {
            if (attribute.Key.Owner != Owner)
            {
                throw new DraneZo.Tagged.TaggedException(ErrorMessages.AttributeOwnerMismatch, attribute.Key.Owner.Owner, Owner.Owner);
            }

            // An attribute with no value set is refused instead of writing an empty entry.
            if (!attribute.IsInitializedValue)
            {
                throw new DraneZo.Tagged.TaggedException(ErrorMessages.AttributeValueNotInitialized);
            }

            IDomNode obj;
            // Picks the first set kind in the order name, string, number, name array, number
            // array, the same order the getters and ToString use.
            var name = attribute.GetNameValue();
            if (name != null)
            {
                obj = new PdfName(name.Name);
            }
            else
            {
                var str = attribute.GetStringValue();
                if (str != null)
                {
                    obj = new PdfStringObject(structureElement.GetPropertyNode(), str);
                }
                else
                {
                    var number = attribute.GetNumberValue();
                    if (number.HasValue)
                    {
                        obj = new PdfNumber(number.Value);
                    }
                    else
                    {
                        var nameArray = attribute.GetArrayValue();
                        var numArray = attribute.GetArrayNumberValue();
                        if (nameArray != null)
                        {
                            var arrObj = new PdfArray(structureElement.GetPropertyNode());
                            foreach (var nameObj in nameArray)
                            {
                                // A null item is written as PDF null, so the stored array keeps
                                // its length and positions.
                                if (nameObj != null)
                                {
                                    arrObj.Add(new PdfName(nameObj.Name));
                                }
                                else
                                {
                                    arrObj.Add(new PdfNull());
                                }
                            }
                            obj = arrObj;
                        }
                        else if (numArray != null)
                        {
                            var arrObj = new PdfArray(structureElement.GetPropertyNode());
                            foreach (var numObj in numArray)
                            {
                                // A missing number becomes PDF null, so [1, null, 0.5] is written
                                // as three items.
                                if (numObj.HasValue)
                                {
                                    arrObj.Add(new PdfNumber(numObj.Value));
                                }
                                else
                                {
                                    arrObj.Add(new PdfNull());
                                }
                            }
                            obj = arrObj;
                        }
                        else
                        {
                            obj = new PdfNull();
                        }
                    }
                }
            }
            // Replaces any existing entry for this key.
            dictionary.SetValue(attribute.Key.Key, obj);
        }
    }
}
