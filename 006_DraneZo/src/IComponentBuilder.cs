/*
 * Registers component types fluently. Each Add method takes a type with a parameterless
 * constructor and returns the builder, so calls can be chained.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposure(ExposureLevel.Internal)]
internal interface IComponentBuilder
{
    IComponentBuilder Add<T>() where T : HandlerComponent, new();

    IComponentBuilder Add2<T>() where T : MessageHandler2, new();

    IComponentBuilder Add3<T>() where T : ComponentOptions, new();
}
