/*
 * Icon sizes 1 to 4; 0 is unnamed, so default(IconSizeValue) matches no member.
 */
namespace Aspose.Diagram {
    public enum IconSizeValue {
        Normal = 1,
        Tall = 2,
        Wide = 3,
        Double = 4,
        Undefined = int.MinValue,
    }
}
