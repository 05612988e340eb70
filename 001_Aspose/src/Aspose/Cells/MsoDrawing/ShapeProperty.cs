/*
 * Holds one shape property as an id, a value-type tag and an untyped value; Opt casts the value
 * according to the tag, so the two have to be changed together.
 */
namespace Aspose.Cells.MsoDrawing
{
    internal class ShapeProperty
    {
        ushort m_id;
        ShapePropertyValueType m_type;
        object m_value;
        internal ShapeProperty(ushort id, ShapePropertyValueType type, object value)
        {
            m_id = id;
            m_value = value;
            m_type = type;
        }
        /// <summary>
        /// True when the top bit 0x8000 of the id is set, as in 0xC382 but not 0x04; Opt.Length
        /// counts payload bytes only for such properties.
        /// </summary>
        internal bool IsComplex
        {
            get
            {
                return (m_id & 0X8000) != 0;
            }
        }
        internal ushort Id
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }
        internal ShapePropertyValueType ValueType
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }
        internal object PropertyValue
        {
            get
            {
                return m_value;
            }
            set
            {
                m_value = value;
            }
        }
    }
} 
