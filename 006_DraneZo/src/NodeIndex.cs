/*
 * Keeps a list of groups, each a DynamicArray of ChainLink entries placed by link Id, and finds or
 * creates the group a link belongs to. SeedDefaults must run first: it appends two nine-entry
 * template groups at positions 0 and 1, which AddGroup clones and GetNodeAt reads. RegisterNode is
 * the entry point. A link with a parent goes to the group numbered by its root's Rank. Otherwise
 * an existing matching group is reused through FindGroupIndex, or a new one is built by AddGroup.
 * The members are also reachable by integer id through the SetMember, GetFlags and Invoke
 * overrides.
 */
using System;
internal sealed class NodeIndex : DynamicMemberBase {
        /// <summary>
        /// Position in Groups of the template for links whose Kind is MarkerKind2.Standard. It is 0
        /// because SeedDefaults adds that template first.
        /// </summary>
        public static Int32 TypedGroupIndex;
        /// <summary>
        /// Position of the template used for every other Kind, matching the second group
        /// SeedDefaults appends.
        /// </summary>
        public static Int32 UntypedGroupIndex;
        /// <summary>
        /// Each element is a group, resolved through DynamicArray&lt;Object&gt;.ResolveObject
        /// before use, whose entries are ChainLink objects stored at the index given by their Id.
        /// </summary>
        public DynamicArray<Object> Groups;
        static NodeIndex () {
                TypedGroupIndex = 0;
                UntypedGroupIndex = 1;
        }
        public NodeIndex () {
                // Groups starts empty, so any call that reads Groups[0] or Groups[1] fails until
                // SeedDefaults or SetMember has filled it.
                InitializeGroups (this);
        }
        protected static void InitializeGroups (NodeIndex index) {
                index.Groups = new DynamicArray<Object> ();
        }
        public void AssignChildIndices (DynamicArray<Object> group, ChainLink link) {
                DynamicArray<Int32> indices = link.Indices;
                // Copies link.Indices position by position onto the Level of the group's leading
                // entries, so the group must hold at least as many ChainLink entries as Indices
                // has values. For example, Indices [3, 1] sets group[0].Level to 3 and
                // group[1].Level to 1.
                for (Int32 i = 0; i < indices.Count; i++) {
                        ((ChainLink) group [i]).Level = indices [i];
                }
        }
        /// <summary>
        /// Walks Parent references up to the link that has no parent and returns that link's Rank.
        /// origin is passed along unchanged, and a chain of n ancestors recurses n times.
        /// </summary>
        public Int32 ResolveRootIndex (ChainLink link, ChainLink origin) {
                if (link.Parent == null) {
                        return link.Rank;
                }
                return this.ResolveRootIndex (link.Parent, origin);
        }
        public Int32 FindGroupIndex (ChainLink link, Int32 category) {
                DynamicArray<Object> groups = Groups;
                // Groups are scanned in order, so when several groups match, the lowest index
                // wins, and that includes the template groups at 0 and 1.
                for (Int32 groupIndex = 0; groupIndex < groups.Count; groupIndex++) {
                        DynamicArray<Object> group = (DynamicArray<Object>) DynamicArray<Object>.ResolveObject<Object> ((IDynamicObject) groups [groupIndex]);
                        for (Int32 i = 0; i < group.Count; i++) {
                                ChainLink candidate = (ChainLink) group [i];
                                // A candidate qualifies by having the Standard kind, compared by
                                // reference, or by sharing the requested category. Only then is
                                // IsSameAs consulted.
                                if (Object.ReferenceEquals (candidate.Kind, MarkerKind2.Standard) || candidate.Category == category) {
                                        if (candidate.IsSameAs (link)) {
                                                // A disabled candidate matches outright. An enabled
                                                // one also needs the group to pass
                                                // IsCompatibleGroup, checked against the candidate's
                                                // own Indices rather than the incoming link's.
                                                if (!candidate.IsEnabled || this.IsCompatibleGroup (group, candidate)) {
                                                        return groupIndex;
                                                }
                                        }
                                }
                        }
                }
                // -1 means no group matched, and RegisterNode takes it as the signal to create a
                // new group.
                return -1;
        }
        public bool IsCompatibleGroup (DynamicArray<Object> group, ChainLink link) {
                DynamicArray<Int32> indices = link.Indices;
                // Returns true when, for each position i in link.Indices, group[i] has the Compact
                // kind and a Level of 1 or exactly Indices[i]. An empty Indices list passes
                // without any check. For example, Indices [2, 4] passes against Levels 1 and 4,
                // but fails against Levels 2 and 3 at the second position.
                for (Int32 i = 0; i < indices.Count; i++) {
                        ChainLink member = (ChainLink) group [i];
                        // A non-Compact entry at any checked position rejects the group at once,
                        // whatever its Level.
                        if (!Object.ReferenceEquals (member.Kind, MarkerKind2.Compact)) {
                                return false;
                        }
                        if (member.Level == 1 || member.Level == indices [i]) {
                                continue;
                        }
                        return false;
                }
                return true;
        }
        public Int32 AddGroup (ChainLink link) {
                DynamicArray<Object> group = null;
                // Standard links start from the first template and all other kinds from the
                // second. The template itself stays in Groups, and the list returned by CloneList
                // is what gets changed and appended.
                if (Object.ReferenceEquals (link.Kind, MarkerKind2.Standard)) {
                        group = ((DynamicArray<Object>) DynamicArray<Object>.ResolveObject<Object> ((IDynamicObject) this.Groups [TypedGroupIndex])).CloneList ();
                } else {
                        group = ((DynamicArray<Object>) DynamicArray<Object>.ResolveObject<Object> ((IDynamicObject) this.Groups [UntypedGroupIndex])).CloneList ();
                }
                group [link.Id] = link;
                // Runs after the link is stored at its Id slot, so if that Id is below
                // Indices.Count, the link's own Level is overwritten too.
                AssignChildIndices (group, link);
                this.Groups.Add (group);
                // The new group is appended, so after seeding the first group added this way gets
                // index 2.
                return this.Groups.Count - 1;
        }
        public ChainLink GetNodeAt (Int32 index) {
                // Reads from Groups[0], the Standard template after SeedDefaults, not from any
                // group AddGroup created.
                DynamicArray<Object> group = (DynamicArray<Object>) DynamicArray<Object>.ResolveObject<Object> ((IDynamicObject) this.Groups [0]);
                ChainLink node = (ChainLink) group [index];
                return node;
        }
        /// <summary>
        /// Calling this again appends two more groups, but TypedGroupIndex and UntypedGroupIndex
        /// still point at positions 0 and 1.
        /// </summary>
        public void SeedDefaults () {
                // The first template holds nine Standard entries with Ids 0 to 8. Across them the
                // third numeric argument cycles 360, 360, 180, and the fourth rises by 720 per
                // entry, from 720 to 6480.
                this.Groups.Add (new DynamicArray<Object> (new Object [] {
                        ChainLink.Create (0, 1, MarkerKind2.Standard, StringDecoder2.GetString (1580719029), 360d, 720d, StringDecoder2.GetString (1579434535)),
                        ChainLink.Create (1, 1, MarkerKind2.Standard, StringDecoder2.GetString (1580727886), 360d, 1440d, StringDecoder2.GetString (1580717662)),
                        ChainLink.Create (2, 1, MarkerKind2.Standard, StringDecoder2.GetString (1580498421), 180d, 2160d, StringDecoder2.GetString (1579434558)),
                        ChainLink.Create (3, 1, MarkerKind2.Standard, StringDecoder2.GetString (1580719029), 360d, 2880d, StringDecoder2.GetString (1579434535)),
                        ChainLink.Create (4, 1, MarkerKind2.Standard, StringDecoder2.GetString (1580727886), 360d, 3600d, StringDecoder2.GetString (1580717662)),
                        ChainLink.Create (5, 1, MarkerKind2.Standard, StringDecoder2.GetString (1580498421), 180d, 4320d, StringDecoder2.GetString (1579434558)),
                        ChainLink.Create (6, 1, MarkerKind2.Standard, StringDecoder2.GetString (1580719029), 360d, 5040d, StringDecoder2.GetString (1579434535)),
                        ChainLink.Create (7, 1, MarkerKind2.Standard, StringDecoder2.GetString (1580727886), 360d, 5760d, StringDecoder2.GetString (1579434535)),
                        ChainLink.Create (8, 1, MarkerKind2.Standard, StringDecoder2.GetString (1580498421), 180d, 6480d, StringDecoder2.GetString (1579434558))
                })
                );
                // The second template has the same Ids and numbers but null strings and kinds
                // cycling Compact, Extended, Legacy. In an unmodified copy, only the entries at 0,
                // 3 and 6 have the Compact kind that IsCompatibleGroup requires.
                this.Groups.Add (new DynamicArray<Object> (new Object [] {
                        ChainLink.Create (0, 1, MarkerKind2.Compact, null, 360d, 720d, null),
                        ChainLink.Create (1, 1, MarkerKind2.Extended, null, 360d, 1440d, null),
                        ChainLink.Create (2, 1, MarkerKind2.Legacy, null, 180d, 2160d, null),
                        ChainLink.Create (3, 1, MarkerKind2.Compact, null, 360d, 2880d, null),
                        ChainLink.Create (4, 1, MarkerKind2.Extended, null, 360d, 3600d, null),
                        ChainLink.Create (5, 1, MarkerKind2.Legacy, null, 180d, 4320d, null),
                        ChainLink.Create (6, 1, MarkerKind2.Compact, null, 360d, 5040d, null),
                        ChainLink.Create (7, 1, MarkerKind2.Extended, null, 360d, 5760d, null),
                        ChainLink.Create (8, 1, MarkerKind2.Legacy, null, 180d, 6480d, null)
                })
                );
        }
        public Int32 RegisterNode (ChainLink link, Int32 category) {
                Int32 groupIndex;
                // A link with a parent bypasses matching: its group is chosen by the Rank of its
                // topmost ancestor, which has to be a valid Groups index.
                if (link.Parent != null) {
                        groupIndex = this.ResolveRootIndex (link.Parent, link);
                        // The slot is replaced only while its current entry is visible, and the
                        // stored link is then marked not visible. A second link with the same Id
                        // and root therefore leaves the first one in place.
                        if (((ChainLink) ((DynamicArray<Object>) DynamicArray<Object>.ResolveObject<Object> ((IDynamicObject) Groups [groupIndex]))[link.Id]).IsVisible) {
                                ((DynamicArray<Object>) DynamicArray<Object>.ResolveObject<Object> ((IDynamicObject) Groups [groupIndex]))[link.Id] = link;
                                ((ChainLink) ((DynamicArray<Object>) DynamicArray<Object>.ResolveObject<Object> ((IDynamicObject) Groups [groupIndex]))[link.Id]).IsVisible = false;
                        }
                        // The group index is returned whether or not the slot was replaced.
                        return groupIndex;
                }
                // Parentless links reuse the first matching group and only get a new group when
                // none matches.
                Int32 found = this.FindGroupIndex (link, category);
                if (found != -1) {
                        return found;
                }
                return this.AddGroup (link);
        }
        public override Object SetMember (String name, Int32 id, Object value, bool flag) {
                // This id stands for the Groups field: setting it replaces the whole group list,
                // after resolving the value through ResolveObject.
                if (id == 1248287298) {
                        Groups = (DynamicArray<Object>) DynamicArray<Object>.ResolveObject<Object> ((IDynamicObject) value);
                        return value;
                }
                return base.SetMember (name, id, value, flag);
        }
        /// <summary>
        /// Method ids return a TargetMethodBinding carrying a decoded name and the same id, which
        /// Invoke later dispatches on. The Groups id returns the field's current value, and unknown
        /// ids go to the base class.
        /// </summary>
        public override Object GetFlags (String name, Int32 id, bool first, bool second, bool third) {
                switch (id) {
                case 1376331093:
                        return new TargetMethodBinding (this, StringDecoder2.GetString (1579434545), 1376331093);
                case 1250057926:
                        return new TargetMethodBinding (this, StringDecoder2.GetString (1579434726), 1250057926);
                case 1267872315:
                        return new TargetMethodBinding (this, StringDecoder2.GetString (1579434630), 1267872315);
                case 1304970538:
                        return new TargetMethodBinding (this, StringDecoder2.GetString (1579434667), 1304970538);
                case 1424608114:
                        return new TargetMethodBinding (this, StringDecoder2.GetString (1579437409), 1424608114);
                case 877874975:
                        return new TargetMethodBinding (this, StringDecoder2.GetString (1579434679), 877874975);
                case 1248287298:
                        return Groups;
                case 259692258:
                        return new TargetMethodBinding (this, StringDecoder2.GetString (1579434713), 259692258);
                case 103628314:
                        return new TargetMethodBinding (this, StringDecoder2.GetString (1579437396), 103628314);
                }
                return base.GetFlags (name, id, first, second, third);
        }
        /// <summary>
        /// Arguments are positional and cast directly, with integers converted through
        /// StringOps.ToInt32, so an argument of the wrong type makes its cast throw. Methods with
        /// no result return null.
        /// </summary>
        public override Object Invoke (String name, Int32 id, Object[] args) {
                switch (id) {
                case 1250057926:
                        return this.GetNodeAt (StringOps.ToInt32 (args [0]));
                case 877874975:
                        return this.FindGroupIndex ((ChainLink) args [0], StringOps.ToInt32 (args [1]));
                case 1376331093:
                        return this.RegisterNode ((ChainLink) args [0], StringOps.ToInt32 (args [1]));
                case 1267872315:
                        return this.AddGroup ((ChainLink) args [0]);
                case 1304970538:
                        return this.IsCompatibleGroup ((DynamicArray<Object>) DynamicArray<Object>.ResolveObject<Object> ((IDynamicObject) args [0]), (ChainLink) args [1]);
                case 1424608114:
                        AssignChildIndices ((DynamicArray<Object>) DynamicArray<Object>.ResolveObject<Object> ((IDynamicObject) args [0]), (ChainLink) args [1]);
                        return null;
                case 259692258:
                        SeedDefaults ();
                        return null;
                case 103628314:
                        return this.ResolveRootIndex ((ChainLink) args [0], (ChainLink) args [1]);
                }
                return base.Invoke (name, id, args);
        }
        /// <summary>
        /// Adds one decoded name to the list, then passes the list to the base implementation.
        /// </summary>
        public override void SetHandler (DynamicArray<String> names) {
                names.Add (StringDecoder2.GetString (1579437325));
                base.SetHandler (names);
        }
}
