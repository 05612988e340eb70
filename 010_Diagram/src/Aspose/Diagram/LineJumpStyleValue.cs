/*
 * Line jump styles with explicit values 0 to 9, Default at 0, and Undefined at int.MinValue.
 */
namespace Aspose.Diagram {
    public enum LineJumpStyleValue {
        Default = 0,
        Arc = 1,
        Gap = 2,
        Square = 3,
        Sides2 = 4,
        Sides3 = 5,
        Sides4 = 6,
        Sides5 = 7,
        Sides6 = 8,
        Sides7 = 9,
        Undefined = int.MinValue,
    }
}
