/// <summary>
/// Turns a wkz node's member list into a script object. The first Evaluate reads the members once
/// into two parallel arrays, where bindings[i] and valueBuilders[i] describe the same member, and
/// decides whether the fast path applies. The fast path fills a fresh yxw with one value per named
/// member. Otherwise BuildFullResult builds an ItemViewBase: it merges gzi entries, hands awye()
/// members to fdz.bpap, and turns Get and Set members into accessor objects. Nodes with no members
/// get the shared EmptyBindingSet instead.
/// </summary>
internal sealed class MemberBindingSet : uiu {
    /// <summary>
    /// Cleared by any member that is a gzi entry, has no name, is not an Init accessor, uses the
    /// reserved name checked in Initialize, or has an initializer that soe.fcav flags.
    /// </summary>
    private bool canUseFastPath;
    /// <summary>
    /// Set only after Initialize returns, so if Initialize throws, the set stays uninitialized and
    /// the next Evaluate tries again.
    /// </summary>
    private bool initialized;
    /// <summary>
    /// Both arrays start empty so they are never null before Initialize runs.
    /// </summary>
    private uiu[] valueBuilders = System.Array.Empty<uiu>();
    private MemberBinding[] bindings = System.Array.Empty<MemberBinding>();
    private MemberBindingSet(wkz node) : base(node) {
    }
    /// <summary>
    /// Empty member lists share EmptyBindingSet.Instance instead of allocating a new set.
    /// </summary>
    public static uiu CreateBindingSet(wkz node) {
        if (node.fxfe().Count == 0) {
            return EmptyBindingSet.Instance;
        }

        return new MemberBindingSet(node);
    }
    private void Initialize() {
        canUseFastPath = true;
        FilterFactoryResult<Expression> members = ((wkz)fmul).fxfe();
        valueBuilders = new uiu[members.Count];
        bindings = new MemberBinding[members.Count];
        for (int i = 0; i < bindings.Length; i++) {
            string text = null;
            Expression member = members[i];
            if (member is cnn) {
                cnn assignment = (cnn)member;
                if (assignment.__n1a8cd54d0724e5539466853c() is nfs name) {
                    text = soe.fcba(name);
                }

                // A name taken from an nfs node is overwritten when the member holds a Node and
                // __n95f402e2a66fe3e14c63a500() is false; the later assignment wins.
                if (!assignment.__n95f402e2a66fe3e14c63a500() && assignment.__n1a8cd54d0724e5539466853c() is Node node) {
                    text = node.buwo();
                    canUseFastPath &= !string.Equals(text, StringTable2.GetString2(-1500684346), System.StringComparison.Ordinal);
                }

                bindings[i] = new MemberBinding(text, assignment);
                // Only Init members get a value builder. Get and Set members leave
                // valueBuilders[i] null, and BuildFullResult never reads that slot for them.
                if (assignment.__n63888c2fd92e6a515435bc2b() == AccessorKind.Init) {
                    Expression initializer = assignment.awyd();
                    valueBuilders[i] = uiu.fmuq((LayerList)initializer);
                    canUseFastPath &= !soe.fcav(initializer);
                } else {
                    canUseFastPath = false;
                }
            } else if (member is gzi) {
                gzi spread = (gzi)member;
                canUseFastPath = false;
                // A null binding marks the entry for BuildFullResult, which evaluates its builder
                // and merges the result into the view instead of storing it under one key.
                bindings[i] = null;
                valueBuilders[i] = uiu.fmuq(spread.bypj());
            } else {
                // Any other member type reaches ThrowHelper.fbwo, with the member's text appended
                // to the message.
                ThrowHelper.fbwo(StringTable2.GetString2(-1499704144), StringTable2.GetString2(-1500629509) + member);
            }

            // Guarantees that the fast path never meets a null MemberName, which BuildFastResult
            // uses directly as a key.
            canUseFastPath &= text != null;
        }
    }
    protected override object Evaluate(azn context) {
        if (!initialized) {
            Initialize();
            initialized = true;
        }

        if (!canUseFastPath) {
            return BuildFullResult(context);
        }

        return BuildFastResult(context);
    }
    /// <summary>
    /// Reached only when every member is a named Init member, so each bindings[i] and
    /// valueBuilders[i] is non-null here.
    /// </summary>
    private yxw BuildFastResult(azn context) {
        yxw result = new yxw(context.anls);
        ldj members = new ldj(bindings.Length, true);
        for (int i = 0; i < bindings.Length; i++) {
            MemberBinding binding = bindings[i];
            IScriptObject value = valueBuilders[i].GetEmptyValue(context).gkvr();
            members[(rjf)binding.MemberName] = new FoundItem(value, ItemKind.Value);
        }

        result.giky(members);
        return result;
    }
    /// <summary>
    /// Walks the members in order. Whenever context.anmb() is true right after an evaluation, that
    /// evaluated value is returned at once in place of the partly built view.
    /// </summary>
    private object BuildFullResult(azn context) {
        Host host = context.anls;
        ItemViewBase view = host.gygt().cmlc().cxfi().afiv(bindings.Length);
        for (int i = 0; i < bindings.Length; i++) {
            MemberBinding binding = bindings[i];
            // For a gzi entry, the value is merged into the view only when it is an ItemViewBase;
            // any other value is discarded.
            if (binding == null) {
                IScriptObject value = valueBuilders[i].GetEmptyValue(context);
                if (value is ItemViewBase) {
                    ((ItemViewBase)value).gily(view, null);
                }
                continue;
            }

            cnn source = binding.Source;
            if (source.awye()) {
                fdz.bpap(host, view, source, true);
                continue;
            }

            IScriptObject key = binding.GetOrCreateKey();
            // The key is null only when MemberName is null. In that case the name is evaluated
            // from the source on every call and turned into a key by gbn.btre.
            if (key == null) {
                IScriptObject name = soe.fcat(source, host);
                if (context.anmb()) {
                    return name;
                }

                key = gbn.btre(name);
            }

            if (source.__n63888c2fd92e6a515435bc2b() == AccessorKind.Init) {
                uiu builder = valueBuilders[i];
                IScriptObject result = builder.GetEmptyValue(context);
                if (context.anmb()) {
                    return result;
                }

                IScriptObject item = result.gkvr();
                // The reserved name, when neither __n95f402e2a66fe3e14c63a500() nor awyg() is set,
                // is never stored under a key. The item goes to __n293d45cd85b4d785798e8c56 only
                // if ksz.cvrt or ksz.cvrz accepts it, and is dropped otherwise.
                if (string.Equals(binding.MemberName, StringTable2.GetString2(-1500684346), System.StringComparison.Ordinal) && !binding.Source.__n95f402e2a66fe3e14c63a500() && !binding.Source.awyg()) {
                    if (ksz.cvrt(item) || ksz.cvrz(item)) {
                        view.__n293d45cd85b4d785798e8c56(item);
                    }
                } else {
                    if (soe.fcay(builder.fmul)) {
                        ((bui)item).aslt(key, null, false);
                    }

                    view.gilu(key, item);
                }
            } else if (source.__n63888c2fd92e6a515435bc2b() == AccessorKind.Get || source.__n63888c2fd92e6a515435bc2b() == AccessorKind.Set) {
                // Each binding caches one aaus. The accessor fills the getter slot or the setter
                // slot of the uqf, depending on the accessor kind.
                aaus accessorType = binding.GetOrCreateBuilder(host);
                bzr accessor = host.gygt().cmlc().cxfk().asmg(host.gygt().cmlc().cxfk().fais(), accessorType, accessorType.gvxb(), host.gygs().eqwa, host.gygs().eqwc);
                accessor.aslt(key, (source.__n63888c2fd92e6a515435bc2b() == AccessorKind.Get) ? StringTable2.GetString2(-1499538330) : StringTable2.GetString2(-1499930843), false);
                accessor.aslx(view);
                uqf value = new uqf((IScriptObject)((source.__n63888c2fd92e6a515435bc2b() == AccessorKind.Get) ? accessor : null), (IScriptObject)((source.__n63888c2fd92e6a515435bc2b() == AccessorKind.Set) ? accessor : null), ItemKind.Property);
                view.giln(key, value);
            }
        }

