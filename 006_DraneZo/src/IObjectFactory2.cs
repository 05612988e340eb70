/*
 * Factory for annotation hosts, an akm adapter, path builders, graphics paths, path writers, shape
 * builders, image creators and CSS rule builders. The annotation host also has overloads that take
 * a bool or a fieldsToSkip list.
 */
#pragma warning disable
using System.Collections.Generic;

internal interface IObjectFactory2
{
    IAnnotationHost CreateAnnotationHost();
    akm CreateAdapter();
    IPathBuilder2 CreatePathBuilder();
    IGraphicsPath CreateGraphicsPath();
    IPathWriter CreatePathWriter();
    IShapeBuilder CreateShapeBuilder();
    IImageCreator CreateImageCreator();
    ICssRuleBuilder CreateCssRuleBuilder();
    IAnnotationHost CreateAnnotationHost(bool q);
    IAnnotationHost CreateAnnotationHost(List<IContentProcessor> fieldsToSkip);
}
