using System.Drawing;

namespace Aspose.Rendering.Aspose.Foundation5956749
{
    /// <summary>
    /// Represents a checkbox form field.
    /// </summary>
    [System.Serializable]
    internal class GarmenixCheckBox : GarmenixFormField
    {
        /// <summary>
        /// Checked state; false unless set.
        /// </summary>
        private bool mValue;
        private float mSize;

        /// <summary>
        /// Initializes a new instance of the GarmenixCheckBox class.
        /// </summary>
        /// <param name="origin">Field location.</param>
        /// <param name="name">Field name.</param>
        /// <param name="size">Size of the checkbox.</param>
        public GarmenixCheckBox(PointF origin, string name, float size)
            :
            base(origin, name)
        {
            // One value serves as both width and height, since the box is square.
            mSize = size;
        }

        public GarmenixCheckBox()
        { }

        /// <summary>
        /// Accepts visitor.
        /// </summary>
        /// <param name="visitor">Visitor object.</param>
        public override void Accept(lfo visitor)
        {
            visitor.xtk(this);
        }

        /// <summary>
        /// Gets bounds of the field.
        /// </summary>
        public override RectangleF Bounds
        {
            // A square of side GetSize() whose top-left corner is the origin.
            get { return new RectangleF(GetOrigin(), new SizeF(GetSize(), GetSize())); }
        }

        /// <summary>
        /// Gets or sets checkbox value.
        /// </summary>
        public bool GetValue()
        {
            return mValue;
        }
        public void SetValue(bool m)
        {
            mValue = m;
        }

        /// <summary>
        /// Gets or sets checkbox size.
        /// </summary>
        public float GetSize()
        {
            return mSize;
        }
        public void SetSize(float m)
        {
            mSize = m;
        }
    }
}
