/*
 * Exception that can carry an email address, set only through the one-argument constructor.
 */
namespace Galnoras.Core.Application
{
	using System;

	public class DuplicateEmailException : Exception
	{
		public DuplicateEmailException()
		{
		}

		public DuplicateEmailException(string email)
		{
			Email = email;
		}

		public string Email { get; private set; }
	}
}
