/*
 * Base of the fluent builders, with getters for the text, path, color, fill, shape, clip and
 * generic builders, plus two ways to begin an IContext.
 */
using System.Collections.Generic;
interface IPathBuilderBase
{
    IContext GetTextState();
    ITextPathBuilder GetLabel();
    IPathBuilder2 GetPath();
    IPathBuilder5 GetColor();
    yrd GetFill();
    IFluentShape GetShape();
    ChainedBuilder GetClip();
    IFluentBuilder GetBuilder();
    IContext Begin(bool p0);
    IContext BeginWith(List<pax> p0);
}
