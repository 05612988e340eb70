using System;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Standards.Xmp
{
    public abstract class XmpValueBase : PropertyValue, IXmpType
	{
		#region Public Methods

		/// <summary>
		/// Get the string representation of the object instance using it's XMP metadata.
		/// </summary>
		/// <returns>A <see cref="String"/> that provides the XMP metadata describing the object state.</returns>
		public abstract string GetXmpRepresentation();

		#endregion

		#region Overriden Methods

		/// <summary>
		/// Gets the <see cref="object.ToString" /> representation.
		/// </summary>
		public override string ToString()
		{
			// String conversion returns the XMP form, so ToString matches the serialized value.
			return GetXmpRepresentation();
		}

		#endregion

		/// <summary>
		/// Raised when a structure is given a plain value. The parameter name always comes from
		/// XmpConstants.ValueParameter.
		/// </summary>
		internal static Exception CreateException()
		{
			return CreateException(XmpConstants.ValueParameter);
		}

		private static Exception CreateException(string paramName)
		{
			return new ArgumentException("XMP structure cannot be set with a simple value.", paramName);
		}
    }
}
