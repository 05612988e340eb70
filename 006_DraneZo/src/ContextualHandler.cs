/*
 * Abstract member that stores a member kind, a ListBackedPropertyHost and a loaded flag, all set
 * once in its constructor and exposed through inlined getters with private setters. ResolveHandler
 * and the IResourceProvider3 GetElement path both call the abstract CreateHandler, rather than
 * returning the stored host field.
 */
using System.Runtime.CompilerServices;

internal abstract class ContextualHandler : MemberInfo2, IResourceProvider3
{
  private MemberKind kind;
  private ListBackedPropertyHost host;
  private bool loaded;

  [MethodImpl(MethodImplOptions.AggressiveInlining)]
  [SpecialName]
  public MemberKind GetDictionary() => this.kind;

  private void SetDictionary(MemberKind value) => this.kind = value;

  [MethodImpl(MethodImplOptions.AggressiveInlining)]
  [SpecialName]
  public ListBackedPropertyHost GetStream() => this.host;

  private void SetStream(ListBackedPropertyHost value) => this.host = value;

  [MethodImpl(MethodImplOptions.AggressiveInlining)]
  [SpecialName]
  public bool IsLoaded() => this.loaded;

  private void SetLoaded(bool value) => this.loaded = value;

  [MethodImpl(MethodImplOptions.AggressiveInlining)]
  public ListBackedPropertyHost ResolveHandler() => this.CreateHandler();

  ElementBase IResourceProvider3.GetElement() => this.CreateHandler();

  /// <summary>
  /// Runs on every ResolveHandler and GetElement call; nothing here caches its result.
  /// </summary>
  protected abstract ListBackedPropertyHost CreateHandler();

  protected ContextualHandler(NodeKind5 nodeKind, MemberKind kind, ListBackedPropertyHost host, bool loaded)
    : base(nodeKind)
  {
    this.SetDictionary(kind);
    this.SetStream(host);
    this.SetLoaded(loaded);
  }
}
