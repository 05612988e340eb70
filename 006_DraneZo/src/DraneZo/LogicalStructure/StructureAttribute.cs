/*
 * Holds the value of one logical-structure attribute, keyed by an AttributeKey, in one of five
 * slots: a name, a string, a number, an array of names or an array of nullable numbers. The
 * constructor uses the key to decide which slots are allowed. When it is given a stream object, it
 * fills the first allowed slot that the object can supply. Getters return a slot only if its kind
 * is allowed and it holds a value. Setters check the kind, the owning key and any fixed array
 * length before clearing the slots through _initAfterSet and storing the new value; SetColorValue
 * and SetRectangleValue build number arrays and route them through SetArrayNumberValue.
 */
using System;
using System.Drawing;
using Color = DraneZo.Color;
using DraneZo.Tagged;
using System.Text;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// An instance is created internally from parsed data and may then be changed through the
    /// public setters, but its key never changes.
    /// </summary>
    public class StructureAttribute
    {
        /// <summary>
        /// Fixed at construction; it picks which value kinds are allowed and is compared against
        /// the key of every AttributeName passed in.
        /// </summary>
        private readonly AttributeKey _key;
        /// <summary>
        /// Required array length for SetArrayValue and SetArrayNumberValue when positive: 3 for the
        /// color keys, 4 for BorderStyle, BorderThickness, Padding and BBox. The default of -1 lets
        /// arrays of any length through.
        /// </summary>
        private readonly sbyte _placement = -1;
        /// <summary>
        /// These five flags say which value kinds the key accepts. They are set once in the
        /// constructor and checked by every getter and setter.
        /// </summary>
        private readonly bool _nameValueAvailable;
        private readonly bool _stringValueAvailable;
        private readonly bool _numberValueAvailable;
        private readonly bool _arrayValueAvailable;
        private readonly bool _arrayNumberValueAvailable;
        /// <summary>
        /// Value slots; the constructor fills at most one of them, because it returns as soon as
        /// one is set.
        /// </summary>
        private AttributeName _nameValue;
        private string _stringValue;
        private double? _numberValue;
        private AttributeName[] _arrayValue;
        private double?[] _arrayNumberValue;

        /// <summary>
        /// A null value leaves every slot empty, so IsInitializedValue is false. Any key not listed
        /// below throws NotImplementedException with a message formatted with key.Key.
        /// </summary>
        internal StructureAttribute(AttributeKey key, IStreamObject value)
        {
            _key = key;

            // Starts with all slots cleared, whichever branch follows.
            _initAfterSet();

            // Each branch sets the five flags for its keys; keys that need a fixed number of array
            // entries also set _placement.
            if (key == AttributeKey.Placement)   // Placement
            {
                _nameValueAvailable = true;
                _stringValueAvailable = false;
                _numberValueAvailable = false;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = false;
            }
            else if (key == AttributeKey.WritingMode)   // WritingMode
            {
                _nameValueAvailable = true;
                _stringValueAvailable = false;
                _numberValueAvailable = false;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = false;
            }
            else if (key == AttributeKey.BackgroundColor || 
		     key == AttributeKey.BorderColor ||
		     key == AttributeKey.Color || 
		     key == AttributeKey.TextDecorationColor) // Color
            {
                // Colors are accepted only as number arrays of exactly three entries, the form
                // SetColorValue builds from RGB.
                _nameValueAvailable = false;
                _stringValueAvailable = false;
                _numberValueAvailable = false;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = true;
                _placement = 3;
            }
            else if (key == AttributeKey.BorderStyle || 
		     key == AttributeKey.TBorderStyle)   // BorderStyle
            {
                // Either a single name or an array of exactly four names, each of which must
                // belong to this key.
                _nameValueAvailable = true;
                _stringValueAvailable = false;
                _numberValueAvailable = false;
                _arrayValueAvailable = true;
                _arrayNumberValueAvailable = false;
                _placement = 4;
            }
            else if (key == AttributeKey.BorderThickness)   // BorderThickness
            {
                // Either a single thickness or an array of exactly four numbers.
                _nameValueAvailable = false;
                _stringValueAvailable = false;
                _numberValueAvailable = true;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = true;
                _placement = 4;
            }
            else if (key == AttributeKey.Padding || 
		     key == AttributeKey.TPadding)   // Padding
            {
                _nameValueAvailable = false;
                _stringValueAvailable = false;
                _numberValueAvailable = true;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = true;
                _placement = 4;
            }
            else if (key == AttributeKey.SpaceBefore || 
		     key == AttributeKey.SpaceAfter ||
		     key == AttributeKey.StartIndent || 
		     key == AttributeKey.EndIndent ||
		     key == AttributeKey.TextIndent) // SpaceBefore
            {
                _nameValueAvailable = false;
                _stringValueAvailable = false;
                _numberValueAvailable = true;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = false;
            }
            else if (key == AttributeKey.TextAlign)   // TextAlign
            {
                _nameValueAvailable = true;
                _stringValueAvailable = false;
                _numberValueAvailable = false;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = false;
            }
            else if (key == AttributeKey.BBox)   // BBox   
            {
                _nameValueAvailable = false;
                _stringValueAvailable = false;
                _numberValueAvailable = false;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = true;
                _placement = 4;
            }
            else if (key == AttributeKey.Width)   // Width
            {
                // Either a name or a number; when the stream object offers both, the name wins
                // because names are tried first below.
                _nameValueAvailable = true;
                _stringValueAvailable = false;
                _numberValueAvailable = true;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = false;
            }
            else if (key == AttributeKey.Height)   // Height
            {
                _nameValueAvailable = true;
                _stringValueAvailable = false;
                _numberValueAvailable = true;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = false;
            }
            else if (key == AttributeKey.BlockAlign)   // BlockAlign
            {
                _nameValueAvailable = true;
                _stringValueAvailable = false;
                _numberValueAvailable = false;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = false;
            }
            else if (key == AttributeKey.InlineAlign)   // InlineAlign
            {
                _nameValueAvailable = true;
                _stringValueAvailable = false;
                _numberValueAvailable = false;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = false;
            }
            else if (key == AttributeKey.BaselineShift)   // BaselineShift
            {
                _nameValueAvailable = false;
                _stringValueAvailable = false;
                _numberValueAvailable = true;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = false;
            }
            else if (key == AttributeKey.LineHeight)   // LineHeight
            {
                _nameValueAvailable = true;
                _stringValueAvailable = false;
                _numberValueAvailable = true;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = false;
            }
            else if (key == AttributeKey.TextDecorationThickness)   // TextDecorationThickness
            {
                _nameValueAvailable = false;
                _stringValueAvailable = false;
                _numberValueAvailable = true;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = false;
            }
            else if (key == AttributeKey.TextDecorationType)   // TextDecorationType
            {
                _nameValueAvailable = true;
                _stringValueAvailable = false;
                _numberValueAvailable = false;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = false;
            }
            else if (key == AttributeKey.RubyAlign)   // RubyAlign
            {
                _nameValueAvailable = true;
                _stringValueAvailable = false;
                _numberValueAvailable = false;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = false;
            }
            else if (key == AttributeKey.RubyPosition)   // RubyPosition
            {
                _nameValueAvailable = true;
                _stringValueAvailable = false;
                _numberValueAvailable = false;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = false;
            }
            else if (key == AttributeKey.GlyphOrientationVertical)   // GlyphOrientationVertical
            {
                _nameValueAvailable = true;
                _stringValueAvailable = false;
                _numberValueAvailable = true;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = false;
            }
            else if (key == AttributeKey.ColumnCount)   // ColumnCount
            {
                _nameValueAvailable = false;
                _stringValueAvailable = false;
                _numberValueAvailable = true;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = false;
            }
            else if (key == AttributeKey.ColumnGap || 
		     key == AttributeKey.ColumnWidths)   // ColumnGap
            {
                // _placement stays at its default of -1, so number arrays of any length are
                // accepted for these keys.
                _nameValueAvailable = false;
                _stringValueAvailable = false;
                _numberValueAvailable = true;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = true;
                _placement = -1;
            }
            else if (key == AttributeKey.ListNumbering)   // ListNumbering
            {
                _nameValueAvailable = true;
                _stringValueAvailable = false;
                _numberValueAvailable = false;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = false;
            }
            else if (key == AttributeKey.Role)   // Role
            {
                _nameValueAvailable = true;
                _stringValueAvailable = false;
                _numberValueAvailable = false;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = false;
            }
            else if (key == AttributeKey.Checked)   // Checked
            {
                _nameValueAvailable = true;
                _stringValueAvailable = false;
                _numberValueAvailable = false;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = false;
            }
            else if (key == AttributeKey.Desc)   // Desc
            {
                // Only Desc and Summary allow strings, and those keys allow no other kind.
                _nameValueAvailable = false;
                _stringValueAvailable = true;
                _numberValueAvailable = false;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = false;
            }
            else if (key == AttributeKey.RowSpan || 
		     key == AttributeKey.ColSpan) // RowSpan
            {
                _nameValueAvailable = false;
                _stringValueAvailable = false;
                _numberValueAvailable = true;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = false;
            }
            else if (key == AttributeKey.Headers)   // Headers
            {
                // A single number or a number array of any length.
                _nameValueAvailable = false;
                _stringValueAvailable = false;
                _numberValueAvailable = true;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = true;
                _placement = -1;
            }
            else if (key == AttributeKey.Scope)   // Scope
            {
                _nameValueAvailable = true;
                _stringValueAvailable = false;
                _numberValueAvailable = false;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = false;
            }
            else if (key == AttributeKey.Summary)   // Summary
            {
                _nameValueAvailable = false;
                _stringValueAvailable = true;
                _numberValueAvailable = false;
                _arrayValueAvailable = false;
                _arrayNumberValueAvailable = false;
            }
            else
            {
                throw new NotImplementedException(String.Format(StringDecoder2.DecodeString(1580927298), key.Key));
            }

            // Slots are tried in a fixed order: name, string, number, array of names, array of
            // numbers. The first allowed kind the object yields is stored and the constructor
            // returns. So BorderThickness prefers a single number over an array, and BorderStyle
            // prefers a single name over an array.
            if (value != null)
            {
                if (_nameValueAvailable)
                {
                    INamedValue nameValue = value.GetYuv();
                    if (nameValue != null)
                    {
                        // The text is turned into an AttributeName tied to this key; a null text
                        // from ToStringOrDefault is passed on unchanged.
                        _nameValue = AttributeName.FromNameAttributeKey(ExpressionHelper.ToStringOrDefault(nameValue, null), key);
                        return;
                    }
                }
                if (_stringValueAvailable)
                {
                    ITextCursor strValue = value.GetEpg();
                    if (strValue != null)
                    {
                        _stringValue = ExpressionHelper.ToStringOrDefault(strValue, null);
                        return;
                    }
                }
                if (_numberValueAvailable)
                {
                    INumericValue numberValue = value.GetSm();
                    if (numberValue != null)
                    {
                        _numberValue = numberValue.DoubleValue();
                        return;
                    }
                }
                if (_arrayValueAvailable)
                {
                    IMutableNodeList arrayValue = value.GetSdl();
                    if (arrayValue != null)
                    {
                        _arrayValue = new AttributeName[arrayValue.GetCount()];

                        for (int i = 0; i < arrayValue.GetCount(); i++)
                        {
                            // Each element is converted to text and then to an AttributeName under
                            // this attribute's key.
                            string name = ExpressionHelper.ToStringOrDefault(arrayValue[i], null);
                            AttributeName attribute = AttributeName.FromNameAttributeKey(name, key);
                            _arrayValue[i] = attribute;
                        }

                        return;
                    }
                }
                if (_arrayNumberValueAvailable)
                {
                    IMutableNodeList arrayValue = value.GetSdl();
                    if (arrayValue != null)
                    {
                        // The array keeps the source length; an element whose GetSm() returns null
                        // becomes a null entry, giving for example {1.0, null, 0.0}.
                        _arrayNumberValue = new double?[arrayValue.GetCount()];

                        for (int i = 0; i < arrayValue.GetCount(); i++)
                        {
                            INumericValue cosValue = arrayValue[i].GetSm();
                            if (cosValue != null)
                            {
                                _arrayNumberValue[i] = cosValue.DoubleValue();
                            }
                            else
                            {
                                _arrayNumberValue[i] = null;
                            }
                        }
                    }
                }
            }
        }

        public AttributeKey Key
        {
            get { return _key; }
        }

        /// <summary>
        /// Returns the slot only when the key allows names and one is stored, and null otherwise.
        /// The other getters follow the same rule for their own slot.
        /// </summary>
        public AttributeName GetNameValue()
        {
            if (_nameValueAvailable && _nameValue != null)
                return _nameValue;

            return null;
        }

        public string GetStringValue()   // Desc, Summary
        {
            if (_stringValueAvailable && _stringValue != null)
                return _stringValue;

            return null;
        }

        public double? GetNumberValue()
        {
            if (_numberValueAvailable && _numberValue.HasValue)
                return _numberValue.Value;

            return null;
        }

        public AttributeName[] GetArrayValue()   // BorderStyle
        {
            if (_arrayValueAvailable && _arrayValue != null)
                return _arrayValue;

            return null;
        }

        /// <summary>
        /// Returns the stored array itself, not a copy.
        /// </summary>
        public double?[] GetArrayNumberValue()
        {
            if (_arrayNumberValueAvailable && _arrayNumberValue != null)
                return _arrayNumberValue;

            return null;
        }

        /// <summary>
        /// Both checks run before _initAfterSet, so a rejected name leaves the previous value in
        /// place. The second check refuses a name whose AttributeKey.Key differs from this
        /// attribute's key.
        /// </summary>
        public void SetNameValue(AttributeName name)
        {
            if (!_nameValueAvailable)
                throw new TaggedException(MessageTemplate.Message08, _key.Key, name.Name);

            if (name.AttributeKey.Key != _key.Key)
                throw new TaggedException(MessageTemplate.Message08, _key.Key, name.Name);

            _initAfterSet();

            _nameValue = name;
        }

        public void SetStringValue(string value)  // Desc, Summary
        {
            if (!_stringValueAvailable)
                throw new TaggedException(MessageTemplate.Message08, _key.Key, StringDecoder2.DecodeString(1581139911));

            // Only Desc and Summary allow strings, and those keys allow no other kind, so no other
            // slot can hold a value here.
            _stringValue = value;
        }

        /// <summary>
        /// The number replaces whatever name or array was stored. For example, a Width that held a
        /// name holds only the number afterwards.
        /// </summary>
        public void SetNumberValue(double number)
        {
            if (!_numberValueAvailable)
                throw new TaggedException(MessageTemplate.Message08, _key.Key, StringDecoder2.DecodeString(1580387614));

            _initAfterSet();

            _numberValue = number;
        }

        /// <summary>
        /// All checks come before the slots are cleared. The length must equal _placement when that
        /// is positive, which means four for BorderStyle, and every name must carry this
        /// attribute's key. A failure throws and keeps the old value.
        /// </summary>
        public void SetArrayValue(AttributeName[] array)
        {
            if (!_arrayValueAvailable)
                throw new TaggedException(MessageTemplate.Message08, _key.Key, StringDecoder2.DecodeString(1580927358));

            if (_placement > 0 && _placement != array.Length)
                throw new TaggedException(MessageTemplate.Message09, _placement.ToString());

            foreach (AttributeName name in array)
            {
                if (name.AttributeKey.Key != _key.Key)
                    throw new TaggedException(MessageTemplate.Message08, _key.Key, name.Name);
            }

            _initAfterSet();

            _arrayValue = array;
        }

        /// <summary>
        /// Color keys need three entries, and BBox, BorderThickness and Padding need four;
        /// ColumnGap, ColumnWidths and Headers take any length. Null entries are not checked.
        /// </summary>
        public void SetArrayNumberValue(double?[] arrayNumber)
        {
            if (!_arrayNumberValueAvailable)
                throw new TaggedException(MessageTemplate.Message08, _key.Key, StringDecoder2.DecodeString(1580927358));

            if (_placement > 0 && _placement != arrayNumber.Length)
                throw new TaggedException(MessageTemplate.Message09, _placement.ToString());

            _initAfterSet();

            _arrayNumberValue = arrayNumber;
        }

        public void SetColorValue(Color color)
        {
            // Each 0–255 channel is divided by 255; for example, R=255, G=128, B=0 gives {1.0,
            // 0.50196…, 0.0}.
            System.Drawing.Color colorRGB = color.ToRgb();

            double r = (double)((double)colorRGB.R / 255);
            double g = (double)((double)colorRGB.G / 255);
            double b = (double)((double)colorRGB.B / 255);

            double?[] arrayNumberValue = new double?[] { r, g, b };

            // Because this goes through SetArrayNumberValue, a key whose _placement is 4, such as
            // BBox, rejects the three entries with Message09. A key without number arrays throws
            // Message08.
            SetArrayNumberValue(arrayNumberValue);
        }

        public void SetRectangleValue(Rectangle rectangle)
        {
            // Corners are stored as LLX, LLY, URX, URY. Four entries pass the length check for
            // BBox but fail it for the three-entry color keys.
            double?[] arrayNumberValue = new double?[] { rectangle.LLX, rectangle.LLY, rectangle.URX, rectangle.URY };

            SetArrayNumberValue(arrayNumberValue);
        }

        /// <summary>
        /// True if any allowed slot holds a value; it is false after construction with a null value
        /// or with a stream object that supplied nothing usable.
        /// </summary>
        public bool IsInitializedValue
        {
            get
            {
                if (_nameValueAvailable)
                {
                    if (_nameValue != null)
                        return true;
                }
                if (_stringValueAvailable)
                {
                    if (_stringValue != null)
                        return true;
                }
                if (_numberValueAvailable)
                {
                    if (_numberValue != null)
                        return true;
                }
                if (_arrayValueAvailable)
                {
                    if (_arrayValue != null)
                        return true;
                }
                if (_arrayNumberValueAvailable)
                {
                    if (_arrayNumberValue != null)
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Clears all five slots so only the value stored next is present. Setters call this only
        /// after validation, so a failed set keeps the old value.
        /// </summary>
        private void _initAfterSet()
        {
            _nameValue = null;
            _stringValue = null;
            _numberValue = null;
            _arrayValue = null!;
            _arrayNumberValue = null!;
        }

        /// <summary>
        /// Renders the first filled slot, in the same order the constructor reads them: name,
        /// string, number, names, numbers.
        /// </summary>
        public override string ToString()
        {
            var nameValue = GetNameValue();

            if (nameValue != null)
                return nameValue.Name;

            var stringValue = GetStringValue();

            if (stringValue != null)
                return stringValue;

            var numberValue = GetNumberValue();

            if (numberValue != null)
                return numberValue.ToString();

            var arrayValue = GetArrayValue();

            if (arrayValue != null)
            {
                // Array forms are joined with a space after each entry, leaving a trailing space;
                // for example, names A and B give "A B ".
                StringBuilder str = new StringBuilder();

                foreach (var attribute in arrayValue)
                {
                    str.Append(attribute.Name);
                    str.Append(' ');
                }

                return str.ToString();
            }

            var arrayNumberValue = GetArrayNumberValue();

            if (arrayNumberValue != null)
            {
                StringBuilder str = new StringBuilder();

                // A null entry appends nothing but still gets its space, so {1, null, 0} renders
                // as "1  0 ". Numbers are formatted in the current culture.
                foreach (var token in arrayNumberValue)
                {
                    str.Append(token);
                    str.Append(' ');
                }

                return str.ToString();
            }

            // When no slot is filled, the result is an empty string.
            return string.Empty;
        }
    }
}
