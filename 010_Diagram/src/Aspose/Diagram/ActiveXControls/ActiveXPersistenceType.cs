/*
 * Names four ActiveX persistence kinds, numbered 0 to 3 in declaration order.
 */
namespace Aspose.Diagram.ActiveXControls {
    public enum ActiveXPersistenceType {
        PropertyBag,
        Storage,
        Stream,
        StreamInit,
    }
}
