using System;
using System.Drawing;


namespace Aspose.Rendering
{
    [Serializable]
    internal class GarmenixCheckBox : GarmenixFormField
    {
        #region Fields
        private bool mValue;

        private float mSize;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// The value starts unchecked until it is set.
        /// </summary>
        public GarmenixCheckBox(PointF location, String name, Single size)
            : base(location, name)
        {
            mSize = size;
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public GarmenixCheckBox()
            : base()
        {
        }
        #endregion Constructors
        #region Methods
        /// <summary>
        /// Double dispatch: the renderer's overload for check boxes handles this field.
        /// </summary>
        public override void armu(sin renderer)
        {
            renderer.zdx(this);
        }

        /// <summary>
        /// Proxy method to get Bounds property from within Java classes.
        /// </summary>
        public override RectangleF drvp()
        {
            // Bounds are always square: width and height both come from the size, anchored at the
            // field location.
            return new RectangleF(ekfq(), new SizeF(ekfk(), ekfk()));
        }

        /// <summary>
        /// Proxy method to get mValue property from within Java classes.
        /// </summary>
        public bool drvr()
        {
            return mValue;
        }

        /// <summary>
        /// Proxy method to set mValue property from within Java classes.
        /// </summary>
        public void drvr(bool value)
        {
            mValue = value;
        }

        /// <summary>
        /// Proxy method to get mSize property from within Java classes.
        /// </summary>
        public float ekfk()
        {
            return mSize;
        }

        /// <summary>
        /// Proxy method to set mSize property from within Java classes.
        /// </summary>
        public void drvr(float value)
        {
            mSize = value;
        }
        #endregion Methods
    }
}
