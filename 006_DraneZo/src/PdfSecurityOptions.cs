/*
 * Holds the owner password, user password, integer permission set and encryption algorithm for PDF
 * output, with plain getters and setters. ToOptions converts them into the rendering layer's
 * PdfEncryptionSettings, passing the passwords and permissions as they are.
 */
using Aspose.Rendering.Pdf;
using Aspose.TeX.Presentation.Pdf;
using System;

#nullable disable
internal sealed class PdfSecurityOptions
{
  private PdfEncryptionAlgorithm algorithm;
  private int permissions;
  private string ownerPassword;
  private string userPassword;

  public PdfSecurityOptions(
    string ownerPassword,
    string userPassword,
    int permissions,
    PdfEncryptionAlgorithm encryptionAlgorithm)
  {
    this.ownerPassword = ownerPassword;
    this.userPassword = userPassword;
    this.permissions = permissions;
    this.algorithm = encryptionAlgorithm;
  }

  public string GetOwnerPassword()
  {
    string ownerPassword = this.ownerPassword;
    return ownerPassword;
  }

  public void SetOwnerPassword(string value) => this.ownerPassword = value;

  public string GetUserPassword()
  {
    string userPassword = this.userPassword;
    return userPassword;
  }

  public void SetUserPassword(string value) => this.userPassword = value;

  public int GetPermissions()
  {
    int permissions = this.permissions;
    return permissions;
  }

  public void SetPermissions(int value) => this.permissions = value;

  public PdfEncryptionAlgorithm GetAlgorithm()
  {
    PdfEncryptionAlgorithm algorithm = this.algorithm;
    return algorithm;
  }

  public void SetAlgorithm(PdfEncryptionAlgorithm value) => this.algorithm = value;

  internal PdfEncryptionSettings ToOptions()
  {
    string ownerPassword = this.ownerPassword;
    string userPassword = this.userPassword;
    int permissions = this.permissions;
    // The algorithm is mapped by member name, not by numeric value, so each public member needs a
    // member of the same name in the core enum. An algorithm value with no name makes GetName
    // return null, and Enum.Parse then throws ArgumentNullException. A name the core enum lacks
    // throws ArgumentException.
    string name = Enum.GetName(typeof (PdfEncryptionAlgorithm), (object) this.algorithm);
    PdfEncryptionAlgorithmCore core = (PdfEncryptionAlgorithmCore) Enum.Parse(typeof (PdfEncryptionAlgorithmCore), name);
    return new PdfEncryptionSettings(ownerPassword, userPassword, permissions, core);
  }
}
