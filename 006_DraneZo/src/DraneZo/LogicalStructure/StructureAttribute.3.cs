/*
 * Holds one standard structure attribute value for a single AttributeKey. The value has one of
 * five kinds: name, text string, number, array of names or array of numbers. The constructor maps
 * the key to the kinds it allows, and for some keys a fixed array length, then fills the first
 * allowed kind that the supplied node yields. Typed getters return a value only when its kind is
 * allowed and set. Most setters check the kind, the key and the array length before clearing the
 * other kinds through ResetValues. StructureAttributes reads IsInitializedValue and the getters in
 * the order name, string, number, name array, number array to write the value back.
 */
using System;
using System.Text;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Represents a structure attribute, which a single attribute can be stored within an attribute object that applies them to the content item
    /// </summary>
    public class StructureAttribute
    {
        /// <summary>
        /// -1 means no length rule: SetArrayValue and SetArrayNumberValue only enforce lengths
        /// greater than zero, so keys such as ColumnGap, ColumnWidths and Headers accept number
        /// arrays of any length.
        /// </summary>
        private readonly int expectedArrayLength = -1;
        private readonly AttributeKey attributeKey;
        /// <summary>
        /// Kind flags are fixed by the constructor, and a key may allow several: Width allows a
        /// name or a number, and BorderThickness allows a single number or a four-item number
        /// array.
        /// </summary>
        private readonly bool isNameType;
        private readonly bool isStringType;
        private readonly bool isNumberType;
        private readonly bool isNameArrayType;
        private readonly bool isNumberArrayType;
        /// <summary>
        /// Value slots; SetNameValue, SetNumberValue and both array setters clear all of them
        /// before storing, so after any of those calls only one slot is non-null.
        /// </summary>
        private AttributeName nameValue;
        private string stringValue;
        private double? numberValue;
        private AttributeName[] nameArrayValue;
        private double?[] numberArrayValue;
        /// <summary>
        /// Initializes a new instance of the <see cref="DraneZo.LogicalStructure.StructureAttribute" /> class.
        /// </summary>
        internal StructureAttribute(AttributeKey key, IDomNode data)
        {
            attributeKey = key;
            // Starts from no value; when data is null or yields nothing for an allowed kind, the
            // attribute stays uninitialized and IsInitializedValue is false.
            ResetValues();

            // Maps the key to its allowed kinds. Keys are compared with ==, so AttributeKey
            // equality decides the match, and every check runs before any data is read.
            if (key == AttributeKey.Placement)
            {
                isNameType = true;
            }
            else if (key == AttributeKey.WritingMode)
            {
                isNameType = true;
            }
            else if (key == AttributeKey.BackgroundColor)
            {
                // Color-style keys take exactly three numbers, the form SetColorValue writes as
                // red, green and blue in the 0 to 1 range.
                isNumberArrayType = true;
                expectedArrayLength = 3;
            }
            else if (key == AttributeKey.BorderColor)
            {
                isNumberArrayType = true;
                expectedArrayLength = 3;
            }
            else if (key == AttributeKey.BorderStyle)
            {
                // Border style keys allow either a single name or a name array of exactly four
                // items.
                isNameArrayType = true;
                expectedArrayLength = 4;
                isNameType = true;
            }
            else if (key == AttributeKey.TBorderStyle)
            {
                isNameArrayType = true;
                expectedArrayLength = 4;
                isNameType = true;
            }
            else if (key == AttributeKey.BorderThickness)
            {
                // A single number gives one thickness for all sides; the array form must have four
                // items, which SetArrayNumberValue checks.
                isNumberType = true;
                expectedArrayLength = 4;
                isNumberArrayType = true;
            }
            else if (key == AttributeKey.Padding)
            {
                isNumberType = true;
                expectedArrayLength = 4;
                isNumberArrayType = true;
            }
            else if (key == AttributeKey.TPadding)
            {
                isNumberType = true;
                expectedArrayLength = 4;
                isNumberArrayType = true;
            }
            else if (key == AttributeKey.Color)
            {
                isNumberArrayType = true;
                expectedArrayLength = 3;
            }
            else if (key == AttributeKey.SpaceBefore)
            {
                isNumberType = true;
            }
            else if (key == AttributeKey.SpaceAfter)
            {
                isNumberType = true;
            }
            else if (key == AttributeKey.StartIndent)
            {
                isNumberType = true;
            }
            else if (key == AttributeKey.EndIndent)
            {
                isNumberType = true;
            }
            else if (key == AttributeKey.TextIndent)
            {
                isNumberType = true;
            }
            else if (key == AttributeKey.TextAlign)
            {
                isNameType = true;
            }
            else if (key == AttributeKey.BBox)
            {
                // BBox takes four numbers, in the order SetRectangleValue writes: lower-left x,
                // lower-left y, upper-right x, upper-right y.
                isNumberArrayType = true;
                expectedArrayLength = 4;
            }
            else if (key == AttributeKey.Width)
            {
                isNameType = true;
                isNumberType = true;
            }
            else if (key == AttributeKey.Height)
            {
                isNameType = true;
                isNumberType = true;
            }
            else if (key == AttributeKey.BlockAlign)
            {
                isNameType = true;
            }
            else if (key == AttributeKey.InlineAlign)
            {
                isNameType = true;
            }
            else if (key == AttributeKey.BaselineShift)
            {
                isNumberType = true;
            }
            else if (key == AttributeKey.LineHeight)
            {
                isNameType = true;
                isNumberType = true;
            }
            else if (key == AttributeKey.TextDecorationColor)
            {
                isNumberArrayType = true;
                expectedArrayLength = 3;
            }
            else if (key == AttributeKey.TextDecorationThickness)
            {
                isNumberType = true;
            }
            else if (key == AttributeKey.TextDecorationType)
            {
                isNameType = true;
            }
            else if (key == AttributeKey.RubyAlign)
            {
                isNameType = true;
            }
            else if (key == AttributeKey.RubyPosition)
            {
                isNameType = true;
            }
            else if (key == AttributeKey.GlyphOrientationVertical)
            {
                isNumberType = true;
                isNameType = true;
            }
            else if (key == AttributeKey.ColumnCount)
            {
                isNumberType = true;
            }
            else if (key == AttributeKey.ColumnGap)
            {
                // No expectedArrayLength is set here, so number arrays of any length are accepted
                // for this key.
                isNumberType = true;
                isNumberArrayType = true;
            }
            else if (key == AttributeKey.ColumnWidths)
            {
                isNumberType = true;
                isNumberArrayType = true;
            }
            else if (key == AttributeKey.ListNumbering)
            {
                isNameType = true;
            }
            else if (key == AttributeKey.Role)
            {
                isNameType = true;
            }
            else if (key == AttributeKey.Checked)
            {
                isNameType = true;
            }
            else if (key == AttributeKey.Desc)
            {
                isStringType = true;
            }
            else if (key == AttributeKey.RowSpan)
            {
                isNumberType = true;
            }
            else if (key == AttributeKey.ColSpan)
            {
                isNumberType = true;
            }
            else if (key == AttributeKey.Headers)
            {
                isNumberType = true;
                isNumberArrayType = true;
            }
            else if (key == AttributeKey.Scope)
            {
                isNameType = true;
            }
            else if (key == AttributeKey.Summary)
            {
                isStringType = true;
            }
            else
            {
                // Unsupported keys fail at construction, naming key.Key, so
                // StructureAttributes.GetAttribute also throws for them whether or not the
                // dictionary holds an entry.
                throw new NotImplementedException($"Unknown attribute {key.Key}");
            }
            // Reads the node in a fixed order: name, string, number, name array, number array.
            // Each branch returns once its accessor yields a non-null result. For a key that
            // allows both a name and a number, such as Width, a node that yields a name is stored
            // only as a name.
            if (data != null)
            {
                if (isNameType)
                {
                    var nameObj = data.GetAttributes();
                    if (nameObj != null)
                    {
                        // The converted text is bound to this key, so the resulting AttributeName
                        // carries the same AttributeKey that SetNameValue later requires.
                        nameValue = AttributeName.FromNameAttributeKey(ObjectConverter.ConvertToString(nameObj, null), key);
                        return;
                    }
                }
                if (isStringType)
                {
                    var strObj = data.GetPrefix();
                    if (strObj != null)
                    {
                        stringValue = ObjectConverter.ConvertToString(strObj, null);
                        return;
                    }
                }
                if (isNumberType)
                {
                    var numObj = data.GetBaseUri();
                    if (numObj != null)
                    {
                        numberValue = numObj.ToDouble();
                        return;
                    }
                }
                if (isNameArrayType)
                {
                    // Each array item is converted to text and then to an AttributeName for this
                    // key. The length is whatever the node holds and is not compared with
                    // expectedArrayLength.
                    var arr = data.GetParentNode();
                    if (arr != null)
                    {
                        nameArrayValue = new AttributeName[arr.GetCount()];
                        for (int i = 0; i < arr.GetCount(); i++)
                        {
                            AttributeName name = AttributeName.FromNameAttributeKey(ObjectConverter.ConvertToString(arr[i], null), key);
                            nameArrayValue[i] = name;
                        }
                        return;
                    }
                }
                if (isNumberArrayType)
                {
                    var arr = data.GetParentNode();
                    if (arr != null)
                    {
                        // Items that yield no number are stored as null and keep their positions:
                        // an array of a number, a non-number and a number gives [n, null, n]. The
                        // length is not compared with expectedArrayLength here.
                        numberArrayValue = new double?[arr.GetCount()];
                        for (int i = 0; i < arr.GetCount(); i++)
                        {
                            var num = arr[i].GetBaseUri();
                            if (num != null)
                            {
                                numberArrayValue[i] = num.ToDouble();
                            }
                            else
                            {
                                numberArrayValue[i] = null;
                            }
                        }
                    }
                }
            }
        }
#pragma warning disable CS1591
        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>The key.</value>
        public AttributeKey Key => attributeKey;

        /// <summary>
        /// Returns name value of the current attribute 
        /// </summary>
        public AttributeName GetNameValue()
        {
            // Null means either that the key does not allow names or that no name is set; callers
            // cannot tell which.
            if (isNameType && nameValue is not null)
            {
                return nameValue;
            }

            return null;
        }

        /// <summary>
        /// Returns string value of the current attribute 
        /// </summary>
        public string GetStringValue()
        {
            if (isStringType && stringValue is not null)
            {
                return stringValue;
            }

            return null;
        }

        /// <summary>
        /// Returns number value of the current attribute - stores as PDF double  
        /// </summary>
        public double? GetNumberValue()
        {
            // Returns double? so that null covers both a number kind the key does not allow and a
            // number that is not set.
            if (isNumberType && numberValue.HasValue)
            {
                return numberValue.Value;
            }

            return null;
        }

        /// <summary>
        /// Returns array of names values of the current attribute - PDF array where values is name
        /// </summary>
        public AttributeName[] GetArrayValue()
        {
            // Returns the stored array itself, not a copy, so changing its items changes this
            // attribute.
            if (isNameArrayType && nameArrayValue is not null)
            {
                return nameArrayValue;
            }

            return null;
        }

        /// <summary>
        /// Returns array of numeric values of the current attribute - PDF array where values is number 
        /// </summary>
        public double?[] GetArrayNumberValue()
        {
            if (isNumberArrayType && numberArrayValue is not null)
            {
                return numberArrayValue;
            }

            return null;
        }

        /// <summary>
        /// Sets name value for the current attribute
        /// </summary>
        public void SetNameValue(AttributeName name)
        {
            // The second check requires the name to have been created for this exact key. A valid
            // name made for another key is rejected, even if its text would fit.
            if (!isNameType)
            {
                throw new DraneZo.Tagged.TaggedException(ErrorMessages.InvalidAttributeValueType, attributeKey.Key, name.Name);
            }

            if (name.AttributeKey.Key != attributeKey.Key)
            {
                throw new DraneZo.Tagged.TaggedException(ErrorMessages.InvalidAttributeValueType, attributeKey.Key, name.Name);
            }

            // Clears all other kinds so that IsInitializedValue and SetAttribute see only this
            // name.
            ResetValues();
            nameValue = name;
        }

        /// <summary>
        /// Sets string value for the current attribute
        /// </summary>
        public void SetStringValue(string value)
        {
            if (!isStringType)
            {
                throw new DraneZo.Tagged.TaggedException(ErrorMessages.InvalidAttributeValueType, attributeKey.Key, "String");
            }

            // Stores the value without clearing the other slots. Only Desc and Summary allow
            // strings, and they allow no other kind, so no other slot can hold a value. A null
            // value leaves the attribute uninitialized.
            stringValue = value;
        }

        /// <summary>
        /// Sets number value for the current attribute
        /// </summary>
        public void SetNumberValue(double number)
        {
            if (!isNumberType)
            {
                throw new DraneZo.Tagged.TaggedException(ErrorMessages.InvalidAttributeValueType, attributeKey.Key, "Number");
            }

            // Clearing first makes a number replace an earlier name on keys such as Width or
            // LineHeight.
            ResetValues();
            numberValue = number;
        }

        /// <summary>
        /// Sets array value for the current attribute
        /// </summary>
        public void SetArrayValue(AttributeName[] array)
        {
            if (!isNameArrayType)
            {
                throw new DraneZo.Tagged.TaggedException(ErrorMessages.InvalidAttributeValueType, attributeKey.Key, "Array");
            }
            // Length is checked before the items. For example, BorderStyle (length 4) rejects a
            // three-name array with InvalidArrayLength before any item's key is inspected.
            if (expectedArrayLength > 0 && expectedArrayLength != array.Length)
            {
                throw new DraneZo.Tagged.TaggedException(ErrorMessages.InvalidArrayLength, expectedArrayLength.ToString());
            }

            foreach (AttributeName curName in array)
            {
                if (curName.AttributeKey.Key != attributeKey.Key)
                {
                    throw new DraneZo.Tagged.TaggedException(ErrorMessages.InvalidAttributeValueType, attributeKey.Key, curName.Name);
                }
            }

            // Keeps the caller's array without copying it, so later changes to that array are seen
            // by GetArrayValue and SetAttribute.
            ResetValues();
            nameArrayValue = array;
        }

        /// <summary>
        /// Sets array value for the current attribute
        /// </summary>
        public void SetArrayNumberValue(double?[] arrayNumber)
        {
            if (!isNumberArrayType)
            {
                throw new DraneZo.Tagged.TaggedException(ErrorMessages.InvalidAttributeValueType, attributeKey.Key, "Array");
            }

            // Only lengths above zero are enforced. For example, Color (length 3) rejects four
            // numbers, while Headers accepts any count.
            if (expectedArrayLength > 0 && expectedArrayLength != arrayNumber.Length)
            {
                throw new DraneZo.Tagged.TaggedException(ErrorMessages.InvalidArrayLength, expectedArrayLength.ToString());
            }

            ResetValues();
            // Keeps the caller's array without copying it; null items are written as PDF null by
            // SetAttribute.
            numberArrayValue = arrayNumber;
        }

        /// <summary>
        /// Sets value for the current attribute
        /// </summary>
        public void SetColorValue(Color color)
        {
            // Converts to RGB and scales each channel from 0–255 to 0–1, so (255, 128, 0) becomes
            // 1.0, about 0.502 and 0.0.
            System.Drawing.Color rgbColor = color.ToRgb();
            double r = rgbColor.R / 255.0; // Convert to 0-1 range
            double g = rgbColor.G / 255.0; // Convert to 0-1 range
            double b = rgbColor.B / 255.0;// Convert to 0-1 range

            double?[] array = new double?[] { r, g, b };

            // Goes through SetArrayNumberValue, so it throws for keys that allow no number array
            // and for keys whose expected length is not 3, such as BBox.
            SetArrayNumberValue(array);
        }

        /// <summary>
        /// Sets value for the current attribute
        /// </summary>
        public void SetRectangleValue(Rectangle rectangle)
        {
            // Corner order is lower-left x, lower-left y, upper-right x, upper-right y. Through
            // SetArrayNumberValue this fits BBox, BorderThickness, Padding and TPadding, while the
            // three-length color keys throw InvalidArrayLength.
            double?[] array = new double?[] { rectangle.LowerLeftX, rectangle.LowerLeftY, rectangle.UpperRightX, rectangle.UpperRightY };

            SetArrayNumberValue(array);
        }

        /// <summary>
        /// Checks whether the value of attribute is initialized or not
        /// </summary>
        public bool IsInitializedValue
        {
            get
            {
                // Checks the kinds in the same order as the getters and returns true once any
                // allowed kind holds a value, including an empty array.
                if (isNameType && nameValue is not null)
                {
                    return true;
                }

                if (isStringType && stringValue is not null) { return true; }

                if (isNumberType && numberValue.HasValue) { return true; }

                if (isNameArrayType && nameArrayValue is not null) { return true; }

                if (isNumberArrayType && numberArrayValue is not null) { return true; }

                return false;
            }
        }
#pragma warning restore CS1591
        /// <summary>
        /// Clears only the value slots; the kind flags and expectedArrayLength are readonly and
        /// stay as the constructor set them.
        /// </summary>
        private void ResetValues()
        {
            nameValue = null;
            stringValue = null;
            numberValue = null;
            nameArrayValue = null;
            numberArrayValue = null;
        }

        /// <summary>
        /// Returns a string representation of this instance.
        /// </summary>
        public override string ToString()
        {
            // Follows the same priority as SetAttribute: name, string, number, name array, number
            // array. An attribute with no value set gives an empty string.
            var name = GetNameValue();
            if (name is not null)
            {
                return name.Name;
            }

            var str = GetStringValue();
            if (str is not null)
            {
                return str;
            }

            var num = GetNumberValue();
            if (num.HasValue)
            {
                return num.ToString();
            }

            var nameArray = GetArrayValue();
            if (nameArray is not null)
            {
                // Every item is followed by a space, so the result ends with a trailing space;
                // names A and B give "A B ".
                var sb = new StringBuilder();
                foreach (var item in nameArray)
                {
                    sb.Append(item.Name);
                    sb.Append(' ');
                }
                return sb.ToString();
            }

            var numArray = GetArrayNumberValue();
            if (numArray is not null)
            {
                // A null item appends nothing but still gets its space, so [1, null, 0.5] gives 1,
                // two spaces, 0.5 and a trailing space.
                var sb = new StringBuilder();
                foreach (var item in numArray)
                {
                    sb.Append(item);
                    sb.Append(' ');
                }
                return sb.ToString();
            }

            return string.Empty;
        }
    }
}
