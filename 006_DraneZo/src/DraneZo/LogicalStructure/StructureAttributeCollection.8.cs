/*
 * Wraps a structure element's attribute entry as an array of attribute dictionaries, and finds or
 * adds the dictionary for a given attribute owner. The constructor turns whatever entry it is
 * given into that array form. GetAttributes and CreateAttributes both go through getAttributes,
 * which scans the array by each dictionary's "O" value and, when asked, appends a new dictionary.
 * Each match is returned in a new StructureAttributes wrapper over the same dictionary, so writes
 * made through it land in the shared array.
 */
using DraneZo.Tagged;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Represents collection of attributes associate with a structure element
    /// </summary>
    public class StructureAttributeCollection
    {
        #region fields

        /// <summary>
        /// Element that supplies the document for new objects and whose default attribute owner
        /// goes into a newly created dictionary.
        /// </summary>
        StructureElement _owner;
        /// <summary>
        /// Stays null when the constructor receives an object that has neither an array nor a
        /// dictionary form, and getAttributes then throws.
        /// </summary>
        IPdfObject _attributesArray;
        #endregion

        #region constructors

        internal StructureAttributeCollection(IPdfObject attributes, StructureElement owner)
        {
            this._owner = owner;
            // With no entry yet, an indirect array is created and given one dictionary whose "O"
            // is the owner's DefaultAttributeOwner.
            if (attributes == null)
            {
                ArrayOperand attributes_arr = new OperandArray(owner.GetDocument());
                _attributesArray =
                    ColorSpaceFactory.CreateIndirectObject(owner.GetDocument(), owner.GetDocument().GetNamespace().GetStructTreeRootObject(), 0, (IPdfObject)attributes_arr);
                _attributesArray.GetReference().Add((IPdfObject)new StructureAttributes(null, owner).GetAttributeDictionary());
            }
            else if (attributes.GetReference() != null)
            {
                // An existing array is kept as it is, so edits go straight into that object.
                this._attributesArray = attributes;
            }
            else if (attributes.GetNumber() != null)
            {
                // A single dictionary is wrapped in a new indirect array, so later lookups and
                // appends see one shape.
                ArrayOperand cos_attributes = new OperandArray(owner.GetDocument());
                _attributesArray =
                    ColorSpaceFactory.CreateIndirectObject(owner.GetDocument(), owner.GetDocument().GetNamespace().GetStructTreeRootObject(), 0, (IPdfObject)cos_attributes);
                cos_attributes.Add(attributes);
            }
        }

        #endregion

        #region properties - internals

        internal IPdfObject GetAttributeMap() { return this._attributesArray; }

        internal void SetAttributeMap(IPdfObject value)
        {
            _attributesArray = value;
        }

        #endregion

        /// <summary>
        /// Gets attributes for specific owner.
        /// </summary>
        /// <param name="ownerStandard">Owner, for which attributes to return.</param>
        /// <returns>Returns <see cref="StructureAttributes"/> for specified <see cref="AttributeOwnerStandard"/>.
        /// The default value is the <see cref="StructureElement.DefaultAttributeOwner"/> value.</returns>
        public StructureAttributes GetAttributes(AttributeOwnerStandard ownerStandard)
        {
            return this.getAttributes(ownerStandard, false);
        }

        /// <summary>
        /// Creates attributes for specific owner.
        /// </summary>
        /// <param name="ownerStandard">Attributes owner.</param>
        /// <returns>Returns created(or existed)<see cref="StructureAttributes"/> for specified <see cref="AttributeOwnerStandard"/>.
        /// The default value is the <see cref="StructureElement.DefaultAttributeOwner"/> value.</returns>
        public StructureAttributes CreateAttributes(AttributeOwnerStandard ownerStandard)
        {
            return this.getAttributes(ownerStandard, true);
        }

        private StructureAttributes getAttributes(AttributeOwnerStandard owner, bool createIfNotExist)
        {
            ISymbolMap attributesDict = null;
            // Only the array form is scanned, and a missing array is an error rather than an empty
            // result.
            ArrayOperand attributesCollection = GetAttributeMap() != null ? GetAttributeMap().GetReference() : null;
            if (attributesCollection == null)
                throw new TaggedException(TaggedErrorMessage.AttributesArrayIsNull);
            foreach (IPdfObject item in attributesCollection)
            {
                // Items that are not dictionaries give null and are skipped.
                attributesDict = item.GetNumber();

                //Attributes must have Owner
                if (attributesDict != null && attributesDict.Contains("O") &&
                    PdfConvert.ToText(attributesDict["O"], null) == owner.Owner)
                {
                    // The first dictionary whose owner text matches is returned, so later
                    // duplicates for the same owner are not reached.
                    return new StructureAttributes(attributesDict, _owner);
                }
            }

            // Example: with the array [<</O /Layout>>] and another owner, the loop finds nothing;
            // with createIfNotExist a dictionary carrying that owner's name is appended and
            // returned, otherwise the result is null.
            if (createIfNotExist)
            {
                attributesDict = new DictionaryObject(_owner.GetDocument());
                attributesDict.Add("O", (IPdfObject)new NameObject(owner.Owner));
                attributesCollection.Add((IPdfObject)attributesDict);
                return new StructureAttributes(attributesDict, _owner);
            }

            return null;
        }

    }
}
