using System;
using System.Collections.Generic;
using System.IO;

internal sealed class ChannelCatalog : CatalogBase, IDescribable, IIdentified, IExportable
{
    public sealed partial class ChannelKind : ErrorDefinition
    {
        public static readonly ChannelKind Primary = new ChannelKind(StringResources.GetString(-1076402317));
        public static readonly ChannelKind Secondary = new ChannelKind(StringResources.GetString(-1076402404));
        public static readonly ChannelKind Fallback = new ChannelKind(StringResources.GetString(-1076402388));
    }
}

internal sealed class RegionCatalog : CatalogBase, IDescribable, IIdentified, IExportable
{
    public sealed partial class Region : ErrorDefinition
    {
        public static readonly Region PrimaryRegion = new Region(StringResources.GetString(-1076399726));
        public static readonly Region BackupRegion = new Region(StringResources.GetString(-1076403105));
    }
}

internal sealed class Levels : CatalogBase, IDescribable, IIdentified, IExportable
{
    public sealed class LogLevel : ErrorDefinition
    {
        /// <summary>
        /// Attributes go on before Freeze; after freezing the level is treated as fixed.
        /// </summary>
        private LogLevel(string name, bool annotated = false) : base(name, Array.Empty<IAttribute>())
        {
            if (annotated)
            {
                AddAttributes(new IAttribute[] { new ErrorDetail(StringResources.GetString(-1076399581), new ErrorValue(StringResources.GetString(-1076403104))) });
            }
            Freeze();
        }

        /// <summary>
        /// Shares its name lookup key with the untagged report option, so both resolve to the same
        /// text.
        /// </summary>
        public static readonly LogLevel LevelOne = new LogLevel(StringResources.GetString(-1076399645), false);
        /// <summary>
        /// Uses the same name lookup key as the primary region.
        /// </summary>
        public static readonly LogLevel LevelTwo = new LogLevel(StringResources.GetString(-1076399726), false);
        /// <summary>
        /// Only this level is built annotated and carries the extra detail attribute.
        /// </summary>
        public static readonly LogLevel LevelThree = new LogLevel(StringResources.GetString(-1076399731), true);
    }
}

internal sealed class FormulaFunctions : FunctionTable
{
    internal sealed class OperandSelector : OperandSelectorBase
    {
        /// <summary>
        /// Operator 12 takes the first operand and 13 the second; any other code returns null, as
        /// does a code whose operand index is past the list end, which throws instead.
        /// </summary>
        public override Expression SelectOperand(int operatorCode, Expression expression, FunctionDefinition function, ParseContext context)
        {
            int index = -1;
            List<Expression> operands = expression.GetOperands();
            if (operatorCode == 12)
            {
                index = 0;
            }
            else if (operatorCode == 13)
            {
                index = 1;
            }
            // Only reached with index 0 or 1, so the operand list must hold at least that many
            // entries.
            if (index >= 0)
            {
                return function.Evaluate(operands[index], context, context.GetOptions());
            }
            return null;
        }
    }

    internal sealed class ArgumentPadder : FunctionTable.ArgumentParser
    {
        public override Expression PadArguments(ParseContext context, string text, FunctionRegistry registry)
        {
            Expression expression = base.PadArguments(context, text, registry);
            // A single parsed argument gets a second one inserted at position 1, so selection by
            // operator 13 later finds an operand there.
            if (expression.GetOperands().Count == 1)
            {
                // Function 13 parses the default filler text that becomes the second argument.
                FunctionDefinition function = FunctionRegistry.GetFunction(13);
                // Insert goes into the list returned by GetOperands, so this relies on that list
                // being the expression's own, not a copy.
                expression.GetOperands().Insert(1, function.Parse(context, StringResources.GetString(-1076179078), registry));
            }
            return expression;
        }
    }
}

internal static class ServiceBindings
{
    internal static class ServiceScopes
    {
        public static IDisposable CreateScope(object owner, IServiceProvider provider)
        {
            return ScopeFactory.Create(owner, provider);
        }
    }

    internal static class Subscriptions
    {
        public static IDisposable SubscribeFiltered(EventSource source, Endpoint endpoint, Filter<bool, int> filter)
        {
            return FilteredSubscription.Create(source, endpoint, filter);
        }

        public static IDisposable SubscribePredicate(Listener listener, Func<bool> predicate)
        {
            return PredicateSubscription.Create(listener, predicate);
        }
    }

    internal static class Watchers
    {
        public static IDisposable WatchWith(Listener listener, EventSource source)
        {
            return SourceWatcher.Create(listener, source);
        }

        public static IDisposable WatchStream(Endpoint endpoint, Stream stream, Listener listener)
        {
            return StreamWatcher.Create(endpoint, stream, listener);
        }

        public static IDisposable WatchList(List<Endpoint> endpoints, Stream stream, Listener listener)
        {
            return ListWatcher.Create(endpoints, stream, listener);
        }

        public static IDisposable WatchBytes(Endpoint endpoint, ServiceHost host, byte[] data)
        {
            return ByteWatcher.Create(endpoint, host, data);
        }
    }
}

internal sealed class Pairs
{
    internal struct KeyValue
    {
        internal readonly string Key;
        internal readonly string Value;

        internal KeyValue(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }
}

internal sealed class FileSystemResolver : ResolverHost
{
    private sealed class PathResolver : ResolverBase
    {
        public override ResolvedSource Resolve(string path)
        {
            // Relative paths resolve against the process working directory at call time, so
            // changing it between calls changes the result.
            string baseDirectory = Directory.GetCurrentDirectory();
            char separator = Path.DirectorySeparatorChar;
            // A trailing separator is appended so the base reads as a directory, e.g. a working
            // directory of /data becomes /data/.
            return SourceFactory.Open(new DirectorySourceOptions(path, string.Concat(baseDirectory, separator.ToString())));
        }

        public override ResolvedSource Resolve(string path, string baseDirectory)
        {
            return SourceFactory.Open(path, baseDirectory);
        }

        public override ResolvedSource Resolve(string path, SourceOptions options)
        {
            return SourceFactory.Open(path, options);
        }

        public override ResolvedSource Resolve(Stream stream, string baseDirectory)
        {
            return SourceFactory.Open(stream, baseDirectory);
        }

        public override ResolvedSource Resolve(Stream stream, SourceOptions options)
        {
            return SourceFactory.Open(stream, options);
        }

        public override void Apply(NodeVisitor visitor)
        {
            // Target is assumed to be a ResolvedDocument; any other type makes this cast throw.
            ResolvedDocument document = (ResolvedDocument)Target;
            // Visit starts at the root element when there is one, so the document node itself is
            // skipped; only a document without a root is visited directly.
            if (document.RootElement != null)
            {
                document.RootElement.Accept(visitor);
                return;
            }
            document.Accept(visitor);
        }
    }
}
