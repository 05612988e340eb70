using System;

namespace Aspose.Diagram
{
    /// <summary>
    /// Represents the color with unit and error message.
    /// </summary>
    public class ColorValue : ICloneable
    {
        #region Declarations
        private string m_Value;

        /// <summary>
        /// Cached resolved colour data set by internal callers; neither Equals nor the constructor
        /// use it.
        /// </summary>
        string m_ActualHtmlValue;

        int m_ActualIndex;

        private UnitFormulaErr m_Ufe;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor with value and unit
        /// </summary>
        public ColorValue(string value, MeasureConst unit)
        {
			m_Value = value;
            // The formula and error start empty, so a colour built with an empty value counts as
            // default until a formula is assigned.
            m_Ufe = new UnitFormulaErr(unit, string.Empty, string.Empty);
        }
        #endregion

        #region Methods and functions
        internal bool IsDefault
        {
            get
            {
                // Both the value and the unit/formula must be at their defaults; a colour that
                // carries only a formula is not default.
                return m_Value == string.Empty && m_Ufe.IsDefault();
            }
        }

        internal bool IsThemed
        {
            get
            {
                // A colour counts as themed when either the value or the formula matches the theme
                // marker, while IsValueThemed checks the value alone.
                return m_Value == StringTable.GetString2(-231423256) || m_Ufe.F == StringTable.GetString2(-231421085);
            }
        }
        #endregion

        #region Properties
        /// <summary>
		/// Gets or sets the string of the Value
		/// <para>
		/// Semantic: The color of the associated object (line of style, text, fill fill, text background).
		/// </para>
        /// </summary>
        public string Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                // Only values with the given prefix are normalized; others are stored as given. A
                // null value throws here.
                if (value.StartsWith(StringTable.GetString2(-231423650)))
                    m_Value = CharClass.NormalizeColor(value);
                else
                    m_Value = value;
            }
        }

        internal string ActualHtmlValue
        {
            get
            {
                return m_ActualHtmlValue;
            }
            set
            {
                m_ActualHtmlValue = value;
            }
        }

        internal int ActualIndex
        {
            get
            {
                return m_ActualIndex;
            }
            set
            {
                m_ActualIndex = value;
            }
        }

        internal bool IsValueThemed
        {
            get
            {
                return m_Value == StringTable.GetString2(-231423256);
            }
        }

        /// <summary>
        /// Gets or sets the UnitFormulaErr object.
        /// </summary>
        public UnitFormulaErr UnitFormula
        {
            get
            {
                return m_Ufe;
            }
            set
            {
                m_Ufe = value;
            }
        }
        #endregion

		#region Object overrides
		/// <summary>
		/// Overloads the base method to compare two ColorValue objects.
		/// </summary>
		/// <param name="value"></param>
		/// <returns>true or false</returns>
        public override bool Equals(object value)
		{
            bool result = false;
            if (value is ColorValue) {
                ColorValue cVal = (ColorValue)value;
                // Only the value and the unit/formula take part; the cached HTML value and index
                // are ignored.
                result = m_Value == cVal.m_Value && m_Ufe.Equals(cVal.m_Ufe);
            }
			return result;
		}
		/// <summary>
		/// Overloads the base method.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// The hash is per instance, so two equal ColorValues can hash differently and may not
			// match as keys in a hash-based collection.
			return base.GetHashCode();
		}
		#endregion

		#region implementation of ICloneable
		/// <summary>
		/// Deep clones this object.
		/// </summary>
		/// <returns></returns>
		[ConditionalWrite(true)]
		public object Clone()
		{
			// The memberwise copy shares references until PropertyCloner replaces the properties
			// it handles.
			object o = this.MemberwiseClone();

			PropertyCloner.CloneProperties(o);

			(o as ColorValue).Value = new string(this.Value.ToCharArray());

			return o;
		}
		#endregion
    }
}
