using System;

/// <summary>
/// Groups five handlers; it only supplies children and never processes anything itself.
/// </summary>
[Serializable]
internal class MediumRuleSet : ArgumentHandler
{
    /// <summary>
    /// The rules array is cached per thread and built on first use.
    /// </summary>
    private static PerThreadCache<ArgumentHandler[]> rules = new PerThreadCache<ArgumentHandler[]>(new PerThreadCache<ArgumentHandler[]>.ValueFactory(MediumRuleSetHolder.Instance.CreateRules));

    public override ArgumentHandler[] GetChildren()
    {
        ArgumentHandler[] result = rules.GetValue();
        return result;
    }

    /// <summary>
    /// Calling Process always throws; the set exists only to supply child handlers.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        throw new System.Exception(StringDecoder2.GetString(1580233120) + ((GetType() != null) ? GetType().ToString() : null));
    }

    [Serializable]
    private sealed class MediumRuleSetHolder
    {
        public static readonly MediumRuleSetHolder Instance = new MediumRuleSetHolder();

        internal ArgumentHandler[] CreateRules()
        {
            ArgumentHandler[] result = new ArgumentHandler[] { new MemoryLimitCheck(), new DefaultRuleSet(), new CountRule(), new CheckRule(), new DictionaryTransfer() };
            return result;
        }
    }
}
