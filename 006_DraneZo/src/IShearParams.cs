/*
 * Element list and document node that also exposes angle, offset, stretch and scale as doubles
 * with paired getters and setters.
 */
using System.Collections.Generic;

internal interface IShearParams : IElementList, IDocumentNode, System.Collections.Generic.IEnumerable<IDocumentNode>, System.Collections.IEnumerable, IDataSource
{
    double GetAngle();
    void SetAngle(double angle);
    double GetOffset();
    void SetOffset(double offset);
    double GetStretch();
    void SetStretch(double stretch);
    double GetScale();
    void SetScale(double scale);
}
