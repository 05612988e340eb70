/*
 * Sets its identifier to a static id and, when handlers are registered, fills a key-to-factory
 * lookup. Each factory wraps an incoming Context in a different type: RkxAdapter returns an
 * RkxMessage, and OxaAdapter returns a LazyInitWriter.
 */
using System.Collections.Generic;

sealed class HandlerRegistry6 : NotificationArgs
{
    public static string HandlerId = StringTable5.Lookup(-844740551);

    public HandlerRegistry6()
        : base()
    {
        bzsv = HandlerId;
    }

    protected override void RegisterHandlers()
    {
        {
            // Because of this null check, a later call leaves the existing dictionary unchanged.
            if (bzsu == null)
            {
                bzsu = new Dictionary<string, NotificationArgs.ContextFactory>();
                // This key is the same string that GetName returns.
                bzsu.Add(StringTable5.Lookup(-844737760), new RkxAdapter());
                bzsu.Add(NotificationArgs.bzst, new OxaAdapter());
            }
        }
    }

    public override string GetName()
    {
        return StringTable5.Lookup(-844737760);
    }

    private sealed class RkxAdapter : NotificationArgs.ContextFactory
    {
        public override Context Adapt(Context context)
        {
            return new RkxMessage(context);
        }
    }

    private sealed class OxaAdapter : NotificationArgs.ContextFactory
    {
        public override Context Adapt(Context context)
        {
            return new LazyInitWriter(context);
        }
    }
}
