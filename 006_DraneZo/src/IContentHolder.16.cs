/// <summary>
/// COM-visible internal interface exposing a read-only jtn Content property.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[ElementKindAttribute(ApiLevel.Internal)]
internal interface IContentHolder
{
    jtn Content { get; }
}
