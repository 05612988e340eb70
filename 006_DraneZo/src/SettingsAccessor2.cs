/// <summary>
/// Gives named access to builders held by a SymbolScope. The root is read from and registered into
/// the scope, and a child is the root with a name appended. The other getters resolve fixed global
/// names on every call; nothing is cached here.
/// </summary>
internal sealed class SettingsAccessor2
{
  private readonly SymbolScope scope;

  public SettingsAccessor2(SymbolScope scope) => this.scope = scope;

  public ChainableBuilder GetRoot() => this.scope.GetRoot();

  public void SetRoot(ChainableBuilder root) => this.scope.Register(root);

  public ChainableBuilder GetChild(string name) => this.scope.GetRoot().AppendName(name);

  public ChainableBuilder FindPrimary(string value)
  {
    // Both finders append a pair under the same key with the caller's value and differ only in
    // which global is resolved first.
    return this.scope.ResolveGlobal(StringDecoder2.GetString(1580452519)).AppendPair(StringDecoder2.GetString(1580438103), value);
  }

  public ChainableBuilder FindSecondary(string value)
  {
    return this.scope.ResolveGlobal(StringDecoder2.GetString(1580452530)).AppendPair(StringDecoder2.GetString(1580438103), value);
  }

  public ChainableBuilder GetDefaultItem() => this.scope.ResolveGlobal(StringDecoder2.GetString(1580455262));

  public ChainableBuilder GetFirstItem() => this.scope.ResolveGlobal(StringDecoder2.GetString(1580455269));

  public ChainableBuilder GetLastItem() => this.scope.ResolveGlobal(StringDecoder2.GetString(1580455280));

  public ChainableBuilder GetCurrentItem() => this.scope.ResolveGlobal(StringDecoder2.GetString(1580455197));

  public ChainableBuilder GetBackupItem() => this.scope.ResolveGlobal(StringDecoder2.GetString(1580455215));

  public ChainableBuilder GetSpareItem() => this.scope.ResolveGlobal(StringDecoder2.GetString(1580455227));
}
