using System;

namespace DraneZo.Generator
{
    /// <summary>
    /// Represents base validator

    /// </summary>
    public abstract class BaseValidator : ICloneable
    {
        private FormField m_Field;
        private string m_ErrorMessage;

        /// <summary>
        /// Inside the assembly, GetType() on a BaseValidator reference resolves to this
        /// string-returning member, not object.GetType().
        /// </summary>
        internal abstract string GetType();
        public abstract object Clone();
			
	    /// <summary>
        /// Gets or sets error message which will be shown when the form is submitted to the Web server.
	    /// </summary>
	    public string ErrorMessage
	    {
		    get 
		    { 
			    return m_ErrorMessage; 
		    }
		    set 
		    { 
			    m_ErrorMessage = value; 
		    }
	    }
    }
}
