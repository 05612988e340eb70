/*
 * Comparison operators for property rules; each member's Description attribute holds its display
 * text, and the explicit values 0 to 5 fix each member's number regardless of declaration order.
 */
using System.ComponentModel;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public enum KFXPropertyOperator
    {
        [Description("Equal")]
        EQU = 0,
        [Description("Not equal")]
        NEQ = 1,
        [Description("Less than")]
        LSS = 2,
        [Description("Less than or Equal")]
        LEQ = 3,
        [Description("Greater than")]
        GTR = 4,
        [Description("Greater than or equal")]
        GEQ = 5
    }
}
