/*
 * Declares one Handle method that receives a TransformMatrix4 and returns nothing.
 */
using DraneZo;

internal interface IErrorHandler
{
void Handle(TransformMatrix4 g);
}