        return view;
    }
    /// <summary>
    /// Each call returns a new yxw, so callers of the shared Instance never share a result object.
    /// </summary>
    internal sealed class EmptyBindingSet : uiu {
        public static EmptyBindingSet Instance = new EmptyBindingSet();
        protected override object EvaluateEmpty(azn context) {
            return new yxw(context.anls);
        }

        public override IScriptObject GetEmptyValue(azn context) {
            return new yxw(context.anls);
        }
    }
    private sealed class MemberBinding {
        internal readonly string MemberName;
        private ItemKey key;
        internal readonly cnn Source;
        private aaus builder;
        public MemberBinding(string memberName, cnn source) {
            MemberName = memberName;
            Source = source;
        }
        /// <summary>
        /// When MemberName is null, nothing is cached and every call returns null.
        /// </summary>
        public ItemKey GetOrCreateKey() {
            if (key == null) {
                return key = ((MemberName is null) ? null : ItemKey.dtcc(MemberName));
            }

            return key;
        }
        /// <summary>
        /// Built once from the source's awyd() value, which must be a pyb; otherwise
        /// ThrowHelper.fbwe is called before any construction.
        /// </summary>
        public aaus GetOrCreateBuilder(Host host) {
            if (builder != null) {
                return builder;
            }

            pyb target = Source.awyd() as pyb;
            if (target == null) {
                ThrowHelper.fbwe(host.gygt(), null);
            }

            return builder = new aaus(target);
        }
    }
}
