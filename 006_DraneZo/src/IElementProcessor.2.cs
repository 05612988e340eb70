/*
 * Declares visitor-style dispatch through six Process overloads, one for each element type, each
 * taking the same IElementVisitor; the element's static type at the call site picks the overload.
 */
using System.Web;
using System.Data.Common;
using DraneZo;

internal interface IElementProcessor
{
    void Process(abmd element, IElementVisitor visitor);
    void Process(zxh element, IElementVisitor visitor);
    void Process(knh element, IElementVisitor visitor);
    void Process(fgj element, IElementVisitor visitor);
    void Process(ywf element, IElementVisitor visitor);
    void Process(gyo element, IElementVisitor visitor);
}
