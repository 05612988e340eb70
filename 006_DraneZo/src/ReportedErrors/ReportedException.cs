/*
 * Exception that can record a source name, line and column copied from an IErrorLocation. The copy
 * happens at construction or later through CopyLocation, and a null location leaves the previous
 * values.
 */
using System;
using PositionedErrors;

namespace ReportedErrors
{
	internal class ReportedException : Exception
	{
		private string sourceName;

		private int line;

		private int column;

		public ReportedException(string message)
			: base(message)
		{
		}

		public ReportedException(string message, IErrorLocation location)
			: base(message)
		{
			CopyLocation(location);
		}

		public void CopyLocation(IErrorLocation location)
		{
			if (location != null)
			{
				sourceName = location.imethod_2();
				line = location.imethod_0();
				column = location.imethod_1();
			}
		}
	}
}
