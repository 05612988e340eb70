using System;

namespace Aspose.Presentation.Graphics.Visual
{
    /// <summary>
    /// Holds one opacity value; no range is enforced here, so callers decide what values mean.
    /// </summary>
    [Serializable]
    internal class TransparencySupporter
    {
        /// <summary>
        /// Starts at 0 unless set, since the default constructor leaves it untouched.
        /// </summary>
        private float opacity;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public TransparencySupporter()
        {
        }

        /// <summary>
        /// Proxy method to get transparency-related property from within Java classes.
        /// </summary>
        public float drvl()
        {
            return opacity;
        }

        /// <summary>
        /// Proxy method to set transparency-related property from within Java classes.
        /// </summary>
        public void drvl(float value)
        {
            opacity = value;
        }
    }
}
