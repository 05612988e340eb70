/*
 * Extends the visual element and PDF interfaces with style parts: fill, stroke, reflection,
 * shadow, glow, outline and effect as INumericValue, and a font as INodeList2. Every part except
 * fill has a setter; fill can only be read through this interface.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IStyleHolder : IVisualElement, PdfObject, PdfContext
{
    INumericValue GetFill();

    INumericValue GetStroke();

    void SetStroke(INumericValue value);

    INodeList2 GetFont();

    void SetFont(INodeList2 value);

    INumericValue GetReflection();

    void SetReflection(INumericValue value);

    INumericValue GetShadow();

    void SetShadow(INumericValue value);

    INumericValue GetGlow();

    void SetGlow(INumericValue value);

    INumericValue GetOutline();

    void SetOutline(INumericValue value);

    INumericValue GetEffect();

    void SetEffect(INumericValue value);
}
