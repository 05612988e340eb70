/*
 * Tracks nested output scopes as a tree of contexts that all point at one root. The root is built
 * by the public constructor and owns the shared state: the scope and flag stacks, text buffer,
 * writer, target, indent, depth, highest CheckResult and child list. The accessors for these
 * fields always go through root. Contexts made by CreateChild keep their own emitter, options,
 * resolver, offsets, counters and flags, and they link back to their creator through nextScope.
 * The root's stacks start with AccessLevel.None and false, so a Peek works before any push.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.XPath;

#nullable disable
internal sealed class ScopeContext2
  {
    /// <summary>
    /// On the root this field refers to the instance itself; on a child it refers to the shared
    /// root. A child leaves its own stack and buffer fields null, so shared state must be reached
    /// through this field.
    /// </summary>
    private readonly ScopeContext2 root;
    private readonly HeaderBuilder2 target;
    private readonly Stack<AccessLevel> scopes;
    private int depth;
    private readonly TextBuffer2 environment;
    private bool isEnabled;
    private Stack<bool> flags;
    private CheckResult maxLevel;
    private PendingOutput buffer;
    private bool flagL;
    private bool flagM;
    private AccessLevel[] savedScopes;
    private ValueKind5 lastLabel;
    private bool savedFlag;
    private List<ScopeContext2> children;
    private ValueKind5 lastLabelValue;
    private bool isActive;
    private bool flagT;
    private int indent;
    private TextWriter writer;
    private ScopeContext2 parentScope;
    private ScopeHandle options;
    private Node4 emitter;
    private RuleBase2 resolver;
    private ScopeContext2 previousScope;
    private int startOffset;
    private int endOffset;
    private ScopeContext2 nextScope;
    private bool flagE;
    private int countF;
    private int countG;
    private int countH;
    private bool flagI;
    private bool flagJ;

    public ScopeContext2(HeaderBuilder2 target, TextWriter writer)
    {
      this.writer = writer;
      this.children = new List<ScopeContext2>();
      this.buffer = new PendingOutput();
      this.isEnabled = true;
      this.target = target;
      this.environment = new TextBuffer2();
      this.scopes = new Stack<AccessLevel>();
      this.scopes.Push(AccessLevel.None);
      this.flags = new Stack<bool>();
      this.flags.Push(false);
      this.root = this;
      this.maxLevel = CheckResult.None;
      this.isActive = true;
    }

    /// <summary>
    /// root is assigned first because GetEnvironment reads through it. The start offset records how
    /// much text the shared buffer held when this child began.
    /// </summary>
    private ScopeContext2(ScopeContext2 root, Node4 emitter, ScopeHandle options)
    {
      this.root = root;
      this.SetEmitter(emitter);
      this.SetOptions(options);
      this.SetStartOffset(this.GetEnvironment().GetLength());
    }

    /// <summary>
    /// Copies this context's lastLabelValue and isActive into the root and takes a snapshot of the
    /// shared scope stack. Stack.CopyTo writes the top of the stack first, so savedScopes[0] is the
    /// innermost scope.
    /// </summary>
    public void SaveState()
    {
      this.root.lastLabel = this.lastLabelValue;
      this.root.savedFlag = this.isActive;
      this.root.savedScopes = new AccessLevel[this.root.scopes.Count];
      this.root.scopes.CopyTo(this.root.savedScopes, 0);
    }

    /// <summary>
    /// Reads the field saved by SaveState, which is written only on the root, so on a child this
    /// returns the root's field.
    /// </summary>
    public ValueKind5 GetLastLabel() => this.root.lastLabel;

    public bool GetSavedFlag() => this.root.savedFlag;

    public AccessLevel[] GetSavedScopes() => this.root.savedScopes;

    /// <summary>
    /// ToArray also lists the innermost scope first, and each call returns a new array.
    /// </summary>
    public AccessLevel[] GetScopeArray() => this.root.scopes.ToArray();

    internal HeaderBuilder2 GetTarget() => this.root.target;

    internal int GetIndent() => this.root.indent;

    internal void SetIndent(int value) => this.root.indent = value;

    internal AccessLevel PeekScope() => this.root.scopes.Peek();

    internal TextWriter GetWriter() => this.root.writer;

    internal TextBuffer2 GetEnvironment() => this.root.environment;

    internal PendingOutput GetBuffer() => this.root.buffer;

    /// <summary>
    /// Options, emitter, resolver and the offsets belong to each context; on the root they keep
    /// their defaults because its constructor never sets them.
    /// </summary>
    internal ScopeHandle GetOptions() => this.options;

    private void SetOptions(ScopeHandle value) => this.options = value;

    internal Node4 GetEmitter() => this.emitter;

    private void SetEmitter(Node4 value) => this.emitter = value;

    internal RuleBase2 GetResolver() => this.resolver;

    internal void SetResolver(RuleBase2 value) => this.resolver = value;

    internal ScopeContext2 GetPreviousScope() => this.previousScope;

    internal void SetPreviousScope(ScopeContext2 value) => this.previousScope = value;

    internal int GetStartOffset() => this.startOffset;

    internal void SetStartOffset(int value) => this.startOffset = value;

    internal int GetEndOffset() => this.endOffset;

    internal void SetEndOffset(int value) => this.endOffset = value;

    internal ScopeContext2 GetNextScope() => this.nextScope;

    internal void SetNextScope(ScopeContext2 value) => this.nextScope = value;

    internal bool GetFlagE() => this.flagE;

    internal void SetFlagE(bool value) => this.flagE = value;

    public void RaiseLastLabel(ValueKind5 value)
    {
      // Keeps the highest value this context has seen; a lower or equal value leaves it unchanged.
      if (value <= this.lastLabelValue)
        return;
      this.lastLabelValue = value;
    }

    internal ValueKind5 GetLastLabelValue() => this.lastLabelValue;

    internal void SetLastLabelValue(ValueKind5 value) => this.lastLabelValue = value;

    internal bool GetIsActive() => this.isActive;

    internal void SetIsActive(bool value) => this.isActive = value;

    internal ScopeContext2 GetParentScope() => this.root.parentScope;

    internal void SetParentScope(ScopeContext2 value) => this.root.parentScope = value;

    internal bool GetIsEnabled() => this.root.isEnabled;

    internal void SetIsEnabled(bool value) => this.root.isEnabled = value;

    internal bool GetFlagL() => this.root.flagL;

    internal void SetFlagL(bool value) => this.root.flagL = value;

    internal bool GetFlagT() => this.root.flagT;

    internal void SetFlagT(bool value) => this.root.flagT = value;

    internal bool GetFlagM() => this.root.flagM;

    internal void SetFlagM(bool value) => this.root.flagM = value;

    public CheckResult GetMaxLevel() => this.root.maxLevel;

    /// <summary>
    /// Works like RaiseLastLabel, but on one value shared by the whole tree, so any child can raise
    /// it and only ResetMaxLevel lowers it.
    /// </summary>
    public void RaiseMaxLevel(CheckResult value)
    {
      if (value <= this.root.maxLevel)
        return;
      this.root.maxLevel = value;
    }

    public void ResetMaxLevel() => this.root.maxLevel = CheckResult.None;

    /// <summary>
    /// Popping more times than was pushed removes the starting false, and PeekFlag then throws
    /// InvalidOperationException.
    /// </summary>
    public void PopFlag() => this.root.flags.Pop();

    public void PushFlag(bool value) => this.root.flags.Push(value);

    internal bool PeekFlag() => this.root.flags.Peek();

    internal List<ScopeContext2> GetChildren() => this.root.children;

    internal void SetChildren(List<ScopeContext2> value) => this.root.children = value;

    internal int GetDepth() => this.root.depth;

    internal void SetDepth(int value) => this.root.depth = value;

    internal int GetCountF() => this.countF;

    internal void SetCountF(int value) => this.countF = value;

    internal int GetCountG() => this.countG;

    internal void SetCountG(int value) => this.countG = value;

    internal int GetCountH() => this.countH;

    internal void SetCountH(int value) => this.countH = value;

    internal bool GetFlagI() => this.flagI;

    internal void SetFlagI(bool value) => this.flagI = value;

    internal bool GetFlagJ() => this.flagJ;

    internal void SetFlagJ(bool value) => this.flagJ = value;

    public void PopScope()
    {
      // The scope is removed before the buffer is flushed, so the shared stack already has the
      // enclosing scope on top when Flush runs. Popping the starting None leaves the stack empty,
      // and later PeekScope calls throw.
      this.root.scopes.Pop();
      this.GetEnvironment().Flush(this);
    }

    public void PushScope(AccessLevel value) => this.root.scopes.Push(value);

    public ScopeContext2 CreateChild(Node4 emitter, ScopeHandle options)
    {
      // The child joins this context's root, not this context, so children of children still share
      // one root's state.
      ScopeContext2 child = new ScopeContext2(this.root, emitter, options);
      child.SetNextScope(this);
      child.SetLastLabelValue(this.lastLabelValue);
      // The value is copied only when it is true. A false parent leaves the child at its default
      // false, so in both cases the child starts with the parent's value.
      if (this.GetIsActive())
        child.SetIsActive(this.GetIsActive());
      child.SetCountF(this.GetCountF());
      child.SetCountG(this.GetCountG());
      child.SetCountH(this.GetCountH());
      child.SetFlagI(this.GetFlagI());
      child.SetFlagJ(this.GetFlagJ());
      return child;
    }
  }
