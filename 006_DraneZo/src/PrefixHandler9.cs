/*
 * Handles strings that begin with a registered prefix by starting a centered block and parsing the
 * rest of the string inside it. Parse raises the context level and registers a PrefixCursor. That
 * cursor remembers the level of its first notification and restores the last justification once a
 * notification arrives at one level below that.
 */
using System.Collections.Generic;

internal sealed class PrefixHandler9 : LocalizedParser
{
    /// <summary>
    /// Shared by all instances and filled once by the static constructor with a single prefix.
    /// </summary>
    private static readonly List<string> prefixes;

    private ReactionHandler reactionHandler;

    static PrefixHandler9()
    {
        prefixes = new List<string>();
        prefixes.Add("data:");
    }

    public sealed override bool CanParse(string a)
    {
        return FindPrefix(a) != null;
    }

    public override ParseResult Parse(string a)
    {
        int num;
        string key = FindPrefix(a);
        // A page is begun only when it is neither initialized nor suspended.
        if (!Context.Page.IsInitialized() && !Context.Page.IsSuspended())
        {
            Context.BeginPage(true);
        }

        Context.Page.SetModified(false);
        reactionHandler = new PrefixCursor(this, ReactionHandler.ReactionMode.ReactOnContextSwitchingStart);
        Context.AddReactionHandler(reactionHandler);
        Source.SetPending(true);
        AttributeNamespace context = Context;
        num = context.ContextLevel;
        context.ContextLevel = num + 1;
        Context.SetAlignment(TextAlignment4.Center);
        Context.SetJustification(TextAlignment4.Center);
        // The prefix is cut off before trimming, so "data:abc" hands "abc" to TrimAfterMarker.
        // Parse itself always returns null.
        ParseRemainder(LayoutUtils.TrimAfterMarker(a.Substring(key.Length)));
        return null;
    }

    private static string FindPrefix(string a)
    {
        foreach (string item in prefixes)
        {
            if (a.StartsWith(item))
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException if a prefix is already registered as a key.
    /// </summary>
    internal override void Register(Dictionary<string, LocalizedParser> a)
    {
        foreach (string item in prefixes)
        {
            a.Add(item, this);
        }
    }

    private sealed class PrefixCursor : ReactionHandler
    {
        private int startLevel;

        private readonly PrefixHandler9 owner;

        private bool isFirst = true;

        public PrefixCursor(PrefixHandler9 owner, ReactionHandler.ReactionMode mode)
            : base(mode)
        {
            this.owner = owner;
        }

        public override int GetPriority()
        {
            return startLevel;
        }

        public override ParseResult Transform(ParseResult a)
        {
            return null;
        }

        public override ParseResult Transform(ParseResult a, int b)
        {
            // The first call only records the level it was given and restores nothing.
            if (isFirst)
            {
                isFirst = false;
                startLevel = b;
                return null;
            }

            // For example, with startLevel 3 the justification is restored when b is 2, and the
            // flag is set.
            if (startLevel == b + 1)
            {
                owner.Context.SetJustification(owner.Context.LastJustification);
                SetFlag(true);
            }

            return null;
        }
    }
}
