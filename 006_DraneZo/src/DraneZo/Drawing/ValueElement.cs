/*
 * Holds a configuration value as the first child of its child list, and reads that child from XML
 * through a fixed set of accepted element names. The first child's type name, compared against
 * decoded strings, decides which concrete type it is cast to. That cast is used to read, compare
 * or overwrite the value. If there are no children, SetValue creates a TitledItem2, while
 * GetValueString and IsEqualTo return null and false.
 */
using System.Drawing;
using System.Xml;
using System;
using System.Globalization;
using DraneZo.Drawing;

namespace DraneZo.Drawing
{
    internal sealed class ValueElement : ConfigNode
    {
        public bool IsActive()
        {
            // Unboxes the found item's value, so the call throws if that value is not a bool.
            return (bool)FindItem(StringDecoder2.DecodeString(1580429502)).GetValue();
        }

 

        internal override void ReadXml(XmlContext context, XmlNode nNodeXml)
        {
            string[] aaprops = {
        
                ImageElementInfo.GetInfoName(),
                StringDecoder2.DecodeString(1580226420),
        
                StringDecoder2.DecodeString(1580670740),
        
                StringDecoder2.DecodeString(1580460384),
        
                StringDecoder2.DecodeString(1580449328),
        
                StringDecoder2.DecodeString(1580916829),
        
                StringDecoder2.DecodeString(1580695505),
                ImageElement6.GetElementName(),
                StringDecoder2.DecodeString(1580340959),
                ArrowShape.GetDisplayName(),
                ShapeDecorator.DisplayName(),
                StringDecoder2.DecodeString(1580669769),
                StringDecoder2.DecodeString(1580375630)
        
            };

            // Children are read into this node before the base class processes the same XML node.
            XmlChildMatcher sser = new XmlChildMatcher(aaprops, this);


            sser.ReadChildren(context, nNodeXml, this);
            base.ReadXml(context, nNodeXml);
        }

        internal override ConfigNode ParentNode()
        {
            // Returns a new empty ValueElement rather than any existing parent.
            return new ValueElement();
        }

        internal static string GetTypeKey()
        {
            return StringDecoder2.DecodeString(1580704460);
        }

        internal static string ConvertToString(ConfigNode a)
        {
            if (a is IStringConverter s)
            {
                // Uses invariant culture, so numbers convert the same way on any machine. A node
                // that does not implement IStringConverter gives null.
                return s.ToText(System.Globalization.CultureInfo.InvariantCulture);
            }
            return null;
        }

        internal string GetValueString()
        {
            if (GetChildren().GetCount() == 0)
            {
                return null;
            }

            return ConvertToString((ConfigNode)GetChildren().GetAt(0));
        }

        internal void AddDefaultValue()
        {
            TitledItem2 item = (TitledItem2)ElementFactory7.GetInstance().CreateElement(StringDecoder2.DecodeString(1580669769), Flag.Default);
            item.SetParent(this);
            // Appends the item. If there are already children, the new item is not the first one,
            // so it does not become the value the other methods read.
            GetChildren().Add(item);
        }

