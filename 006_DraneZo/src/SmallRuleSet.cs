using System;

/// <summary>
/// Groups three handlers; it only supplies children and never processes anything itself.
/// </summary>
[Serializable]
internal class SmallRuleSet : ArgumentHandler
{
    /// <summary>
    /// Each thread builds its own array through the factory, so threads never share one instance.
    /// </summary>
    private static PerThreadCache<ArgumentHandler[]> rules = new PerThreadCache<ArgumentHandler[]>(new PerThreadCache<ArgumentHandler[]>.ValueFactory(SmallRuleSetHolder.Instance.CreateRules));

    public override ArgumentHandler[] GetChildren()
    {
        ArgumentHandler[] result = rules.GetValue();
        return result;
    }

    public override bool Process(ExecutionContext context)
    {
        // Calling Process always throws, with the type name in the message.
        throw new System.Exception(StringDecoder2.GetString(1580233120) + ((GetType() != null) ? GetType().ToString() : null));
    }

    [Serializable]
    private sealed class SmallRuleSetHolder
    {
        public static readonly SmallRuleSetHolder Instance = new SmallRuleSetHolder();

        internal ArgumentHandler[] CreateRules()
        {
            ArgumentHandler[] result = new ArgumentHandler[] { new BrushStateSerializer(), new BrushBinding(), new TransformOperation3() };
            return result;
        }
    }
}
