/*
 * Collects export entries and turns them into a package descriptor. Every AddEntry overload
 * funnels into one private AddEntry, which validates the identifiers in a new EntryItem and
 * appends it to an ordered list; AddDescriptor appends an item built from a RangeContext. Build
 * walks the inherited aock bindings first and the entries second, asks each item for a descriptor
 * through axdh and nests the results in an amd. Expand does the same walk but returns
 * BindingSources. Both clear the inherited aocl first, and UseLegacy chooses the parsing and
 * chain-selection paths.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed partial class EntryCollection6 : ExportContextBase
{
    #region 类
    private sealed partial class EntryItem
    {
        private readonly ExportContextBase owner;
        /// <summary>
        /// Either a RefValue built by the first constructor or the caller's reader kept unchanged
        /// by the second.
        /// </summary>
        private readonly IValueReader source;
        private readonly ByteSource content;
        /// <summary>
        /// Resolved from platformId in the first constructor and from the id checks in the second.
        /// </summary>
        private readonly FunctionWrapper function;
        private readonly ObjectIdentifier identifier;
        private readonly ITemplateRenderer startTemplate;
        private readonly ITemplateRenderer endTemplate;
        private readonly KeyedEntries entries;

        /// <summary>
        /// Validates id against platformId before any field is set, so a rejected pair throws
        /// ProcessingException7 and no item is stored. Here platformId comes before id, which is
        /// the reverse of the private AddEntry's order.
        /// </summary>
        internal EntryItem(ExportContextBase owner, FlagOperand operand, RandomSource3 random, ByteSource content, ObjectIdentifier platformId, ObjectIdentifier id, ITemplateRenderer start, ITemplateRenderer end, KeyedEntries entries)
        {
            IValueReader documentation = null;
            // Ids equal to FlagMembers.xku may only pair with BinaryKeyProvider.bmmv.
            if (FlagMembers.xku.IsSameAs(id))
            {
                if (!BinaryKeyProvider.bmmv.IsSameAs(platformId))
                    throw new ProcessingException7(StringTable.xjd(-301766506));

                documentation = new RefValue(new FunctionWrapper(id), operand, random);
            }
            else if (AlgorithmId2.ByKey.TryGetValue(id, out AlgorithmId2 request))
            {
                // Known AlgorithmId2 ids are refused when they carry a secondary key, and
                // otherwise accept either bmmv or bmne as platform.
                if (request.HasSecondaryKey())
                    throw new ProcessingException7(String.Format(StringTable.xjd(-301766441), request));
                if (!(BinaryKeyProvider.bmmv.IsSameAs(platformId) || BinaryKeyProvider.bmne.IsSameAs(platformId)))
                    throw new ProcessingException7(String.Format(StringTable.xjd(-301766622), request));

                documentation = new RefValue(new FunctionWrapper(id), operand, random);
            }
            else if (ExtendedFormatTable.bphr.TryGetValue(id, out ExtendedFormatTable func))
            {
                // ExtendedFormatTable ids need the platform to be exactly the canonical key that
                // MemberNameMap gives for the id.
                if (func.bphw())
                    throw new ProcessingException7(String.Format(StringTable.xjd(-301766441), func));
                if (!(MemberNameMap.GetCanonicalKey(id).IsSameAs(platformId)))
                    throw new ProcessingException7(String.Format(StringTable.xjd(-301766622), func));

                documentation = new RefValue(new FunctionWrapper(id), operand, random);
            }
            else
                documentation = new RefValue(MemberNameMap.GetPrimaryName(platformId) + StringTable.xjd(-301793090) + MemberNameMap.GetDisplayName(id), operand, random);

            // Whichever branch ran, including the fallback that names the value by joining the
            // platform and display names, function always comes from the format's lookup of
            // platformId.
            this.owner = owner;
            this.source = documentation;
            this.content = content;
            this.function = owner.GetFormat().nhc(platformId);
            this.identifier = id;
            this.startTemplate = start;
            this.endTemplate = end;
            this.entries = entries;
        }

        /// <summary>
        /// Rebuilds an item from an existing reader whose Value() must be a FunctionWrapper,
        /// because any other value fails the cast. The same three id families are checked here.
        /// </summary>
        internal EntryItem(ExportContextBase owner, IValueReader source, ByteSource content, ITemplateRenderer start, ITemplateRenderer end, KeyedEntries entries)
        {
            FunctionWrapper wrapper = (FunctionWrapper)source.Value();
            ObjectIdentifier existingRelationshipId = wrapper.GetExpression();
            WritableContent worksheet = wrapper.GetParent();
            FunctionWrapper resolved;
            if (FlagMembers.xku.IsSameAs(existingRelationshipId))
            {
                // All three known families reject a wrapper that has a parent; only the fallback
                // accepts one.
                if (worksheet != null)
                    throw new ProcessingException7(StringTable.xjd(-301766545));
                resolved = new FunctionWrapper(BinaryKeyProvider.bmmv);
            }
            else if (AlgorithmId2.ByKey.TryGetValue(existingRelationshipId, out AlgorithmId2 request))
            {
                if (request.HasSecondaryKey())
                    throw new ProcessingException7(String.Format(StringTable.xjd(-301766441), request));
                if (worksheet != null)
                    throw new ProcessingException7(String.Format(StringTable.xjd(-301766229), request));
                // Unlike the first constructor, which also allows bmne, an AlgorithmId2 id always
                // resolves to bmmv here.
                resolved = new FunctionWrapper(BinaryKeyProvider.bmmv);
            }
            else if (ExtendedFormatTable.bphr.TryGetValue(existingRelationshipId, out ExtendedFormatTable func))
            {
                if (func.bphw())
                    throw new ProcessingException7(String.Format(StringTable.xjd(-301766441), func));
                if (worksheet != null)
                    throw new ProcessingException7(String.Format(StringTable.xjd(-301766229), func));
                resolved = new FunctionWrapper(MemberNameMap.GetCanonicalKey(existingRelationshipId));
            }
            else
                resolved = owner.GetFormat().nhc(wrapper);
            this.owner = owner;
            this.source = source;
            this.content = content;
            this.function = resolved;
            this.identifier = existingRelationshipId;
            this.startTemplate = start;
            this.endTemplate = end;
            this.entries = entries;
        }
    }
    #endregion

    #region 属性
    /// <summary>
    /// IsLegacy returns this field and Build consults it, so set it before building.
    /// </summary>
    internal bool UseLegacy;
    #endregion

    /// <summary>
    /// Keeps insertion order, so Build and Expand emit entries in the order they were added, after
    /// the inherited bindings.
    /// </summary>
    private readonly IList<EntryItem> entries = new List<EntryItem>();

    #region 构造
    public EntryCollection6() : base()
    {
    }

    public EntryCollection6(RandomSource3 r) : base(r)
    {
    }
    #endregion

    /// <summary>
    /// Overloads without a platformId look it up from the symbol; when FindKeyForSymbol returns
    /// null, the null-conditional passes null on as the platform id.
    /// </summary>
    public void AddEntry(FlagOperand ssp, DataSource fv, string c)
    {
        AddEntry(ssp, fv, MemberNameMap.FindKeyForSymbol(ssp, c)?.aush(), c);
    }

    public void AddEntry(FlagOperand ssp, DataSource fv, string c, string platformId)
    {
        // These plain overloads give the item an empty AttributeMap as start template, no end
        // template and no keyed entries.
        AddEntry(ssp, ExportContextBase.WrapByteContent(fv), new ObjectIdentifier(c), new ObjectIdentifier(platformId), new AttributeMap(), null, null);
    }

    public void AddEntry(FlagOperand ssp, byte[] ds, string c)
    {
        AddEntry(ssp, ds, MemberNameMap.FindKeyForSymbol(ssp, c)?.aush(), c);
    }

    public void AddEntry(FlagOperand ssp, byte[] ds, string c, string platformId)
    {
        AddEntry(ssp, ExportContextBase.WrapBytes(ds), new ObjectIdentifier(c), new ObjectIdentifier(platformId), new AttributeMap(), null, null);
    }

    public void AddEntry(FlagOperand ssp, DataSource fv, string c, KeyedEntries yw, KeyedEntries gek)
    {
        AddEntry(ssp, fv, MemberNameMap.FindKeyForSymbol(ssp, c)?.aush(), c, yw, gek);
    }

    public void AddEntry(FlagOperand ssp, DataSource fv, string c, string platformId, KeyedEntries yw, KeyedEntries gek)
    {
        // The KeyedEntries overloads turn yw into the start template and gek into a
        // ConstantResolver end template, and also keep yw as the item's entries.
        AddEntry(ssp, ExportContextBase.WrapByteContent(fv), new ObjectIdentifier(c), new ObjectIdentifier(platformId), new AttributeMap(yw), new ConstantResolver(gek), yw);
    }

    public void AddEntry(FlagOperand ssp, byte[] ds, string c, KeyedEntries yw, KeyedEntries gek)
    {
        AddEntry(ssp, ds, MemberNameMap.FindKeyForSymbol(ssp, c)?.aush(), c, yw, gek);
    }

    public void AddEntry(FlagOperand ssp, byte[] ds, string c, string platformId, KeyedEntries yw, KeyedEntries gek)
    {
        AddEntry(ssp, ExportContextBase.WrapBytes(ds), new ObjectIdentifier(c), new ObjectIdentifier(platformId), new AttributeMap(yw), new ConstantResolver(gek), yw);
    }

    public void AddEntry(FlagOperand ssp, DataSource fv, string c, ITemplateRenderer y, ITemplateRenderer gek)
    {
        AddEntry(ssp, fv, MemberNameMap.FindKeyForSymbol(ssp, c)?.aush(), c, y, gek);
    }

    public void AddEntry(FlagOperand ssp, DataSource fv, string c, string platformId, ITemplateRenderer y, ITemplateRenderer gek)
    {
        // The renderer overloads pass both templates through and store no keyed entries.
        AddEntry(ssp, ExportContextBase.WrapByteContent(fv), new ObjectIdentifier(c), new ObjectIdentifier(platformId), y, gek, null);
    }

    public void AddEntry(FlagOperand ssp, byte[] ds, string c, ITemplateRenderer y, ITemplateRenderer gek)
    {
        AddEntry(ssp, ds, MemberNameMap.FindKeyForSymbol(ssp, c)?.aush(), c, y, gek);
    }

    public void AddEntry(FlagOperand ssp, byte[] ds, string c, string platformId, ITemplateRenderer y, ITemplateRenderer gek)
    {
        AddEntry(ssp, ExportContextBase.WrapBytes(ds), new ObjectIdentifier(c), new ObjectIdentifier(platformId), y, gek, null);
    }

    public void AddDescriptor(RangeContext context)
    {
        // Uses the context's options as the source and its workbook as the content, so the second
        // EntryItem constructor validates the wrapped function.
        this.entries.Add(new EntryItem(this, context.GetOptions(), context.GetWorkbook(), context.GetStart(), context.GetEnd(), null));
    }

    /// <summary>
    /// Every AddEntry overload ends here. Provider supplies the random source that the first
    /// EntryItem constructor hands to RefValue, and c is passed after platformId to match that
    /// constructor's order.
    /// </summary>
    private void AddEntry(FlagOperand ssp, ByteSource ds, ObjectIdentifier c, ObjectIdentifier platformId, ITemplateRenderer y, ITemplateRenderer gek, KeyedEntries yw)
    {
        this.entries.Add(new EntryItem(this, ssp, this.Provider, ds, platformId, c, y, gek, yw));
    }

    /// <summary>
    /// Defaults to leaving content out, so the inner sequence carries a null body.
    /// </summary>
    public amd Build(IStreamConsumer t)
    {
        return Build(t, false);
    }

    public amd Build(IStreamConsumer t, bool includeContent)
    {
        return Build(ConversionHelpers.WrapBce(t), includeContent);
    }

    public amd Build(string ac, IStreamConsumer t, bool includeContent)
    {
        return Build(ConversionHelpers.CreateBce(new ObjectIdentifier(ac), t), includeContent);
    }

    public amd Build(ContainerStream container)
    {
        return Build(container, false);
    }

    /// <summary>
    /// Inherited bindings are processed before entries, so their descriptors come first in the
    /// final list.
    /// </summary>
    public amd Build(ContainerStream container, bool includeContent)
    {
        if (container == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301766157));
        }

        // Deduplicates sources: bindings are written in as trees, and an entry's source is added
        // only when it is not already present.
        UniqueItemCollection collected = new UniqueItemCollection(this.GetFormat());
        // Sized for one descriptor per binding plus one per entry.
        List<DataFieldDescriptor> list = new List<DataFieldDescriptor>(this.aock.Count + this.entries.Count);
        // aocl is shared state on the base, and it is emptied on every Build and every Expand.
        this.aocl.Clear();

        foreach (BindingSource source in this.aock)
        {
            ConversionHelpers.WriteTreeNodes(collected, source);
            list.Add(source.liv());
        }
        // This container identifier is handed to each entry and also becomes the id of the inner
        // sequence.
        ObjectIdentifier w = container.yah();

        foreach (EntryItem item in this.entries)
        {
            // Only these four exception types are rewrapped, each with its own message; any other
            // exception escapes unchanged, and the remaining entries are then not processed.
            try
            {
                var descriptor = item.axdh(w, container);
                collected.AddIfNew(descriptor.GetSource());
                list.Add(descriptor);
            }
            catch (System.IO.IOException ex)
            {
                throw new ProcessingException7(StringTable.xjd(-301766168), ex);
            }
            catch (CustomException ex2)
            {
                throw new ProcessingException7(StringTable.xjd(-301766190), ex2);
            }
            catch (DataFormatException ex3)
            {
                throw new ProcessingException7(StringTable.xjd(-301766357), ex3);
            }
            catch (TextException ex4)
            {
                throw new ProcessingException7(StringTable.xjd(-301766389), ex4);
            }
        }

        // The primary and secondary chains use different dirty flags, IsDirty and aoco, but the
        // same legacy switch.
        var primaryChain = ConversionHelpers.SelectGeyIfAny((IReadOnlyCollection<WritableContent>)this.PrimaryItems, this.IsDirty, this.UseLegacy);
        var secondaryChain = ConversionHelpers.SelectGeyIfAny((IReadOnlyCollection<WritableContent>)this.SecondaryItems, this.aoco, this.UseLegacy);
        BodyBlock f = null;
        // Content is embedded only on request and never for an EmptySqlScriptSink; otherwise f
        // stays null in the sequence below.
        if (includeContent && !(container is EmptySqlScriptSink))
        {
            try
            {
                // The container is serialized and then reparsed by the legacy or the modern
                // parser, and an IOException here gets its own message.
                var c = ConversionHelpers.SerializeToBytes((IStreamConsumer)container);
                if (this.UseLegacy)
                {
                    f = BigIntegerValue.bbqz(c);
                }
                else
                {
                    f = Bytes.aikk(c);
                }
            }
            catch (System.IO.IOException ex)
            {
                throw new ProcessingException7(StringTable.xjd(-301766287), ex);
            }
        }
        var cts = new SequenceWrapper3(w, f);
        // The body is built from the collected sources, the container sequence, both chains and
        // the descriptor list, and is then wrapped in a sequence keyed by Defaults.busk.
        var body = new jhh(collected.Materialize(this.IsLegacy()), cts, primaryChain, secondaryChain, ConversionHelpers.SelectGey((IReadOnlyCollection<WritableContent>)list, false, this.IsLegacy()));
        var cts2 = new SequenceWrapper3(Defaults.busk, body);
        return new amd(container, cts2);
    }

    /// <summary>
    /// Runs the same per-entry walk as Build against a fresh bex container made from source.liy(),
    /// with a null identifier throughout. It returns every descriptor as a BindingSource, without
    /// Build's deduplication or chains.
    /// </summary>
    public PartCollection Expand(BindingSource source)
    {
        this.aocl.Clear();
        ObjectIdentifier identifier = null;
        ContainerStream container = new bex(identifier, source.liy());
        List<BindingSource> list = new List<BindingSource>();
        foreach (BindingSource existing in this.aock)
        {
            // Existing bindings are rebuilt on the new container with no identifier and no bytes.
            list.Add(new BindingSource(existing.liv(), identifier, (IStreamConsumer)container, (byte[])null));
        }
        foreach (EntryItem item in this.entries)
        {
            try
            {
                DataFieldDescriptor descriptor = item.axdh(identifier, container);
                list.Add(new BindingSource(descriptor, identifier, (IStreamConsumer)container, (byte[])null));
            }
            catch (System.IO.IOException ex)
            {
                throw new ProcessingException7(StringTable.xjd(-301766168), ex);
            }
            catch (CustomException ex2)
            {
                throw new ProcessingException7(StringTable.xjd(-301766190), ex2);
            }
            catch (DataFormatException ex3)
            {
                throw new ProcessingException7(StringTable.xjd(-301766357), ex3);
            }
            catch (TextException ex4)
            {
                throw new ProcessingException7(StringTable.xjd(-301766389), ex4);
            }
        }
        return new PartCollection(list);
    }

    public bool IsLegacy()
    {
        return UseLegacy;
    }

    public void SetLegacy(bool value)
    {
        UseLegacy = value;
    }
}
