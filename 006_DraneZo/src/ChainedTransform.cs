/*
 * Renders a list of step names as a chain of pair transforms inside one context group, each link
 * taking the previous link's output name as its source.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ChainedTransform : TransformStep
{
    internal ChainedTransform(string name, List<string> steps, bool enabled) : base(name, enabled)
    {
        stepNames = steps;
    }

    public override void Render(RenderContext context, RenderState input, RenderState output)
    {
        if (stepNames.Count <= 1)
        {
            return;
        }

        context.BeginGroup();
        string source = stepNames[0];
        // For steps A, B, C this renders A with B, then the output name with C, so only the first
        // name is ever used as a source.
        for (int index = 1; index < stepNames.Count; index++)
        {
            new PairTransform(source, stepNames[index], GetOutputName(), new TransformSettings(), IsEnabled()).Render(context, input, output);
            source = GetOutputName();
        }

        context.EndGroup();
    }

    protected override void OnProcessItem(RenderContext context, RenderState state, RenderItem item)
    {
    }
}
