/// <summary>
/// Holds an email string and a registration date behind plain get and set properties, with no
/// checks.
/// </summary>
internal sealed class CustomerInfo {
    private string email;
    private System.DateTime registrationDate;
    public CustomerInfo() {
    }
    public string Email {
        get {
            return email;
        }
        set {
            email = value;
        }
    }
    public System.DateTime RegistrationDate {
        get {
            return registrationDate;
        }
        set {
            registrationDate = value;
        }
    }
}
