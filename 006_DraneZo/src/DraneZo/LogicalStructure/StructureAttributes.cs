/*
 * Wraps one owner-tagged attribute dictionary of a structure element and reads and writes typed
 * attribute values in it. The constructor makes sure the dictionary has an owner entry, using the
 * element's DefaultAttributeOwner when the entry is missing or no dictionary is passed.
 * HasAttribute, GetAttribute and SetAttribute reject any key whose owner is not the same object as
 * Owner. SetAttribute turns the attribute's value into a stream object and stores it under the
 * key's name.
 */
namespace DraneZo.LogicalStructure
{
    public class StructureAttributes
    {
        private StructureElement element;
        private INamedValueMap attributeDictionary;
        internal StructureAttributes(INamedValueMap dictionary, StructureElement structureElement)
        {
            element = structureElement;
            // A given dictionary is changed in place, and an owner entry it already holds is kept
            // rather than overwritten.
            if (dictionary != null)
            {
                attributeDictionary = dictionary;
                if (!attributeDictionary.ContainsKey(StringDecoder2.GetString(1580565986)))
                {
                    attributeDictionary.AddChild(StringDecoder2.GetString(1580565986), new PathReference(element.DefaultAttributeOwner.ToString()));
                }
            }
            else
            {
                attributeDictionary = new DictionaryNode(element.GetDocument());
                attributeDictionary.AddChild(StringDecoder2.GetString(1580565986), new PathReference(element.DefaultAttributeOwner.ToString()));
            }
        }
        internal INamedValueMap GetAttributeDictionary()
        {
            return attributeDictionary;
        }
        internal void SetAttributeDictionary(INamedValueMap value)
        {
            attributeDictionary = value;
        }
        /// <summary>
        /// Owner is read fresh on each access by converting the stored owner entry's string
        /// explicitly to AttributeOwnerStandard.
        /// </summary>
        public AttributeOwnerStandard Owner => (AttributeOwnerStandard) ExpressionHelper.ToStringOrDefault(attributeDictionary[StringDecoder2.GetString(1580565986)], null);
        public StructureAttribute GetAttribute(AttributeKey key)
        {
            // GetAttribute never returns null: a missing key yields a StructureAttribute built
            // from the key alone, and an owner mismatch throws from HasAttribute.
            if (HasAttribute(key))
            {
                return new StructureAttribute(key, attributeDictionary[key.Key]);
            }

            return new StructureAttribute(key);
        }
        internal bool HasAttribute(AttributeKey key)
        {
            // The comparison is by reference, so an owner instance that differs from Owner fails
            // even if its content is equal, and the exception names both owners.
            if (!ReferenceEquals(key.Owner, Owner))
            {
                throw new DraneZo.Tagged.TaggedException(
                    MessageTemplate.Message07,
                    key.Owner.Owner,
                    Owner.Owner);
            }

            return attributeDictionary.ContainsKey(key.Key);
        }
        public void SetAttribute(StructureAttribute attribute)
        {
            string stringValue;
            double? numberValue;
            AttributeName[] arrayValue;
            double?[] arrayNumberValue;
            if (!ReferenceEquals(attribute.Key.Owner, Owner))
            {
                throw new DraneZo.Tagged.TaggedException(
                    MessageTemplate.Message07,
                    attribute.Key.Owner.Owner,
                    Owner.Owner);
            }

            // An uninitialized attribute is rejected with Message10 before any value conversion or
            // owner-independent write.
            if (!attribute.IsInitializedValue)
            {
                throw new DraneZo.Tagged.TaggedException(
                    MessageTemplate.Message10,
                    System.Array.Empty<string>());
            }

            IStreamObject value;
            // Value kinds are tried in a fixed order: name, string, number, name array, number
            // array. The first getter that returns a value decides what is stored.
            AttributeName nameValue = attribute.GetNameValue();
            if (nameValue != null)
            {
                value = new PathReference(nameValue.Name);
            }
            else if ((stringValue = attribute.GetStringValue()) != null)
            {
                value = new EncodedText2(element.GetDocument(), stringValue);
            }
            else if ((numberValue = attribute.GetNumberValue()).HasValue)
            {
                value = new NumericValue4(numberValue.Value);
            }
            else if ((arrayValue = attribute.GetArrayValue()) != null)
            {
                JsonArrayNode nameArray = new JsonArrayNode(element.GetDocument());
                foreach (AttributeName name in arrayValue)
                {
                    // Null array elements become ValueProvider2 entries rather than being dropped,
                    // so every element keeps its index; for example, [A, null, B] stores three
                    // entries.
                    if (name != null)
                    {
                        nameArray.Add(new PathReference(name.Name));
                    }
                    else
                    {
                        nameArray.Add(new ValueProvider2());
                    }
                }

                value = nameArray;
            }
            else if ((arrayNumberValue = attribute.GetArrayNumberValue()) != null)
            {
                JsonArrayNode numberArray = new JsonArrayNode(element.GetDocument());
                foreach (double? number in arrayNumberValue)
                {
                    if (number.HasValue)
                    {
                        numberArray.Add(new NumericValue4(number.Value));
                    }
                    else
                    {
                        numberArray.Add(new ValueProvider2());
                    }
                }

                value = numberArray;
            }
            else
            {
                value = new ValueProvider2();
            }

            attributeDictionary.AddChild(attribute.Key.Key, value);
        }
    }
}
