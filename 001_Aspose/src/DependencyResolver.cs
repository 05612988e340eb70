/*
 * Checks the items of an ExportContext2 one position at a time. Each method reads the item at the
 * given index, and a failure becomes a CodedException that carries that index. The counter methods
 * take a count and return the updated one, so callers pass it from one index to the next.
 * CheckStatus walks the candidate references for a target: it gathers operands with
 * CollectCandidates, picks one with TryFirstAccepted and propagates status until the flags are
 * complete or the status leaves 11. CollectCandidates can resolve further paths, and a per-thread
 * set of sources under resolution keeps a source from being re-entered on the same thread.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;

using Aspose.Cells;

internal static partial class DependencyResolver
{
    /// <summary>
    /// ResolveNode treats nodes with this name as grouping nodes whose other-named children are the
    /// ones kept or removed.
    /// </summary>
    internal static readonly string SentinelName = ReferenceHelper.SentinelName;
    
    internal static readonly ObjectIdentifier DefaultOptions = ReferenceHelper.DefaultOptions;
    
    /// <summary>
    /// Positions in an item's flag array: CheckFlagIndex needs position 5 set and CollectCandidates
    /// needs position 6 set; a null array passes both.
    /// </summary>
    internal static readonly int FlagIndexA = 5;
    
    internal static readonly int FlagIndexB = 6;
    
    /// <summary>
    /// Per-thread set of the sources that CollectCandidates is resolving. Each thread has its own
    /// set, created on first entry and dropped when it empties.
    /// </summary>
    private static readonly global::System.Threading.ThreadLocal<global::System.Collections.Generic.HashSet<DataSource>> activeSources = new global::System.Threading.ThreadLocal<global::System.Collections.Generic.HashSet<DataSource>>();
    
    internal static readonly string[] FunctionNames = new string[]
    {
        StringTable.Get(-301836082),
        StringTable.Get(-301836228),
        StringTable.Get(-301836256),
        StringTable.Get(-301836267),
        StringTable.Get(-301836164),
        StringTable.Get(-301836189),
        StringTable.Get(-301836216),
        StringTable.Get(-301244120),
        StringTable.Get(-301835854),
        StringTable.Get(-301835866),
        StringTable.Get(-301835891)
    };
    
    /// <summary>
    /// Adds the source to this thread's set, creating the set if needed. It returns false when the
    /// source is already present, meaning a resolution for it is already running further up the
    /// stack.
    /// </summary>
    private static bool TryEnter(DataSource source)
    {
        global::System.Collections.Generic.HashSet<DataSource> active = activeSources.Value;
        if (active == null)
        {
            active = new global::System.Collections.Generic.HashSet<DataSource>();
            activeSources.Value = active;
        }
        return active.Add(source);
    }
    
    /// <summary>
    /// Removes the source and sets the thread-local to null once the set is empty, so an idle
    /// thread holds no set.
    /// </summary>
    private static void Leave(DataSource source)
    {
        global::System.Collections.Generic.HashSet<DataSource> active = activeSources.Value;
        if (active != null)
        {
            active.Remove(source);
            if (active.Count < 1)
            {
                activeSources.Value = null;
            }
        }
    }
    
    /// <summary>
    /// Runs the checker over the item's subject, then over each address found in that subject, then
    /// over each alternative entry. Each failure is rethrown as a CodedException with this index
    /// and a message for that stage.
    /// </summary>
    internal static void EmitNode(ExportContext2 context, int index, ConstraintChecker checker, bool always)
    {
        global::System.Collections.Generic.IList<DataSource> items = context.GetItems();
        DataSource source = items[index];
        int count = items.Count;
        // The | binds before &&, so a blank item returns early when index is above zero or always
        // is true. For example, a blank item at index 0 with always false is still checked.
        if (count - index < count | always && ReferenceHelper.IsBlank(source))
        {
            return;
        }
        ConfigDefaults subject = source.GetSubject();
        DataSource next = index + 1 < count ? items[index + 1] : null;
        bool strict = false;
        // Strict checking needs the Primary marker on this item and the Secondary marker on the
        // next one. The last item has no successor and is never strict, and any error while
        // reading markers leaves strict false.
        if (next != null)
        {
            try
            {
                strict = HasMarker(source, MarkerIds.Primary) && HasMarker(next, MarkerIds.Secondary);
            }
            catch (Exception)
            {
            }
        }
        ElementCollection3 alternatives;
        try
        {
            if (strict)
            {
                checker.CheckStrict(subject);
            }
            else
            {
                checker.Check(subject);
            }
        }
        catch (ProcessingException2 ex)
        {
            throw new CodedException(StringTable.Get(-301835090), ex, index);
        }
        // Alternatives are read before the address checks, so a failure to read them is reported
        // first.
        try
        {
            alternatives = source.GetAlternatives();
        }
        catch (Exception ex)
        {
            throw new CodedException(StringTable.Get(-301835022), ex, index);
        }
        foreach (string address in GetAddresses(subject))
        {
            try
            {
                checker.Check(address);
            }
            catch (ProcessingException2 ex)
            {
                throw new CodedException(StringTable.Get(-301835213), ex, index);
            }
        }
        if (alternatives != null)
        {
            ByteBuffer7[] entries;
            try
            {
                entries = alternatives.ToArray();
            }
            catch (Exception ex)
            {
                throw new CodedException(StringTable.Get(-301835147), ex, index);
            }
            // Every alternative entry gets the strict check, whatever the strict flag says.
            foreach (ByteBuffer7 entry in entries)
            {
                try
                {
                    checker.CheckStrict(entry);
                }
                catch (ProcessingException2 ex)
                {
                    throw new CodedException(StringTable.Get(-301834825), ex, index);
                }
            }
        }
    }
    
    /// <summary>
    /// Builds criteria from the reference's issuer, plus its key identifier when there is one. It
    /// collects the matching sources from the request's stores, adds the given source, and maps
    /// each source to an operand. The result keeps only operands whose source allows flag position
    /// 6.
    /// </summary>
    internal static global::System.Collections.Generic.HashSet<FlagOperand> CollectCandidates(CellReference2 reference, object target, DataSource source, FlagOperand operand, ExportRequest request, global::System.Collections.Generic.IList<DataSource> visited)
    {
        Criteria criteria = new Criteria();
        try
        {
            criteria.AddCondition(reference.GetIssuer());
            KeyParameters4 keyParameters = KeyConverter3.ReadKeyParameters((ISymbolTable)reference);
            if (keyParameters != null)
            {
                BodyBlock identifier = keyParameters.GetIdentifier();
                if (identifier != null)
                {
                    criteria.AddCondition(identifier.ToBytesOf(StringTable.Get(-301979465)));
                }
            }
        }
        catch (IOException ex)
        {
            // Only an IOException here is wrapped in a plain Exception; other exceptions pass
            // through as they are.
            throw new Exception(StringTable.Get(-301837534), ex);
        }
        global::System.Collections.Generic.HashSet<DataSource> found = new global::System.Collections.Generic.HashSet<DataSource>();
        try
        {
            ItemCollector.Collect<DataSource>(found, criteria, request.GetStores());
        }
        catch (Exception ex)
        {
            throw new Exception(StringTable.Get(-301837499), ex);
        }
        // The given source is always a candidate, even when the stores hold no other match.
        found.Add(source);
        global::System.Collections.Generic.List<DataSource> accepted = new global::System.Collections.Generic.List<DataSource>();
        global::System.Collections.Generic.List<FlagOperand> operands = new global::System.Collections.Generic.List<FlagOperand>();
        Exception lastError = null;
        foreach (DataSource candidate in found)
        {
            // The given source uses the caller's operand. A source already being resolved on this
            // thread uses its own key instead of recursing, which ends cycles between sources.
            if (candidate.Equals(source))
            {
                accepted.Add(candidate);
                operands.Add(operand);
            }
            else if (!TryEnter(candidate))
            {
                accepted.Add(candidate);
                operands.Add(candidate.GetKey());
            }
            else
            {
                try
                {
                    FallbackResolver resolver = new FallbackResolver(true);
                    criteria = new Criteria();
                    criteria.SetTarget(candidate);
                    TraversalOptions options = TraversalOptions.CreateFrom(request);
                    options.SetCriteria((IMatchable<DataSource>)criteria);
                    // A candidate already on the visited path is resolved with checking turned
                    // off.
                    if (visited.Contains(candidate))
                    {
                        options.SetChecking(false);
                    }
                    else
                    {
                        options.SetChecking(true);
                    }
                    global::System.Collections.Generic.IList<DataSource> path = resolver.Resolve(options).GetPath().GetItems();
                    accepted.Add(candidate);
                    // The operand comes from the first item of the resolved path.
                    operands.Add(ReferenceHelper.GetOperand(path, 0));
                }
                catch (EvaluationException ex)
                {
                    lastError = new Exception(StringTable.Get(-301838200), ex);
                }
                catch (CodedException ex)
                {
                    lastError = new Exception(StringTable.Get(-301838114), ex);
                }
                finally
                {
                    // Leave runs whether resolution succeeds or fails, so the candidate never
                    // stays marked active on this thread.
                    Leave(candidate);
                }
            }
        }
        if (accepted.Count < 1 && lastError != null)
        {
            throw lastError;
        }
        global::System.Collections.Generic.HashSet<FlagOperand> result = new global::System.Collections.Generic.HashSet<FlagOperand>();
        Exception flagError = null;
        for (int position = 0; position < accepted.Count; position++)
        {
            // A null flag array accepts the source. Otherwise position 6 must exist and be true,
            // so a six-element array is rejected.
            bool[] flags = accepted[position].GetFlags();
            if (flags != null)
            {
                if (flags.Length <= FlagIndexB || !flags[FlagIndexB])
                {
                    flagError = new Exception(StringTable.Get(-301838320));
                    continue;
                }
            }
            result.Add(operands[position]);
        }
        // The result is a HashSet, so sources that share an operand count once. An empty result
        // throws the last flag error when there is one, and a generic error otherwise.
        if (result.Count == 0 && flagError == null)
        {
            throw new Exception(StringTable.Get(-301838258));
        }
        if (result.Count == 0 && flagError != null)
        {
            throw flagError;
        }
        return result;
    }
    
    /// <summary>
    /// Returns the first operand the reference verifies, in the set's enumeration order. If none
    /// verifies, it throws with the last verification error as the inner exception.
    /// </summary>
    internal static FlagOperand TryFirstAccepted(CellReference2 reference, global::System.Collections.Generic.HashSet<FlagOperand> operands)
    {
        Exception lastError = null;
        foreach (FlagOperand operand in operands)
        {
            try
            {
                reference.Verify(operand);
                return operand;
            }
            catch (Exception ex)
            {
                lastError = ex;
            }
        }
        throw new Exception(StringTable.Get(-301837928), lastError);
    }
    
    /// <summary>
    /// Returns the first reference that verifies the operand. An empty set returns null, while a
    /// non-empty set with no success throws with the last error.
    /// </summary>
    internal static CellReference2 TryFirstProvider(global::System.Collections.Generic.HashSet<CellReference2> references, FlagOperand operand)
    {
        Exception lastError = null;
        foreach (CellReference2 reference in references)
        {
            try
            {
                reference.Verify(operand);
                return reference;
            }
            catch (Exception ex)
            {
                lastError = ex;
            }
        }
        if (lastError != null)
        {
            throw new Exception(StringTable.Get(-301837945), lastError);
        }
        return null;
    }
    
    /// <summary>
    /// Applies candidate references for target one at a time and merges each applied reference's
    /// reason flags into flags. Throws the last recorded error when no reference was applied.
    /// </summary>
    private static void CheckStatus(int index, RuleContext context, ExportRequest request, global::System.DateTime validAt, global::System.DateTime checkedAt, DataSource target, DataSource source, FlagOperand operand, StatusHolder status, FlagSet flags, global::System.Collections.Generic.IList<DataSource> visited)
    {
        // A check time later than validAt is rejected before any reference is looked up.
        if (checkedAt.CompareTo(validAt) > 0)
        {
            throw new Exception(StringTable.Get(-301837856));
        }
        global::System.Collections.Generic.HashSet<CellReference2> references = ReferenceHelper.FindCandidates(index, context, target, request, checkedAt);
        bool applied = false;
        Exception lastError = null;
        foreach (CellReference2 reference in references)
        {
            // The loop stops once status leaves 11 or every flag is set; references after that
            // point are not examined.
            if (status.GetStatus() != 11)
            {
                break;
            }
            if (flags.HasAllFlags())
            {
                break;
            }
            try
            {
                ReferenceHelper.CheckReference(reference, StringTable.Get(-301837884));
                FlagSet reasonFlags = GetReasonFlags(reference, context);
                // A reference is used only when MissesBitsOf reports that its reason flags add
                // something to flags.
                if (!flags.MissesBitsOf(reasonFlags))
                {
                    continue;
                }
                global::System.Collections.Generic.HashSet<FlagOperand> operands = CollectCandidates(reference, target, source, operand, request, visited);
                FlagOperand accepted = TryFirstAccepted(reference, operands);
                // Outside model 1, the target must not have expired before the reference was
                // last updated.
                if (request.GetModel() != 1)
                {
                    if (target.ValidTo().CompareTo(reference.GetUpdatedAt()) < 0)
                    {
                        throw new Exception(StringTable.Get(-301838072));
                    }
                }
                CheckScope(context, target, reference);
                CheckSignature(context, (ISymbolTable)target, reference);
                // With delta enabled, a related reference that verifies the accepted operand is
                // checked and propagated before the main reference. An empty related set skips
                // this step, but related references that all fail verification make this reference
                // fail.
                if (request.IsDeltaEnabled())
                {
                    CellReference2 related = TryFirstProvider(ReferenceHelper.FindRelated(checkedAt, request, reference), accepted);
                    if (related != null)
                    {
                        ReferenceHelper.CheckReference(related, StringTable.Get(-301837979));
                        CheckRelated(related, reference);
                        Propagate(checkedAt, related, target, status);
                    }
                }
                PropagateIfReady(checkedAt, reference, target, status);
                // Status 8 after propagation is reset to 11, so the loop goes on to the next
                // reference.
                if (status.GetStatus() == 8)
                {
                    status.SetStatus(11);
                }
                flags.Merge(reasonFlags);
                applied = true;
            }
            catch (Exception ex) when (!(ex is CodedException))
            {
                lastError = ex;
            }
        }
        if (!applied)
        {
            throw lastError;
        }
    }
    
    /// <summary>
    /// Fails only when no count remains and no options were given; either one alone is enough to
    /// pass.
    /// </summary>
    internal static void ValidateArgument(ExportContext2 context, int index, ValueOptions options, int remaining)
    {
        if (remaining <= 0 && options == null)
        {
            throw new CodedException(StringTable.Get(-301836428), null, index);
        }
    }
    
    /// <summary>
    /// Verifies the item with the operand unless skipVerify is set, shifts the check time by the
    /// request's model and requires the item to be valid at that time. It then runs the revocation
    /// check if the request asks for checking, and finally requires the item's issuer config to
    /// match expected.
    /// </summary>
    internal static void ApplyValue(ExportContext2 context, ExportRequest request, global::System.DateTime validAt, global::System.DateTime checkedAt, int index, FlagOperand operand, bool skipVerify, ConfigDefaults expected, DataSource previous)
    {
        global::System.Collections.Generic.IList<DataSource> items = context.GetItems();
        DataSource source = items[index];
        if (!skipVerify)
        {
            try
            {
                source.Verify(operand);
            }
            catch (RenderException2 ex)
            {
                throw new CodedException(StringTable.Get(-301837128), ex, index);
            }
        }
        try
        {
            // The adjusted checkedAt, not the value passed in, is used for the validity and
            // revocation steps below.
            checkedAt = ReferenceHelper.AdjustTime(checkedAt, request.GetModel(), context, index);
        }
        catch (Exception ex)
        {
            throw new CodedException(StringTable.Get(-301837176), ex, index);
        }
        try
        {
            source.CheckValidAt(checkedAt);
        }
        catch (DateRangeException ex)
        {
            throw new CodedException(StringTable.Get(-301837094) + ex.Message, ex, index);
        }
        catch (PatchException ex)
        {
            throw new CodedException(StringTable.Get(-301837094) + ex.Message, ex, index);
        }
        if (request.IsChecking())
        {
            try
            {
                CheckRevocation(index, request, source, validAt, checkedAt, previous, operand, items);
            }
            catch (Exception ex) when (!(ex is CodedException))
            {
                // A non-coded failure is rewrapped with its own message. It keeps its inner
                // exception when there is one, and otherwise the failure itself becomes the inner
                // exception.
                Exception inner = ex.InnerException ?? ex;
                throw new CodedException(ex.Message, inner, index);
            }
        }
        ConfigDefaults issuer = ReferenceHelper.GetConfig(source);
        if (!issuer.Matches(expected, true))
        {
            // string.Concat treats a null part as empty, so a null config still produces a
            // message.
            string[] parts = new string[5];
            parts[0] = StringTable.Get(-301837261);
            parts[1] = issuer == null ? null : issuer.ToString();
            parts[2] = StringTable.Get(-301837279);
            parts[3] = expected == null ? null : expected.ToString();
            parts[4] = StringTable.Get(-301837307);
            throw new CodedException(string.Concat(parts), null, index);
        }
    }
    
    /// <summary>
    /// A blank item leaves the count unchanged. Any other item needs a positive count and uses up
    /// one, so count 1 returns 0 and count 0 throws.
    /// </summary>
    internal static int ReserveSlot(ExportContext2 context, int index, int count)
    {
        if (ReferenceHelper.IsBlank(context.GetItems()[index]))
        {
            return count;
        }
        if (count <= 0)
        {
            throw new CodedException(StringTable.Get(-301618588), null, index);
        }
        return count - 1;
    }
    
    /// <summary>
    /// Returns the smaller of count and the policy limit. With count 5, a limit of 2 returns 2 and
    /// a limit of 7 returns 5. No limit, or one that does not fit in an int, leaves count as it is,
    /// and a negative limit throws.
    /// </summary>
    internal static int ClampWithLimit(ExportContext2 context, int index, int count, PolicyLimits limits)
    {
        _ = context.GetItems()[index];
        Asn1Integer limit = limits.GetLimit();
        if (limit != null)
        {
            if (limit.IsNegative())
            {
                throw new CodedException(StringTable.Get(-301618256));
            }
            int value;
            if (limit.TryGetInt32(out value) && value < count)
            {
                return value;
            }
        }
        return count;
    }
    
    /// <summary>
    /// Passes when the item has no flag array; otherwise position 5 must exist and be set.
    /// </summary>
    internal static void CheckFlagIndex(ExportContext2 context, int index)
    {
        bool[] flags = context.GetItems()[index].GetFlags();
        if (flags != null)
        {
            if (flags.Length <= FlagIndexA || !flags[FlagIndexA])
            {
                throw new CodedException(StringTable.Get(-301618185), null, index);
            }
        }
    }
    
    /// <summary>
    /// Each handler checks the item against the shared pending set. A handler's CodedException is
    /// rethrown with the same message and inner exception but this index, and any names still
    /// pending afterwards are reported together.
    /// </summary>
    internal static void ApplyHandlers(ExportContext2 context, int index, global::System.Collections.Generic.ISet<string> pending, global::System.Collections.Generic.IEnumerable<IItemHandler> handlers)
    {
        DataSource source = context.GetItems()[index];
        foreach (IItemHandler handler in handlers)
        {
            try
            {
                handler.Check(source, pending);
            }
            catch (CodedException ex)
            {
                throw new CodedException(ex.Message, ex.InnerException, index);
            }
        }
        if (pending.Count > 0)
        {
            throw new CodedException(JoinNames(pending), null, index);
        }
    }
    
    /// <summary>
    /// Decrements for a non-blank item and keeps the count for a blank one; for example, 3 becomes
    /// 2 for a non-blank item, while 0 stays 0.
    /// </summary>
    internal static int AdvanceCounter(ExportContext2 context, int index, int count)
    {
        if (!ReferenceHelper.IsBlank(context.GetItems()[index]) && count != 0)
        {
            return count - 1;
        }
        return count;
    }
    
    /// <summary>
    /// Same decrement rule as AdvanceCounter, for the item at index.
    /// </summary>
    internal static int AdvanceCounterFromRow(ExportContext2 context, int index, int count)
    {
        if (!ReferenceHelper.IsBlank(context.GetItems()[index]) && count != 0)
        {
            return count - 1;
        }
        return count;
    }
    
    /// <summary>
    /// Same decrement rule as AdvanceCounter, for the item at index.
    /// </summary>
    internal static int AdvanceCounterFromCol(ExportContext2 context, int index, int count)
    {
        if (!ReferenceHelper.IsBlank(context.GetItems()[index]) && count != 0)
        {
            return count - 1;
        }
        return count;
    }
    
    /// <summary>
    /// Same rule, with the item passed in instead of looked up by index.
    /// </summary>
    internal static int DecrementUnlessBlank(int count, DataSource source)
    {
        if (!ReferenceHelper.IsBlank(source) && count != 0)
        {
            count--;
        }
        return count;
    }
    
    /// <summary>
    /// Like ApplyHandlers, except that a handler's CodedException is wrapped under a fixed message,
    /// with the original kept as the inner exception.
    /// </summary>
    internal static void ApplyHandlersReversed(ExportContext2 context, int index, global::System.Collections.Generic.IEnumerable<IItemHandler> handlers, global::System.Collections.Generic.ISet<string> pending)
    {
        DataSource source = context.GetItems()[index];
        foreach (IItemHandler handler in handlers)
        {
            try
            {
                handler.Check(source, pending);
            }
            catch (CodedException ex)
            {
                throw new CodedException(StringTable.Get(-301619036), ex, index);
            }
        }
        if (pending.Count > 0)
        {
            throw new CodedException(JoinNames(pending), null, index);
        }
    }
    
    /// <summary>
    /// Trims the option tree at root to the accepted names. A null root is an error only when
    /// explicit options are required. If accepted holds the sentinel name, the tree stays whole; it
    /// is pruned only under the explicit requirement, which also needs at least one name.
    /// Otherwise, each non-sentinel child of a sentinel node whose name is not accepted is removed,
    /// and the tree is then pruned.
    /// </summary>
    internal static ValueOptions ResolveNode(ExportContext2 context, ExportRequest request, global::System.Collections.Generic.ISet<string> accepted, int index, global::System.Collections.Generic.List<ValueOptions>[] levels, ValueOptions root, global::System.Collections.Generic.HashSet<string> names)
    {
        ValueOptions result;
        int count = context.GetItems().Count;
        if (root == null)
        {
            if (request.IsExplicitRequired())
            {
                throw new CodedException(StringTable.Get(-301618966), null, index);
            }
            result = null;
        }
        else if (ReferenceHelper.ContainsSentinel(accepted))
        {
            if (request.IsExplicitRequired())
            {
                if (names.Count < 1)
                {
                    throw new CodedException(StringTable.Get(-301618966), null, index);
                }
                root = ReferenceHelper.Prune(root, levels, count);
            }
            result = root;
        }
        else
        {
            // Children are gathered into a set before any removal, so a child reached from several
            // sentinel nodes is removed once.
            global::System.Collections.Generic.HashSet<ValueOptions> nodes = new global::System.Collections.Generic.HashSet<ValueOptions>();
            foreach (global::System.Collections.Generic.List<ValueOptions> level in levels)
            {
                foreach (ValueOptions node in level)
                {
                    if (SentinelName.Equals(node.GetName()))
                    {
                        foreach (ValueOptions child in node.GetChildren())
                        {
                            if (!SentinelName.Equals(child.GetName()))
                            {
                                nodes.Add(child);
                            }
                        }
                    }
                }
            }
            foreach (ValueOptions node in nodes)
            {
                if (!accepted.Contains(node.GetName()))
                {
                    root = ReferenceHelper.RemoveNode(root, levels, node);
                }
            }
            root = ReferenceHelper.Prune(root, levels, count);
            result = root;
        }
        return result;
    }
    
    internal static void Propagate(global::System.DateTime time, CellReference2 reference, object target, StatusHolder status)
    {
        ReferenceHelper.Propagate(time, reference, target, status);
    }
    
    /// <summary>
    /// Propagates only while status is 11, whereas Propagate always propagates.
    /// </summary>
    internal static void PropagateIfReady(global::System.DateTime time, CellReference2 reference, object target, StatusHolder status)
    {
        if (status.GetStatus() == 11)
        {
            ReferenceHelper.Propagate(time, reference, target, status);
        }
    }
    
    /// <summary>
    /// Collects the names of every entry keyed by the address key across all attribute groups of
    /// the subject. A null subject gives an empty list, and entries whose value is not a NamedValue
    /// are skipped.
    /// </summary>
    private static global::System.Collections.Generic.List<string> GetAddresses(ConfigDefaults subject)
    {
        if (subject == null)
        {
            return new global::System.Collections.Generic.List<string>(0);
        }
        global::System.Collections.Generic.List<string> addresses = new global::System.Collections.Generic.List<string>();
        foreach (WritableContent item in Asn1Collection.FromObject(subject))
        {
            foreach (AttributeEntry entry in AttributeGroup.FromObject(item).GetEntries())
            {
                if (ConfigDefaults.AddressKey.IsSameAs((BinaryObject)entry.GetKind()))
                {
                    NamedValue value = entry.GetValue().Open() as NamedValue;
                    if (value != null)
                    {
                        addresses.Add(value.Name());
                    }
                }
            }
        }
        return addresses;
    }
    
    /// <summary>
    /// Builds the prefix text, then the names joined by the separator, then a closing ']'. For
    /// names a and b the result is prefix, a, separator, b, ']'.
    /// </summary>
    private static string JoinNames(global::System.Collections.Generic.ISet<string> names)
    {
        StringBuilder builder = new StringBuilder(StringTable.Get(-301617225));
        bool first = true;
        foreach (string name in names)
        {
            if (!first)
            {
                builder.Append(StringTable.Get(-301355181));
            }
            builder.Append(name);
            first = false;
        }
        builder.Append(']');
        return builder.ToString();
    }
}
