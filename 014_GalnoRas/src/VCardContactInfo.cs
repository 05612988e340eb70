using Aspose.Email.PersonalInfo.VCard;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The contact details taken from a vCard.
/// </summary>
internal sealed class VCardContactInfo
{
    /// <summary>
    /// Each field holds a single string. Multi-valued parts are joined with ';'.
    /// </summary>
    private readonly string firstName;
    private readonly string lastName;
    private readonly string displayName;
    private readonly string title;
    private readonly string organisation;
    private readonly string addressBook;
    private readonly string emailID;
    private readonly string phoneNumber;

    /// <summary>
    /// Initializes a new instance of the VCardContactInfo class.
    /// </summary>
    /// <param name="firstName">The first name.</param>
    /// <param name="lastName">The last name.</param>
    /// <param name="displayName">The display name.</param>
    /// <param name="title">The title.</param>
    /// <param name="organization">The organization.</param>
    /// <param name="addressBook">The address book.</param>
    /// <param name="emailId">The email id.</param>
    /// <param name="phoneNumber">The phone number.</param>
    public VCardContactInfo(string firstName, string lastName, string displayName, string title, string organization, string addressBook, string emailId, string phoneNumber)
    {
        this.firstName = firstName;
        this.lastName = lastName;
        this.displayName = displayName;
        this.title = title;
        this.organisation = organization;
        this.addressBook = addressBook;
        this.emailID = emailId;
        this.phoneNumber = phoneNumber;
    }

    /// <summary>
    /// Gets the first name.
    /// </summary>
    public string GivenName()
    {
        return this.firstName;
    }

    /// <summary>
    /// Gets the last name.
    /// </summary>
    public string FamilyName()
    {
        return this.lastName;
    }

    /// <summary>
    /// Gets the display name.
    /// </summary>
    public string DisplayName()
    {
        return this.displayName;
    }

    /// <summary>
    /// Gets the title.
    /// </summary>
    public string Title()
    {
        return this.title;
    }

    /// <summary>
    /// Gets the organisation.
    /// </summary>
    public string Organization()
    {
        return this.organisation;
    }

    /// <summary>
    /// Gets the delivery addresses.
    /// </summary>
    public string DeliveryAddresses()
    {
        return this.addressBook;
    }

    /// <summary>
    /// Gets the email addresses.
    /// </summary>
    public string Emails()
    {
        return this.emailID;
    }

    /// <summary>
    /// Gets the phone numbers.
    /// </summary>
    public string TelephoneNumbers()
    {
        return this.phoneNumber;
    }

    /// <summary>
    /// Gets the list of contacts info from the list of VCardContacts.
    /// </summary>
    /// <param name="contacts">The contacts.</param>
    /// <returns>The list of conctats.</returns>
    public static List<VCardContactInfo> FromVCards(List<VCardContact> contacts)
    {
        List<VCardContactInfo> contactsInfo = new List<VCardContactInfo>();
        foreach (VCardContact contact in contacts)
        {
            // When identification or organization is missing, its fields become empty strings.
            // FullName itself is not checked for null.
            var info = new VCardContactInfo(
                firstName: contact.IdentificationInfo != null ? contact.IdentificationInfo.FullName.GivenName : string.Empty,
                lastName: contact.IdentificationInfo != null ? contact.IdentificationInfo.FullName.FamilyName : string.Empty,
                displayName: contact.IdentificationInfo != null ? contact.IdentificationInfo.DisplayName : string.Empty,
                title: contact.Organization != null ? contact.Organization.Title : string.Empty,
                organization: contact.Organization != null ? contact.Organization.Organization : string.Empty,
                addressBook: string.Join(";", contact.DeliveryAddresses.Select(x => x.AddressText).ToArray()),
                emailId: string.Join(";", contact.Emails.Select(x => x.Address).ToArray()),
                phoneNumber: string.Join(";", contact.TelephoneNumbers.Select(x => x.Number).ToArray()));
            contactsInfo.Add(info);
        }

        return contactsInfo;
    }
}
