/*
 * Runs one operation across several paths by combining them pairwise, where each step's output
 * becomes the left input of the next step.
 */
using System.Collections.Generic;
using System.Threading;

internal sealed class ChainedCommand : CommandBase
{
    private List<string> paths;

    internal ChainedCommand(string name, List<string> paths, bool force)
        : base(name, force)
    {
        this.paths = paths;
    }

    internal override void ExecuteChain(ExecutionContext context, ResultSink output, ResultSink errors, CancellationToken cancellationToken)
    {
        string current = paths[0];
        // For paths A, B and C, A is first combined with B into the output name, and that output
        // is then combined with C. A single path runs nothing, and an empty list fails on the
        // paths[0] read above.
        for (int i = 1; i < paths.Count; i++)
        {
            new PairCommand(current, paths[i], GetOutputName(), new CommandSettings(), IsForced()).ExecuteChain(context, output, errors, cancellationToken);
            current = GetOutputName();
        }
    }
}
