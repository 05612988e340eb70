/*
 * Scene that maps lists of node categories to element references and looks up converters by name,
 * typed to a ConverterBase subclass.
 */
using System.Collections.Generic;

internal interface IConverterHost : IScene
{
    List<ElementRef> Map(List<NodeCategory> categories);
    TValue Lookup<TValue>(string name) where TValue : ConverterBase;
}
