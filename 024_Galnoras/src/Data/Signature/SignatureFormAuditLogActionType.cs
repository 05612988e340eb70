/*
 * Form audit actions valued in steps of ten from FormCreated 10 to FormCompleted 120. Unlike the
 * envelope actions, none falls off that step.
 */
namespace Galnoras.Data.Signature
{
    public enum SignatureFormAuditLogActionType
    {
        FormCreated = 10,
        DocumentAdded = 20,
        DocumentRemoved = 30,
        FieldAdded = 40,
        FieldRemoved = 50,
        DocumentDownloaded = 60,
        DocumentViewed = 70,
        FormArchived = 80,
        FormPublished = 90,
        FormSigned = 100,
        EmailFormSigned = 110,
        FormCompleted = 120
    }
}
