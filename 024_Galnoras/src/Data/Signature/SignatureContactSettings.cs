/*
 * Holds a contact's first name, last name and email as three strings with plain get/set
 * properties.
 */
namespace Galnoras.Data.Signature
{
    public class SignatureContactSettings
{
private string firstName;

private string lastName;

private string email;

/// <summary>
/// All three start null, and nothing here checks the email's form or that any name is filled in.
/// </summary>
public SignatureContactSettings()
{
}

public string FirstName
    {
        get
        { 
            return firstName; 
        }
        set 
        { 
            firstName = value; 
        }
    }

public string LastName
    {
        get
        { 
            return lastName; 
        }
        set 
        { 
            lastName = value; 
        }
    }

public string Email
    {
        get
        { 
            return email; 
        }
        set 
        { 
            email = value; 
        }
    }
}
}
