/*
 * Lists three permission levels, numbered 1 to 3, from NoChanges to AnnotationModification.
 */
namespace DraneZo.Forms
{
    public enum DocMDPAccessPermissions
    {
        NoChanges = 1,
        FillingInForms = 2,
        AnnotationModification = 3
    }
}