        internal bool IsEqualTo(ConfigNode a)
        {
            // A node with no children, or a null argument, is never equal.
            if (GetChildren().GetCount() == 0 || a == null)
            {
                return false;
            }

            var first = (ConfigNode)GetChildren().GetAt(0);
            if (first.GetTypeName() != a.GetTypeName())
            {
                // When the types differ, the values are compared by their invariant text. Both
                // nodes must implement IStringConverter, or the cast throws.
                return ((IStringConverter)first).ToText(System.Globalization.CultureInfo.InvariantCulture) == ((IStringConverter)a).ToText(System.Globalization.CultureInfo.InvariantCulture);
            }

            // When the types match, the typed values are compared with Equals on a's value, so
            // that value must not be null. A type not listed below gives false.
            string typeName = a.GetTypeName();
            if (typeName == StringDecoder2.DecodeString(1580670740))
                return ((ConfigValue)a).GetRawValue().Equals(((ConfigValue)first).GetRawValue());
            if (typeName == StringDecoder2.DecodeString(1580460384))
                return ((TextValue3)a).GetText().Equals(((TextValue3)first).GetText());
            if (typeName == StringDecoder2.DecodeString(1580449328))
                return ((DecimalValue)a).GetAmount().Equals(((DecimalValue)first).GetAmount());
            if (typeName == StringDecoder2.DecodeString(1580916829))
                return ((StringValue5)a).GetString().Equals(((StringValue5)first).GetString());
            if (typeName == StringDecoder2.DecodeString(1580695505))
                return ((ScaledValueHolder)a).GetScale().Equals(((ScaledValueHolder)first).GetScale());
            if (typeName == StringDecoder2.DecodeString(1580340959))
                return ((CountSetting)a).GetLimit().Equals(((CountSetting)first).GetLimit());
            if (typeName == StringDecoder2.DecodeString(1580669769))
                return ((TitledItem2)a).GetText().Equals(((TitledItem2)first).GetText());
            if (typeName == StringDecoder2.DecodeString(1580375630))
                return ((LabelItem)a).GetValue().Equals(((LabelItem)first).GetValue());
            if (typeName == StringDecoder2.DecodeString(1580226420))
                return ((BooleanSetting)a).GetEnabled().Equals(((BooleanSetting)first).GetEnabled());

            return false;
        }

        internal void SetValue(string _s)
        {
            if (GetChildren().GetCount() == 0)
            {
                // Without an existing child, the string is stored in a new TitledItem2, whatever
                // its content.
                TitledItem2 am = new TitledItem2(this, _s);
                GetChildren().Add(am);
            }
            else
            {
                // The string is parsed to fit the existing first child's type. If that type is not
                // listed, nothing changes.
                var ad1 = (ConfigNode)GetChildren().GetAt(0);
                string typeName = ad1.GetTypeName();
                if (typeName == StringDecoder2.DecodeString(1580670740))
                {
                    ((ConfigValue)ad1).SetRawValue(_s);
                }
                else if (typeName == StringDecoder2.DecodeString(1580460384))
                {
                    ((TextValue3)ad1).SetText(_s);
                }
                else if (typeName == StringDecoder2.DecodeString(1580449328))
                {
                    ((DecimalValue)ad1).SetAmount(decimal.Parse(_s, NumberStyles.Any, CultureInfo.InvariantCulture));
                }
                else if (typeName == StringDecoder2.DecodeString(1580916829))
                {
                    ((StringValue5)ad1).SetString(_s);
                }
                else if (typeName == StringDecoder2.DecodeString(1580695505))
                {
                    ((ScaledValueHolder)ad1).SetScale(float.Parse(_s, NumberStyles.Any, CultureInfo.InvariantCulture));
                }
                else if (typeName == StringDecoder2.DecodeString(1580340959))
                {
                    ((CountSetting)ad1).SetLimit(int.Parse(_s, NumberStyles.Any, CultureInfo.InvariantCulture));
                }
                else if (typeName == StringDecoder2.DecodeString(1580669769))
                {
                    ((TitledItem2)ad1).SetText(_s);
                }
                else if (typeName == StringDecoder2.DecodeString(1580375630))
                {
                    ((LabelItem)ad1).SetValue(_s);
                }
                else if (typeName == StringDecoder2.DecodeString(1580226420))
                {
                    ((BooleanSetting)ad1).SetEnabled(int.Parse(_s) != 0);
                }
            }
        }

        internal override string GetTypeName()
        {
            return ValueElement.GetTypeKey();
        }

        internal void Layout(ContentWriter7 a, PointF b, SizeF c)
        {
        }

        internal override SizeF ApplySize(SizeF f)
        {
            // Sizing is taken from whatever node is stored first.
            return ((ConfigNode)GetChildren().GetAt(0)).ApplySize(f);
        }
    }
}
