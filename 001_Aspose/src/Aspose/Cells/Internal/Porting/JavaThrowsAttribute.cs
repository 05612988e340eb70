using System;

namespace Aspose.Cells.Internal.Porting
{
	/// <summary>
	/// Java functions may throw NullPointerException,cxx can't confirm it
	/// <b>Be sure all cxx API not throw any exceptions or set a proper LastErrorMessage try catch, switch to W version after that.</b>
	/// <code>
	/// [JavaThrows(false)]
	/// static int sint(int a)
	/// [JavaThrows(true)]
	/// public static void SetRowHeight(sheet, r, DoubleValue nativeResult)
	/// {if(sheet.mCells == null)throw new NullPointerException("");...}
	/// </code>
	/// </summary>
	[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property,
		AllowMultiple = false,
		Inherited = true)]
	internal class JavaThrowsAttribute : Attribute
	{
		/// <summary>
		/// True marks a member that may throw when ported to Java, and false declares that it does
		/// not. At most one is allowed per member, and it is inherited by derived members.
		/// </summary>
		public readonly bool IsThrows;
		
		public JavaThrowsAttribute(bool isThrows)
		{
			IsThrows = isThrows;
		}
	}
}
