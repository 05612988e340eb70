using System;

namespace Aspose.Diagram
{
	
	/// <summary>
	/// Text direction.
	/// </summary>
	public class TextDirection : ICloneable
	{
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private TextDirectionValue directionValue;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private UnitFormulaErr unitFormulaErr;
		/// <summary>
		/// Initializes a new instance of the <see cref="Aspose.Diagram.TextDirection"/> class.
		/// </summary>
	    public TextDirection(TextDirectionValue value)
		{
			directionValue = value;
			// Starts Ufe with an undefined measure and empty formula and error text, so an
			// instance built with Undefined counts as unset.
			unitFormulaErr = new UnitFormulaErr(MeasureConst.Undefined , string.Empty, string.Empty );
		}

		internal bool IsUndefined()
		{
			// Unset only when the direction is Undefined and Ufe also reports unset through agcl.
			// Either part being set makes the whole setting set.
			return ( Value == TextDirectionValue.Undefined && unitFormulaErr.agcl() ) ;
		}

		/// <summary>
		/// Direction value.
		/// </summary>
		public TextDirectionValue Value
		{
			get{ return directionValue; }
			set{ directionValue = value; }
		}

        public UnitFormulaErr Ufe
        {
            get{ return unitFormulaErr; }
            set{ unitFormulaErr = value; }
        }

	    public override bool Equals(object value)
	    {
	        bool b = false;

	        if (value is TextDirection)
	        {
	            var exp = (TextDirection) value;
	            // Compares by value: both direction and Ufe must match. Null or any other type
	            // gives false.
	            b = (Value == exp.Value &&
	                 Ufe.Equals(exp.Ufe));
	        }

	        return b;
	    }

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		#region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        [ConditionalWrite(true)]
		public object Clone()
		{
			// MemberwiseClone is shallow, so the copy starts out sharing Ufe with this instance.
			// The next step works on the copy.
			var td = MemberwiseClone();

		    PropertyCloner.CloneProperties(td);

		    return td;
		}

		#endregion
	}
}
