/*
 * Exposes a transform list to scripting as an animated value. The base class can ask it for a copy
 * around a given list and creator, and its text form comes from the shared serializer registry.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using DraneZo;
using DraneZo.Text;
using DraneZo.Facades;

/// <summary>
/// Reflects SVGList for animation
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ScriptableAttribute]
[TagAttribute("SVGAnimatedTransformList")]
[ScopeAttribute(ElementKind.Interface)]
internal sealed class CombinedMap : AnimatedValue<TransformList>
{
    /// <summary>
    /// Builds a new instance from the given list and creator function instead of copying this
    /// object's state.
    /// </summary>
    internal override object CloneWith(TransformList transforms, System.Func<TransformList, TransformList> creator)
    {
        return new CombinedMap(transforms, creator);
    }

    /// <summary>
    /// Text output is produced by SerializerRegistry from this object.
    /// </summary>
    public override string ToString()
    {
        return SerializerRegistry.Serialize(this);
    }
}
