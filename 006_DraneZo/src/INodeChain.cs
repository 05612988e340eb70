/// <summary>
/// Processes, validates and slices lists of session hosts, optionally from a start index, and
/// describes chain nodes or applies settings to them.
/// </summary>
internal interface INodeChain : INodeChainBase, IElementRef {
    System.Collections.Generic.List<ISessionHost> Process(System.Collections.Generic.List<ISessionHost> hosts);
    System.Collections.Generic.List<ISessionHost> Process(System.Collections.Generic.List<ISessionHost> hosts, int start);
    string Describe(ChainNode node);
    void Apply(ChainNode node, ChainSettings settings);
    /// <summary>
    /// Validate returns a bool for a host list, so a caller can check a list before passing it to
    /// Process.
    /// </summary>
    bool Validate(System.Collections.Generic.List<ISessionHost> hosts);
    bool Validate(System.Collections.Generic.List<ISessionHost> hosts, int start);
    System.Collections.Generic.List<ISessionHost> Slice(System.Collections.Generic.List<ISessionHost> hosts, int start, int count);
}
