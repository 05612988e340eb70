/*
 * Plain holder for an email string and a registration date, exposed through get and set properties
 * with no checks.
 */
using System;
using Aspose.Diagram;

using System;
using System.Xml.XPath;

internal sealed class RegistrationInfo
{
	private string email;

	private DateTime registrationDate;

	public string Email
	{
		get
		{
			return this.email;
		}
		set
		{
			this.email = value;
		}
	}

	public DateTime RegistrationDate
	{
		get
		{
			return this.registrationDate;
		}
		set
		{
			this.registrationDate = value;
		}
	}

	public RegistrationInfo()
	{
	}
}
