/*
 * Plain exception deriving directly from System.Exception, with an optional message only.
 */
namespace App.Exceptions.Core
{
	using System;

	internal class ArchiveException : Exception
	{
		public ArchiveException()
		{
		}

		public ArchiveException(string message) : base(message)
		{
		}
	}
}
