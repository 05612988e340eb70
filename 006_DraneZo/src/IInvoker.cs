/*
 * Single Accept method taking an ElementVisitor.
 */
using System.Xml.Schema;
internal interface IInvoker
{
void Accept(ElementVisitor visitor);
}
