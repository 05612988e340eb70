/*
 * Models a bar code ActiveX control persisted as a property bag, and keeps its colors and bar code
 * settings in its own fields. The constructor fixes the class ID, scales the shape's size and
 * turns the data text on. Init fills in the remaining display defaults, and ToMask reports no mask
 * bit for any property.
 */
using System;

namespace Aspose.Cells.Drawing.ActiveXControls
{
    /// <summary>
    /// Represents Aspose.BarCode ActiveX Control.
    /// </summary>
    internal class BarCodeActiveXControl : ActiveXControl
    {
        internal int _cx;
        internal int _cy;
        internal int _style;
        internal int _subStyle;
        internal int _validation;
        internal int _lineWight;
        internal int _direction;
        internal bool _showData;
        internal string _value;
        internal int m_ForeColor;
        internal int m_BackColor;

        internal BarCodeActiveXControl(Shape shape)
            : base(shape)
        {
            Guid = ActiveXUtil.ClsId_BarCode;
            // System.Guid formats the 16 bytes in its standard hyphenated form, and braces are
            // added around the result.
            _classid = "{" + new System.Guid(Guid).ToString() + "}";
            // Each size is the shape dimension times 25.5, truncated toward zero: a width of 100
            // gives 2550.
            _cx = (int)(shape.Width * 25.5);
            _cy = (int)(shape.Height * 25.5);
            _showData= true;
        }

        /// <summary>
        /// Assigns the style, validation, line width, white back color and sample value.
        /// m_ForeColor is not touched here and keeps whatever value it already has, 0 by default.
        /// </summary>
        internal override void Init()
        {
            _style = 0;
            _subStyle = 0;
            _validation = 1;
            _lineWight = 3;
            m_BackColor = 0xFFFFFF;
            _value = "test";

        }

        public override ControlType Type
        {
            get { return ControlType.BarCode; }
        }

        internal override ActiveXPersistenceType PersistenceType
        {
            get { return ActiveXPersistenceType.PropertyBag; }
        }

        /// <summary>
        /// Every mask type maps to 0, so mask-based checks against this control never find a bit.
        /// </summary>
        internal override int ToMask(ActiveXDataMaskType type)
        {
            return 0;
        }

        public override int ForeOleColor
        {
            get
            {
                return m_ForeColor;
            }
            set
            {
                m_ForeColor = value;
            }
        }

        public override int BackOleColor
        {
            get
            {
                return m_BackColor;
            }
            set
            {
                m_BackColor = value;
            }
        }

        /// <summary>
        /// Specifies whether to include the data text.
        /// </summary>
        public bool ShowData
        {
            get
            {
                return _showData;
            }
            set
            {
                _showData = value;
            }
        }

        /// <summary>
        /// Specifies the bar code display value.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
