/*
 * Settings store with readable and writable author, contact, organization and location text, an
 * enabled flag, a version string, and creation and modification times, each kept as a DateTime
 * plus a separate TimeSpan offset.
 */
using System;

internal interface ISettingsStore
{
    INamedNodeCollection GetProperties();
    string GetAuthorName();
    void SetAuthorName(string value);
    string GetAuthorEmail();
    void SetAuthorEmail(string value);
    string GetOrganization();
    void SetOrganization(string value);
    string GetLocation();
    void SetLocation(string value);
    string GetContactInfo();
    void SetContactInfo(string value);
    /// <summary>
    /// Notes has only a getter, unlike the other text fields, which all have setters.
    /// </summary>
    string GetNotes();
    System.DateTime GetCreatedDate();
    void SetCreatedDate(System.DateTime value);
    System.TimeSpan GetCreatedOffset();
    void SetCreatedOffset(System.TimeSpan value);
    System.DateTime GetModifiedDate();
    void SetModifiedDate(System.DateTime value);
    System.TimeSpan GetModifiedOffset();
    void SetModifiedOffset(System.TimeSpan value);
    bool IsEnabled();
    void SetEnabled(bool value);
    string GetVersion();
    void SetVersion(string value);
}
