/*
 * Single-method factory whose Create takes an IPageCanvas plus hjb options and returns an
 * IRenderSurface.
 */
using System.Linq.Expressions;

[Attribute2(IAttributeValue2.BarGlued)]
internal interface IConverterFactory
{
    IRenderSurface Create( IPageCanvas canvas, hjb options );
}
