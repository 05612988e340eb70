/*
 * Wraps one attribute dictionary of a StructureElement and reads and writes its entries through
 * AttributeKey and StructureAttribute objects. The constructor makes sure the dictionary has an
 * owner entry: it fills in the element's DefaultAttributeOwner when the entry is missing, or
 * creates a fresh dictionary when none is given. Owner reads that entry back. GetAttribute and
 * SetAttribute both check that the key's owner equals this owner and throw TaggedException on a
 * mismatch. SetAttribute turns the attribute's value into a PDF object by trying name, string,
 * number, name array and number array in that order, and stores a null object when none of them is
 * present.
 */
using System;
using DraneZo.Tagged;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Provides access to structure attribute values.
    /// </summary>
    public class StructureAttributes
    {
        /// <summary>
        /// Supplies the tag context for every object this class creates, as well as the default
        /// owner name.
        /// </summary>
        private StructureElement _structElem;
        private IObjectDictionary _attributeDictionary;

        internal StructureAttributes(IObjectDictionary attributeDictionary, StructureElement structureElement)
        {
            _structElem = structureElement;
            if (attributeDictionary != null)
            {
                _attributeDictionary = attributeDictionary;
                // An existing owner entry is kept, so a dictionary read from the document keeps
                // its owner even when it differs from the element's default.
                if (!_attributeDictionary.ContainsKey(StringTable2.GetString2(-1499532299)))
                    _attributeDictionary.Set(StringTable2.GetString2(-1499532299), new PdfName(_structElem.DefaultAttributeOwner.ToString()));
            }
            else
            {
                // This dictionary is not put into any array here; StructureAttributeCollection
                // adds it itself after constructing with null.
                _attributeDictionary = new PdfDictionaryObject(_structElem.GetTagContext());
                _attributeDictionary.Set(StringTable2.GetString2(-1499532299), new PdfName(_structElem.DefaultAttributeOwner.ToString()));
            }
        }

        internal IObjectDictionary GetDictionary() => _attributeDictionary;

        internal void SetDictionary(IObjectDictionary attributeDictionary) => _attributeDictionary = attributeDictionary;

        /// <summary>
        /// Gets the owner of the attributes represented by this <see cref="StructureAttributes"/> object.
        /// </summary>
        public AttributeOwnerStandard Owner => (AttributeOwnerStandard)ContentPlacer.ToNameString(this._attributeDictionary[StringTable2.GetString2(-1499532299)], null);

        /// <summary>
        /// Gets the specified <see cref="StructureAttribute"/> object.
        /// </summary>
        /// <param name="key">The attribute key represented by an <see cref="AttributeKey"/> object.</param>
        /// <returns>A <see cref="StructureAttribute"/> object of the attribute, specified by the <paramref name="key"/> parameter.</returns>
        public StructureAttribute GetAttribute(AttributeKey key)
        {
            // A missing entry still yields a StructureAttribute carrying only the key rather than
            // null; IsAttributeSet throws first if the key belongs to another owner.
            if (this.IsAttributeSet(key))
                return new StructureAttribute(key, this._attributeDictionary[key.Key]);
            return new StructureAttribute(key);
        }

        internal bool IsAttributeSet(AttributeKey key)
        {
            // Because owners are compared here, asking, for example, for a Layout key on a
            // dictionary owned by another standard throws instead of reporting false.
            if (key.Owner != this.Owner)
                throw new TaggedException(TaggedErrorMessage.AttributeOwnerDiffer, new string[2]
                {
          key.Owner.Owner,
          this.Owner.Owner
                });
            return this._attributeDictionary.ContainsKey(key.Key);
        }

        /// <summary>
        /// Sets a specified value to the appropriate attribute.
        /// </summary>
        /// <param name="attribute">A <see cref="StructureAttribute"/> object represents an attribute name and its value.</param>
        public void SetAttribute(StructureAttribute attribute)
        {
            IDocumentNode2 value;
            if (attribute.Key.Owner != this.Owner)
            {
                throw new TaggedException(TaggedErrorMessage.AttributeOwnerDiffer, new string[2]
                {
          attribute.Key.Owner.Owner,
          this.Owner.Owner
                });
            }
            else
            {
                // An uninitialised attribute is rejected before any conversion, so the stored
                // entry is left untouched.
                if (!attribute.IsInitializedValue)
                    throw new TaggedException(TaggedErrorMessage.AttributeValueNotInitialized, Array.Empty<string>());
                AttributeName nameValue = attribute.GetNameValue();
                // The getters are tried in a fixed order, and the first non-null result decides
                // the stored type; if an attribute gave both a name and a string, only the name
                // would be written.
                if (nameValue != null)
                    value = new PdfName(nameValue.Name);
                else {
                    string stringValue = attribute.GetStringValue();
                    if (stringValue != null)
                        value = new AlternateTextObject(this._structElem.GetTagContext(), stringValue);
                    else {
                        double? numberValue = attribute.GetNumberValue();
                        if (numberValue.HasValue)
                            value = new PdfNumberObject(numberValue.Value);
                        else {
                            AnnotationReference arrayObject;
                            AttributeName[] arrayValue = attribute.GetArrayValue();
                            if (arrayValue != null)
                            {
                                arrayObject = new AnnotationReference(_structElem.GetTagContext());
                                // A null item becomes a PDF null object so positions are kept; for
                                // example, names A, null, B become a three-item array with null in
                                // the middle.
                                foreach (AttributeName attributeName in arrayValue)
                                {
                                    if (attributeName != null)
                                        arrayObject.Add(new PdfName(attributeName.Name));
                                    else
                                        arrayObject.Add(new PdfNullObject());
                                }
                                value = arrayObject;
                            }
                            else
                            {
                                double?[] arrayNumberValue = attribute.GetArrayNumberValue();
                                if (arrayNumberValue != null)
                                {
                                    arrayObject = new AnnotationReference(_structElem.GetTagContext());
                                    // Numbers follow the same per-item rule: {1.5, null} becomes
                                    // an array of 1.5 followed by a null object.
                                    foreach (double? d in arrayNumberValue)
                                    {
                                        if (d.HasValue)
                                            arrayObject.Add(new PdfNumberObject(d.Value));
                                        else
                                            arrayObject.Add(new PdfNullObject());
                                    }
                                    value = arrayObject;
                                }
                                else
                                    value = new PdfNullObject();
                            }
                        }
                    }
                }
                // The value goes into the same dictionary object the collection holds, so the
                // change is visible through every wrapper of it.
                this._attributeDictionary.Set(attribute.Key.Key, value);
            }
        }
    }
}
