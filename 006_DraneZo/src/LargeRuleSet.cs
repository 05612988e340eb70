using System;

/// <summary>
/// Groups ten handlers; it only supplies children and never processes anything itself.
/// </summary>
[Serializable]
internal class LargeRuleSet : ArgumentHandler
{
    /// <summary>
    /// Each thread gets its own array from the holder's factory.
    /// </summary>
    private static PerThreadCache<ArgumentHandler[]> rules = new PerThreadCache<ArgumentHandler[]>(new PerThreadCache<ArgumentHandler[]>.ValueFactory(LargeRuleSetHolder.Instance.CreateRules));

    public override ArgumentHandler[] GetChildren()
    {
        ArgumentHandler[] result = rules.GetValue();
        return result;
    }

    /// <summary>
    /// Calling Process always throws; callers are meant to work through GetChildren.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        throw new System.Exception(StringDecoder2.GetString(1580233120) + ((GetType() != null) ? GetType().ToString() : null));
    }

    [Serializable]
    private sealed class LargeRuleSetHolder
    {
        public static readonly LargeRuleSetHolder Instance = new LargeRuleSetHolder();

        internal ArgumentHandler[] CreateRules()
        {
            // The array is built in this order, which sets the order the handlers are returned in.
            ArgumentHandler[] result = new ArgumentHandler[] { new SerializableRecord3(), new TransferAction(), new TypeListSurrogate(), new ElementTransform(), new SurrogateRule(), new KnownTypeSurrogate(), new KnownTypesSurrogate2(), new SspPayloadCommand(), new TypeRegistration(), new DelegatingSerializer() };
            return result;
        }
    }
}
