using System;
using System.Resources;

namespace Aspose.Diagram
{
	/// <summary>
    /// Unresolved value.
	/// </summary>
	public class Value:ICloneable
	{
        internal Value(String sign) : this(sign, null) { }


        internal Value(String sign, ParentContext styleSheet)
        {
            // Starts with an undefined unit and empty formula, error and value, so a new value
            // counts as empty only once the base reports a unit and formula.
            this.m_ufev = new UnitFormulaErrV( MeasureConst.Undefined, string.Empty, string.Empty, string.Empty);
            this.m_sign = sign;
            // The context is named after the sign, which links this value to its parent context.
            this.m_styleSheet = new Value.ValueContext(this, styleSheet);
        }


        internal ParentContext GetContext()
        {
            return m_styleSheet;
        }


        internal String GetName()
        {
            return this.m_sign;
        }


        internal bool IsEmpty()
        {
            // Both the formula value and the resolved value must be empty strings; a null resolved
            // value makes this false.
            return m_ufev.HasEmptyValue() && m_val == string.Empty;
        }


		/// <summary>
		/// Gets or sets formula of a value.
		/// </summary>
		public UnitFormulaErrV Ufev 
		{
            get { return m_ufev; }
            set { m_ufev = value; }
		}		
		

		/// <summary>
		/// Gets or sets resolved value.
		/// </summary>
		public String Val 
		{
            get { return m_val; }
			set { m_val=value;}
		}
		

        /// <summary>
        /// Gets or sets SolutionXML formula.
        /// </summary>
        public SolutionXML SolutionXML
        {
            get { return m_solutionXML; }
            set { m_solutionXML = value; }
        }


        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        /// <param name="obj">The Object to compare with the current Object.</param>
        /// <returns>true if the specified Object is equal to the current Object; otherwise, false.</returns>
        public override bool Equals(object obj)
		{
            bool result = false;
            if(obj is Value)
            {
                Value _with = ((Value)(obj));
                // The sign, context and solution XML take no part in equality.
                result = m_ufev.Equals(_with.m_ufev) && m_val == _with.Val;
            }
			return result;
		}


        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current Object.</returns>
        public override int GetHashCode()
		{
			// Uses the object's reference hash while Equals compares contents, so equal values can
			// hash differently.
			return base.GetHashCode();
		}


		/// <summary>
		/// Implements clone.
		/// </summary>
		/// <returns>Returns cloned object.</returns>
		[ConditionalWrite(true)]
		public Object Clone()
		{
            // The shallow copy shares references until the property cloner replaces them.
            Object obj = this.MemberwiseClone();
            PropertyCloner.CloneProperties(obj);
            return obj;
		}


        /// <summary>Context that links a value to its parent context.</summary>
        internal sealed class ValueContext : ParentContext
        {
            private Value m_value;


            internal ValueContext(Value value, ParentContext styleSheet)
                : base(value.GetName(), styleSheet)
            {
                this.m_value = value;
            }


            internal ValueContext(Value value) : this(value, null) {}
        }


        /// <summary>
        /// A value of -1 means no position has been assigned.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal int position = -1;


        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] string m_val = String.Empty;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] UnitFormulaErrV m_ufev;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] ParentContext m_styleSheet;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] String m_sign;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] SolutionXML m_solutionXML = new SolutionXML();
    }
}
