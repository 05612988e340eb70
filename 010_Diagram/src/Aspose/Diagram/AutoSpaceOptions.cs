/*
 * Holds a vertical and a horizontal spacing distance. Both start at 0.375 and can be read or
 * replaced freely.
 */
using System.Diagnostics;
using System.Security;
using System.Security.Cryptography;

namespace Aspose.Diagram
{
	public class AutoSpaceOptions
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double m_DistanceInVertical = 0.375;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double m_DistanceInHorizontal = 0.375;

		public double DistanceInVertical
		{
			get
			{
				return m_DistanceInVertical;
			}
			// Any double is stored as given, including negative or zero distances, because no
			// range check is done.
			set
			{
				m_DistanceInVertical = value;
			}
		}

		public double DistanceInHorizontal
		{
			get
			{
				return m_DistanceInHorizontal;
			}
			set
			{
				m_DistanceInHorizontal = value;
			}
		}
	}
}
