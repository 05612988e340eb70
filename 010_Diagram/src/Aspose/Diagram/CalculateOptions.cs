/*
 * Holds which CalculateItemType a calculation uses. It starts at All until a caller sets another
 * value.
 */
using System;
using System.Diagnostics;
using System.Security;
using System.Security.Cryptography;

namespace Aspose.Diagram
{
	public class CalculateOptions
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private CalculateItemType m_Type = CalculateItemType.All;

		public CalculateItemType Type
		{
			get
			{
				return m_Type;
			}
			set
			{
				m_Type = value;
			}
		}
	}
}
