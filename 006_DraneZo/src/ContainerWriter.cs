/*
 * Build step that installs a fresh SectionRenderer over the current Context and Options as its
 * handler.
 */
using System.Collections.Generic;

internal sealed class ContainerWriter : BuildStepBase
{
    internal override BuildStepBase Build(List<string> a = null)
    {
        SetHandler(new SectionRenderer(Context, Options, null, null));
        return this;
    }
}
