using System.Drawing;

namespace Aspose.Rendering.Aspose.Foundation5956749
{
    /// <summary>
    /// Base form field.
    /// </summary>
    [System.Serializable]
    internal abstract class GarmenixFormField : GarmenixNode
    {
        /// <summary>
        /// Rotation, name and origin stay at their defaults when the parameterless constructor is
        /// used.
        /// </summary>
        private float _rotateAngle;
        private string mName;
        private GarmenixCanvas _customDraw;
        private bool _useCustomDraw;

        /// <summary>
        /// Gets bounds of the field.
        /// </summary>
        public abstract RectangleF Bounds { get; }
        private PointF mOrigin = PointF.Empty;

        /// <summary>
        /// Initializes a new instance of the GarmenixFormField class.
        /// </summary>
        /// <param name="origin">Field origin.</param>
        /// <param name="name">Field name.</param>
        protected GarmenixFormField(PointF origin, string name)
        {
            mOrigin = origin;
            mName = name;
        }
        protected GarmenixFormField()
        { }

        private bool mIsEnabled = true;

        /// <summary>
        /// Empty string rather than null means "no action".
        /// </summary>
        private string _action = string.Empty;

        /// <summary>
        /// Gets or sets rotation angle of the field.
        /// </summary>
        public float GetRotateAngle()
        {
            return _rotateAngle;
        }
        public void SetRotateAngle(float m)
        {
            _rotateAngle = m;
        }

        /// <summary>
        /// Gets or sets field location.
        /// </summary>
        public PointF GetOrigin()
        {
            return mOrigin;
        }
        public void SetOrigin(PointF m)
        {
            mOrigin = m;
        }

        /// <summary>
        /// Gets field name.
        /// </summary>
        public string GetName()
        {
            return mName;
        }
        internal void SetName(string m)
        {
            mName = m;
        }

        /// <summary>
        /// Gets or sets a value indicating whether field is enabled.
        /// </summary>
        public bool IsEnabled()
        {
            return mIsEnabled;
        }
        public void SetEnabled(bool m)
        {
            mIsEnabled = m;
        }

        internal bool GetUseCustomDraw()
        {
            return _useCustomDraw;
        }
        internal void SetUseCustomDraw(bool m)
        {
            _useCustomDraw = m;
        }

        public string GetAction()
        {
            return _action;
        }
        public void SetAction(string m)
        {
            _action = m;
        }

        /// <summary>
        /// Gets or sets custom draw which used to draw field. Has precedence over default rendering.
        /// </summary>
        public GarmenixCanvas GetCustomDraw()
        {
            return _customDraw;
        }
        public void SetCustomDraw(GarmenixCanvas m)
        {
            _customDraw = m;
            // Setting a canvas turns custom drawing on and setting null turns it off, so the flag
            // follows the canvas unless SetUseCustomDraw is called later.
            _useCustomDraw = _customDraw != null;

        }
    }
}
