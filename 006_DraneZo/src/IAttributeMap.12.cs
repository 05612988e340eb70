/*
 * Attribute map that adds, beyond its inherited dictionary and enumeration contracts, a getter and
 * setter pair for each of eleven numeric attributes: X, Y, Width, Height, Rx, Ry, Cx, Cy, R, Fx
 * and Fy. Each getter returns the same value type its setter accepts, so a value that is read can
 * be written back unchanged.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IAttributeMap : IPropertyBag, IDataDictionary, IPdfElement, IDrawableNode, IEnumerable<KeyValuePair<string, IPdfElement>>, IEnumerable
{
    INumericValue2 GetX();

    void SetX(INumericValue2 value);

    INumericValue2 GetY();

    void SetY(INumericValue2 value);

    INumericValue2 GetWidth();

    void SetWidth(INumericValue2 value);

    INumericValue2 GetHeight();

    void SetHeight(INumericValue2 value);

    INumericValue2 GetRx();

    void SetRx(INumericValue2 value);

    INumericValue2 GetRy();

    void SetRy(INumericValue2 value);

    INumericValue2 GetCx();

    void SetCx(INumericValue2 value);

    INumericValue2 GetCy();

    void SetCy(INumericValue2 value);

    INumericValue2 GetR();

    void SetR(INumericValue2 value);

    INumericValue2 GetFx();

    void SetFx(INumericValue2 value);

    INumericValue2 GetFy();

    void SetFy(INumericValue2 value);
}
