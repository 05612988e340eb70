/*
 * Holds a user's email address and registration date as plain read-write properties.
 */
using System;

internal sealed class UserProfile
{
    private string email;

    private DateTime registrationDate;

    public string Email { get { return email; } set { email = value; } }

    public DateTime RegistrationDate { get { return registrationDate; } set { registrationDate = value; } }
}
