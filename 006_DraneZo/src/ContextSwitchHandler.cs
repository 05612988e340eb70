/*
 * Handles command text that starts with a registered prefix. Load registers the handler under each
 * prefix, and CanParse and ParseCore both find the prefix through FindPrefix. ParseCore prepares
 * the Resolver view, centers its justification, attaches a ContextSwitchObserver and stores the
 * text after the prefix as the current name. The observer keeps the first value it receives,
 * restores justification later and then calls buak(true).
 */
using System.Collections.Generic;

internal sealed class ContextSwitchHandler : ParserBase2
{
    private static readonly List<string> prefixes;

    private Listener listener;

    static ContextSwitchHandler()
    {
        prefixes = new List<string>();
        // Only one prefix is registered, so Load adds a single dictionary key; Dictionary.Add
        // throws if that key is already present.
        prefixes.Add(StringTable5.Lookup(-843777903));
    }

    public sealed override bool CanParse(string text) => FindPrefix(text) != null;

    public override CommandResult ParseCore(string text)
    {
        string prefix = FindPrefix(text);
        // The view is shown only when both bimr and bimp return false.
        if (!Resolver.Ruler().bimr())
        {
            if (!Resolver.Ruler().bimp())
                Resolver.ShowView(true);
        }

        Resolver.Ruler().bims(false);

        listener = new ContextSwitchObserver(this, Listener.gry.ReactOnContextSwitchingStart);
        Resolver.AddListener(listener);
        Source.__n05b65b065f99c10660b7ff88(true);
        IDocumentView view = Resolver;
        // Raises the view's counter by one through its getter and setter.
        view.__n3eecd9bb2197f7b74a6cffbf(view.__nf1998012056cbab2a0d9be45() + 1);
        Resolver.AddJustification(Alignment7.Center);
        Resolver.Justification(Alignment7.Center);
        // The prefix length gives the start of the name; for example, a 3-character prefix on a
        // 10-character text leaves 7 characters for TrimBeforeSuffix.
        int index = prefix.Length;
        SetCurrentName(TextUtils.TrimBeforeSuffix(text.Substring(index)));
        return null;
    }


    /// <summary>
    /// Returns the registered prefix that the text begins with, or null.
    /// </summary>
    private static string FindPrefix(string text)
    {
        foreach (string prefix in prefixes)
        {
            if (text.StartsWith(prefix))
                return prefix;
        }

        return null;
    }

    
    internal override void Load(Dictionary<string, ParserBase2> dictionary)
    {
        foreach (string prefix in prefixes)
            dictionary.Add(prefix, this);
    }


    private sealed class ContextSwitchObserver : Listener
    {
        private int count;
        private readonly ContextSwitchHandler owner;
        private bool first = true;

        public ContextSwitchObserver(ContextSwitchHandler handler, Listener.gry contextSwitch) : base(contextSwitch)
        {
            owner = handler;
        }

        public override int GetCount() => count;

        public override CommandResult Step(CommandResult controller) => null;

        public override CommandResult Step(CommandResult controller, int value)
        {
            // The first call only records the value; it never restores justification.
            if (first)
            {
                first = false;
                count = value;
                return null;
            }

            // Example: the first value 5 is stored, and a later call with 4 matches because 5 == 4
            // + 1, so justification is restored.
            if (count == value + 1)
            {
                owner.Resolver.Justification(owner.Resolver.__n4cd6fcaf42e2e7b773aeb631());
                buak(true);
            }

            return null;
        }
    }
}
