/*
 * Pairs a current recipient id with a new recipient id, both plain strings with get/set
 * properties.
 */
namespace Galnoras.Data.Signature
{
    public class SignatureEnvelopeAssignFieldSettings
{
/// <summary>
/// Neither id is parsed or compared here, so equal or null values are stored as given.
/// </summary>
private string currentRecipientId;

private string newRecipientId;

public SignatureEnvelopeAssignFieldSettings()
{
}

public string CurrentRecipientId

    {
        get
        { 
            return currentRecipientId; 
        }
        set 
        { 
            currentRecipientId = value; 
        }
    }

public string NewRecipientId
    {
        get
        { 
            return newRecipientId; 
        }
        set 
        { 
            newRecipientId = value; 
        }
    }
}
}
