/*
 * Wraps one attribute dictionary of a structure element, bound to a single attribute owner stored
 * under "O". The constructor makes sure "O" exists, and the Owner property reads it back. Each
 * read or write first checks that the attribute key belongs to that owner and throws
 * TaggedException if not. SetAttribute converts the attribute's typed value into a PDF object and
 * adds it to the same dictionary, so the change shows in the attribute array that holds it.
 */
using DraneZo.Tagged;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Represents attributes collection for <see cref="StructureElement"/>.
    /// </summary>
    public class StructureAttributes
    {
        #region Fields

        /// <summary>
        /// Supplies the document for new objects and the default owner used when "O" is absent.
        /// </summary>
        private readonly StructureElement _owner;
        /// <summary>
        /// The wrapped dictionary itself is stored, so writes through this object change the
        /// dictionary held in the element's attribute array.
        /// </summary>
        private ISymbolMap _attributes;
        #endregion

        #region Constructors

        /// <summary>
        ///Initializes a new instance of the <see cref="StructureAttributes"/> class.
        /// </summary>
        /// <param name="dictionary">Cos dictionary.</param>
        /// <param name="owner">Structure element.</param>
        internal StructureAttributes(ISymbolMap dictionary, StructureElement owner)
        {
            _owner = owner;
            // An existing dictionary without "O" is given the element's default owner, so Owner
            // can read the key afterwards.
            if (dictionary != null)
            {
                _attributes = dictionary;
                if (!_attributes.Contains("O"))
                    _attributes.Add("O", (IPdfObject)new NameObject(_owner.DefaultAttributeOwner.ToString()));
            }
            else
            {
                // With no dictionary given, a fresh one holding only "O" is created; the
                // collection constructor uses this path to seed a new attribute array.
                _attributes = new DictionaryObject(_owner.GetDocument());
                _attributes.Add("O", (IPdfObject)new NameObject(_owner.DefaultAttributeOwner.ToString()));
            }
        }

        #endregion

        #region internals

        internal ISymbolMap GetAttributeDictionary() { return this._attributes; }

        internal void SetAttributeDictionary(ISymbolMap value)
        {
            _attributes = value;
        }

        #endregion

        /// <summary>
        /// Gets owner of this collection.
        /// </summary>
        public AttributeOwnerStandard Owner
        {
            // Converts the "O" value's text to AttributeOwnerStandard on each access, so the
            // result follows any change to that entry.
            get { return (AttributeOwnerStandard)PdfConvert.ToText(_attributes["O"], null); }
        }

        /// <summary>
        /// Gets attribute by the key.
        /// </summary>
        /// <param name="key">Attribute key.</param>
        /// <returns>Returns attribugtes with defined value, or empty if attribute is not set.</returns>
        /// <exception cref="TaggedException">Thrown when key.Owner != the 'Owner' property value.</exception>
        public StructureAttribute GetAttribute(AttributeKey key)
        {
            StructureAttribute result;

            // A missing key gives an attribute built from the key alone instead of null, while a
            // key of another owner makes HasAttributeKey throw.
            if (HasAttributeKey(key))
            {
                result = new StructureAttribute(key, _attributes[key.Key]);
            }
            else
            {
                result = new StructureAttribute(key);
            }

            return result;
        }

        internal bool HasAttributeKey(AttributeKey key)
        {
            // A key of another owner is rejected rather than reported as absent, so lookups cannot
            // mix attributes of different owners.
            if (key.Owner != Owner)
            {
                throw new TaggedException(TaggedErrorMessage.AttributeKeyAndOwnerValueNotMatch,
                    key.Owner.Owner, Owner.Owner);
            }

            return _attributes.Contains(key.Key);
        }

        /// <summary>
        /// Sets attribute value. If attribute is already set, the value is updated.
        /// </summary>
        /// <param name="attribute">Attribute for set.</param>
        /// <exception cref="TaggedException">Thrown when attribute.Key.Owner != the 'Owner' property value.</exception>
        public void SetAttribute(StructureAttribute attribute)
        {
            if (attribute.Key.Owner != Owner)
            {
                throw new TaggedException(TaggedErrorMessage.AttributeKeyAndOwnerValueNotMatch,
                    attribute.Key.Owner.Owner, Owner.Owner);
            }

            // An attribute without a value is rejected before any conversion, so the dictionary is
            // left unchanged.
            if (!attribute.IsInitializedValue)
            {
                throw new TaggedException(TaggedErrorMessage.CanNotUpdateUninitializedAttribute);
            }

            IPdfObject cosValue;
            // Value kinds are tried in a fixed order: name, string, number, name array, number
            // array. The first non-null one is converted, and if none is set a PDF null is
            // written.
            AttributeName attributeName = attribute.GetNameValue();

            if (attributeName != null)
            {
                cosValue = new NameObject(attributeName.Name);
            }
            else
            {
                string str = attribute.GetStringValue();

                if (str != null)
                {
                    cosValue = new PdfString(_owner.GetDocument(), str);
                }
                else
                {
                    double? number = attribute.GetNumberValue();

                    if (number != null)
                    {
                        cosValue = new NumberObject(number.Value);
                    }
                    else
                    {
                        AttributeName[] arrAttributeNameValue = attribute.GetArrayValue();

                        if (arrAttributeNameValue != null)
                        {
                            OperandArray arrOwnerNameValue = new OperandArray(_owner.GetDocument());
                            foreach (AttributeName n in arrAttributeNameValue)
                            {
                                // Null entries become PDF null, so each element keeps its position
                                // in the array.
                                if (n != null)
                                {
                                    arrOwnerNameValue.Add((IPdfObject)new NameObject(n.Name));
                                }
                                else
                                {
                                    arrOwnerNameValue.Add((IPdfObject)new PdfNull());
                                }
                            }

                            cosValue = arrOwnerNameValue;
                        }
                        else
                        {
                            double?[] arrNumber = attribute.GetArrayNumberValue();
                            if (arrNumber != null)
                            {
                                OperandArray arrOwnerNameValue = new OperandArray(_owner.GetDocument());
                                // Example: the values {1.5, null, 3} become the array [1.5 null
                                // 3].
                                foreach (double? d in arrNumber)
                                {
                                    if (d != null)
                                    {
                                        arrOwnerNameValue.Add((IPdfObject)new NumberObject(d.Value));
                                    }
                                    else
                                    {
                                        arrOwnerNameValue.Add((IPdfObject)new PdfNull());
                                    }
                                }

                                cosValue = arrOwnerNameValue;
                            }
                            else
                            {
                                cosValue = new PdfNull();
                            }
                        }
                    }
                }
            }

            // The converted value is added under the key's own name in the shared dictionary.
            _attributes.Add(attribute.Key.Key, cosValue);
        }


    }
}
