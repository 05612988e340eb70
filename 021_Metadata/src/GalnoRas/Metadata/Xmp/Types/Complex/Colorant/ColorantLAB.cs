using System;
using System.Text;
using GalnoRas.Metadata.Xmp.Types.Basic;

namespace GalnoRas.Metadata.Xmp.Types.Complex.Colorant
{
    /// <summary>
    /// LAB color space, see http://en.wikipedia.org/wiki/Lab_color_space
    /// </summary>
    public sealed partial class ColorantLAB : ColorantBase
    {
        #region Constants

        /// <summary>
        /// LAB's a min value
        /// </summary>
        public const int MIN_A = -128;
        /// <summary>
        /// LAB's a max value
        /// </summary>
        public const int MAX_A = 127;
        /// <summary>
        /// LAB's b min value
        /// </summary>
        public const int MIN_B = -128;
        /// <summary>
        /// LAB's b max value
        /// </summary>
        public const int MAX_B = 127;
        /// <summary>
        /// LAB's L min value (percentage)
        /// </summary>
        public const float MIN_L = 0f;
        /// <summary>
        /// LAB's L max value (percentage)
        /// </summary>
        public const float MAX_L = 100f;

        #endregion

        #region Private fields

        /// <summary>
        /// a and b are whole numbers in [-128,127]. L is a percentage in [0,100].
        /// </summary>
        private int mA;
        private int mB;
        private float mL;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorantLAB"/> class.
        /// </summary>
        /// <param name="a">The green-magenta component.</param>
        /// <param name="b">The blue-yellow component.</param>
        /// <param name="l">The lightness component.</param>
        public ColorantLAB(int a, int b, float l)
            : this()
        {
            // All three are validated before assignment so nothing is stored on failure. The order
            // a, b, l decides which error is reported when several are out of range.
            this.ValidateAComponent("a", a);
            this.ValidateBComponent("b", b);
            this.ValidateLComponent("l", l);

            this.A = a;
            this.B = b;
            this.L = l;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the green-magenta component.
        /// </summary>
        public int A { get { return this.mA; } set { this.ValidateAComponent("a", value); this.mA = value;} }

        /// <summary>
        /// Gets or sets the blue-yellow component.
        /// </summary>
        public int B { get { return this.mB; } set { this.ValidateBComponent("b", value); this.mB = value;} }

        /// <summary>
        /// Gets or sets the lightness component.
        /// </summary>
        public float L { get { return this.mL; } set { this.ValidateLComponent("l", value); this.mL = value;} }

        #endregion

        #region Private methods

        /// <summary>
        /// Validates the A component.
        /// </summary>
        /// <param name="paramName">Name of the parameter.</param>
        /// <param name="val">The component value.</param>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        private void ValidateAComponent(string paramName, int val)
        {
            // Inclusive: -128 and 127 pass, 128 fails.
            if (val < MIN_A || val > MAX_A)
            {
                // Produces, for example, "a must be in the range [-128,127]".
                throw new ArgumentOutOfRangeException(paramName, string.Format("{0} must be in the range [{1},{2}]", paramName, MIN_A, MAX_A));
            }
        }

        /// <summary>
        /// Validates the B component.
        /// </summary>
        /// <param name="paramName">Name of the parameter.</param>
        /// <param name="val">The component value.</param>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        private void ValidateBComponent(string paramName, int val)
        {
            if (val < MIN_B || val > MAX_B)
            {
                throw new ArgumentOutOfRangeException(paramName, string.Format("{0} must be in the range [{1},{2}]", paramName, MIN_B, MAX_B));
            }
        }

        /// <summary>
        /// Validates the L component.
        /// </summary>
        /// <param name="paramName">Name of the parameter.</param>
        /// <param name="val">the component value.</param>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        private void ValidateLComponent(string paramName, float val)
        {
            // L is a float, so 100 passes and 100.01 fails.
            if (val < MIN_L || val > MAX_L)
            {
                throw new ArgumentOutOfRangeException(paramName, string.Format("{0} must be in the range [{1},{2}]", paramName, MIN_L, MAX_L));
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets the XMP representation of the value.
        /// </summary>
        /// <returns>
        /// Metadata representation.
        /// </returns>
        public override string GetXmpRepresentation()
        {
            var sb = new StringBuilder();
            // Struct-field lines first, then a, b and L in that order. L is formatted with the
            // invariant culture.
            sb.Append(base.GetXmpRepresentation());
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_tpg_a, this.A.ToString(), '\n');
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_tpg_b, this.B.ToString(), '\n');
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_tpg_L, this.L.ToString(System.Globalization.CultureInfo.InvariantCulture), '\n');
            return sb.ToString();
        }

        #endregion
    }
}
