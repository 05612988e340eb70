/*
 * Converts tagged XFA streams into low-level record entries: the engine builds a dataset from the
 * streams, fills an XfaBuilder from it with the same context, and the builder's structures are
 * returned.
 */
using System.IO;
using System.Collections.Generic;

using DraneZo;
using DraneZo.XfaConverter;

internal sealed class XfaFormParser
{
    internal static List<RecordEntry> ParseXfaForm(Dictionary<XfaTag, Stream> data, XfaParserOptions options, IProgressReporter parser)
    {
        try
        {
            var engine = new XfaEngine();
            var context = XfaEngine.CreateContext();

            var output = engine.CreateModelDataset(data, options, context, parser);

            var builder = new XfaBuilder();
            builder.SetEmulateRequiredGroups(options.EmulateRequierdGroups);

            engine.GenerateModelFromXfa(builder, output, context);
            // Critical errors collected by the reporter abort the parse here, before the builder's
            // structures are returned.
            parser.ThrowExceptionIfErrorsCritical();

            return builder.GetLowLevelStructures();
        }
        finally
        {
            // Runs on success and on exceptions alike, so runtime resources are released after
            // every call.
            RuntimeHost.GetInstance().ReleaseResources();
        }
    }
}
