/*
 * Property kinds String, Bool, Date and Number, numbered 0 to 3.
 */
namespace Aspose.Diagram {
    public enum PropType {
        String,
        Bool,
        Date,
        Number,
    }
}
