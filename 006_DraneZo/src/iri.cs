/// <summary>
/// Groups four unrelated helpers. The first is a set of generic dictionary utilities that fill a
/// forward map and an optional reverse map, and look values up with or without a fallback. The
/// second is a color transform that blends premultiplied source and backdrop channels with an
/// overlay-style formula. The third is a glyph copier that fills a target font's glyph tables from
/// a source font. The fourth is a proxy object that offers each object operation to a named trap on
/// its handler before falling back to its target. Every trap call goes through TryCallTrap, which
/// requires a handler, and most trap results are then checked against the target's own descriptors
/// and extensibility, with a throw through ThrowHelper2 on any mismatch.
/// </summary>
internal static class PairMaps<TKey, TValue>
{
    /// <summary>
    /// Adds each pair to forward and, when reverse is not null, adds the swapped pair to reverse.
    /// With standard dictionaries Add throws on a duplicate key. Because forward is written before
    /// reverse, a repeated value fails after its forward entry is already stored, which leaves both
    /// maps partly filled.
    /// </summary>
    public static void FillBothWays(System.Collections.Generic.IList<System.Collections.Generic.KeyValuePair<TKey, TValue>> pairs, System.Collections.Generic.IDictionary<TKey, TValue> forward, System.Collections.Generic.IDictionary<TValue, TKey> reverse)
    {
        System.Collections.Generic.KeyValuePair<TKey, TValue> current = default;
        foreach (System.Collections.Generic.KeyValuePair<TKey, TValue> pair in pairs)
        {
            current = pair;
            forward.Add(current.Key, current.Value);
            // reverse is optional; when it is null only the forward map is filled.
            if (reverse == null)
            { continue; }

            reverse.Add(current.Value, current.Key);
        }
    }
    /// <summary>
    /// Returns the stored value when key is non-null and present, even if that stored value is
    /// null. Otherwise it returns fallback, and it throws InvalidOperationException with the key
    /// formatted into the message only when fallback is also null. A null key never reaches
    /// ContainsKey.
    /// </summary>
    public static object GetValueOrDefault(System.Collections.Generic.IDictionary<TKey, TValue> map, TKey key, object fallback)
    {
        if (key != null && map.ContainsKey(key))
        { return map[key]; }

        if (fallback != null) { return fallback; }

        throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1580498368), key));
    }
    /// <summary>
    /// Passing a null fallback makes a missing or null key throw instead of returning a default.
    /// </summary>
    public static object GetValue(System.Collections.Generic.IDictionary<TKey, TValue> map, TKey key) { object value = GetValueOrDefault(map, key, null); return value; }
    /// <summary>
    /// Non-throwing lookup: a null key and a missing key both give null, so callers cannot tell
    /// them apart from a stored null.
    /// </summary>
    public static object FindValue(System.Collections.Generic.IDictionary<TKey, TValue> map, TKey key)
    {
        if (key == null)
        { return null; }
        if (!map.ContainsKey(key))
        { return null; }
        return map[key];
    }
    /// <summary>
    /// True only when every bit of flag is set in value. For example, value 6 with flag 2 gives
    /// true, while flag 3 gives (6 &amp; 3) = 2, so false. A flag of 0 is always true.
    /// </summary>
    public static bool HasFlag(int value, int flag) { bool isSet = (value & flag) == flag; return isSet; }
}
/// <summary>
/// Both Transform overloads compute the same result, one on separate float channels and one on
/// Vector4 values whose W is alpha, so a change to one formula needs the same change in the other.
/// </summary>
internal sealed class ColorBlender4 : TransformBase
{
    public override void Transform(float sourceRed, float sourceGreen, float sourceBlue, float sourceAlpha, float backdropRed, float backdropGreen, float backdropBlue, float backdropAlpha, out float resultRed, out float resultGreen, out float resultBlue, out float resultAlpha)
    {
        // When twice the premultiplied backdrop channel is at most backdropAlpha, the first branch
        // is used; otherwise the second. With both alphas at 1, source 1 on backdrop 0.5 gives
        // 2*0.5 = 1 <= 1, so 2*1*0.5 = 1. On backdrop 0.8 it gives 1.6 > 1, so 1*2 + 0.8*2 -
        // 2*0.8*1 - 1 = 1.
        System.Func<float, float, float> blend = (sourceChannel, backdropChannel) => (2 * backdropChannel <= backdropAlpha) ? (2 * sourceChannel * backdropChannel + sourceChannel * (1 - backdropAlpha) + backdropChannel * (1 - sourceAlpha)) : (sourceChannel * (1 + backdropAlpha) + backdropChannel * (1 + sourceAlpha) - 2 * backdropChannel * sourceChannel - backdropAlpha * sourceAlpha);
        // Each channel is multiplied by its own alpha before blending, and the result is never
        // divided by resultAlpha, so the outputs stay premultiplied.
        resultRed = blend(sourceRed * sourceAlpha, backdropRed * backdropAlpha);
        resultGreen = blend(sourceGreen * sourceAlpha, backdropGreen * backdropAlpha);
        resultBlue = blend(sourceBlue * sourceAlpha, backdropBlue * backdropAlpha);
        // Union of the two coverages: alphas 0.5 and 0.5 give 0.5 + 0.5 - 0.25 = 0.75.
        resultAlpha = sourceAlpha + backdropAlpha - sourceAlpha * backdropAlpha;
    }
    public override System.Numerics.Vector4 Transform(System.Numerics.Vector4 source, System.Numerics.Vector4 backdrop)
    {
        // The lambda reads backdrop.W and source.W in the same places where the float overload
        // reads backdropAlpha and sourceAlpha.
        System.Func<float, float, float> blend = (sourceChannel, backdropChannel) => (2 * backdropChannel <= backdrop.W) ? (2 * sourceChannel * backdropChannel + sourceChannel * (1 - backdrop.W) + backdropChannel * (1 - source.W)) : (sourceChannel * (1 + backdrop.W) + backdropChannel * (1 + source.W) - 2 * backdropChannel * sourceChannel - backdrop.W * source.W);
        // Premultiplies the RGB part by W, as the float overload does per channel.
        System.Numerics.Vector3 premultipliedSource = new System.Numerics.Vector3(source.X, source.Y, source.Z) * source.W;
        System.Numerics.Vector3 premultipliedBackdrop = new System.Numerics.Vector3(backdrop.X, backdrop.Y, backdrop.Z) * backdrop.W;
        float red = blend(premultipliedSource.X, premultipliedBackdrop.X);
        float green = blend(premultipliedSource.Y, premultipliedBackdrop.Y);
        float blue = blend(premultipliedSource.Z, premultipliedBackdrop.Z);
        return new System.Numerics.Vector4(red, green, blue, source.W + backdrop.W - source.W * backdrop.W);
    }
}
/// <summary>
/// Prepares a target font's glyph set from the base's source font, keeping the placeholder glyph
/// index and whether the source had an extra table.
/// </summary>
internal sealed class NodeVisitor4 : GlyphCopier
{
    /// <summary>
    /// Set to true when the source font carries an extra table; nothing in this class resets it.
    /// </summary>
    private bool hasExtraTable;
    /// <summary>
    /// Index that AddGlyphRecord returned for the record resolved from SymbolKey(0); code 0xffff is
    /// mapped to it.
    /// </summary>
    private ushort placeholderGlyphIndex;
    /// <summary>
    /// Resets the target font's tables, then returns how many glyph slots were filled. Sources
    /// lacking tables, glyph data or depth, or lacking a fallback session with glyphs, get a
    /// default chart, set hasNoGlyphs and return 1. Otherwise the count is one placeholder plus
    /// whatever CopyGlyphRange copies for glyphRange.
    /// </summary>
    protected override ushort CopyGlyphIndex(OpenTypeFont font)
    {
        OpenTypeFont sourceFont = source as OpenTypeFont;
        // Runs before any check, so every return path leaves the target font reset.
        TtfFontBuilder.ResetTables(font);
        if (sourceFont.GetTables() == null || sourceFont.GetTables().GetGlyphData() == null || sourceFont.Depth() == 0)
        {
            // Only a source that has tables without usable glyph data and also carries the name
            // record that HasReservedName finds is rejected; one with no tables at all takes the
            // default-chart path.
            if (sourceFont.GetTables() != null && HasReservedName(sourceFont))
                throw new ProcessingException(string.Format(StringDecoder2.GetString(1580467558), StringDecoder2.GetString(1580467688), StringDecoder2.GetString(1580474688)));
            CellHelper.AddDefaultChart(font);
            hasNoGlyphs = true;
            return 1;
        }
        // The fallback font must be a ScriptSession whose current cell has a non-empty glyph
        // collection; any other type becomes null here and takes the default-chart path.
        ScriptSession fallback = sourceFont.GetFallbackFont() as ScriptSession;
        if (fallback == null || fallback.GetCurrentCell() == null || fallback.GetCurrentCell().GetGlyphs() == null || fallback.GetCurrentCell().GetGlyphs().GetCount() == 0)
        {
            CellHelper.AddDefaultChart(font);
            hasNoGlyphs = true;
            return 1;
        }
        ushort count = 0;
        ShapeContainer record = ResolveFontInfo(new SymbolKey(0), font);
        placeholderGlyphIndex = font.AddGlyphRecord(record);
        // The placeholder is mapped from code 0xffff before the range is copied.
        font.GetTables().GetCharacterMap().Map(0xffff, placeholderGlyphIndex);
        count++;
        if (sourceFont.GetTables().GetExtraTable() != null) { hasExtraTable = true; }
        // count is a ushort, so the compound addition narrows the sum, and in an unchecked context
        // it wraps past 65535.
        count += font.CopyGlyphRange(glyphRange);


        return count;
    }
    protected override void CopyHeaderTable(LayoutRecord record, OpenTypeFont font)
    {
        // Copies only a version 1.0 header; any other major/minor pair leaves the target head
        // table untouched.
        if (record.GetHeader().GetMajorVersion() == 1 && record.GetHeader().GetMinorVersion() == 0) { CopyTable(record, font.GetTables().GetHeadTable()); }
    }
    /// <summary>
    /// Returns true at the first name record whose label equals the same decoded string that
    /// CopyGlyphIndex formats into its error; an empty record list gives false.
    /// </summary>
    private static bool HasReservedName(OpenTypeFont font)
    {
        foreach (NamedSymbolRecord nameRecord in font.GetTables().GetNameRecords())
        {
            if (nameRecord.GetLabel() == StringDecoder2.GetString(1580467688))
                return true;
        }
        return false;
    }
}
/// <summary>
/// Forwards each object operation to target after first offering it to a trap on handler. A missing
/// trap means plain delegation, while a present trap's result is checked against the target before
/// it is returned.
/// </summary>
internal sealed class ProxyNode : ArrayObject, IRequestResolver, IColorMixer
{
    internal ArrayObject target;
    internal ArrayObject handler;
    private bool cached;
    /// <summary>
    /// The base receives the target's object class, and the cached flag is copied once here, so
    /// later changes to the target's flag are not followed.
    /// </summary>
    public ProxyNode(Context6 context, ArrayObject proxyTarget, ArrayObject proxyHandler) : base(context, proxyTarget.GetObjectClass(), ValueKind4.Object)
    {
        target = proxyTarget;
        handler = proxyHandler;
        SetCached(proxyTarget.IsCached());
    }
    /// <summary>
    /// Trap names looked up on handler by TryCallTrap, each created once for the type.
    /// </summary>
    private static readonly InternedText ApplyTrap = new(StringDecoder2.GetString(1580891019));
    private static readonly InternedText GetTrap = new(StringDecoder2.GetString(1580572031));
    private static readonly InternedText SetTrap = new(StringDecoder2.GetString(1580438273));
    private static readonly InternedText PreventExtensionsTrap = new(StringDecoder2.GetString(1579488204));
    private static readonly InternedText IsExtensibleTrap = new(StringDecoder2.GetString(1579488212));
    private static readonly InternedText DefinePropertyTrap = new(StringDecoder2.GetString(1580838099));
    private static readonly InternedText DeletePropertyTrap = new(StringDecoder2.GetString(1579488225));
    private static readonly InternedText GetOwnPropertyDescriptorTrap = new(StringDecoder2.GetString(1579488140));
    private static readonly InternedText HasTrap = new(StringDecoder2.GetString(1580438287));
    private static readonly InternedText GetPrototypeOfTrap = new(StringDecoder2.GetString(1580838084));
    private static readonly InternedText SetPrototypeOfTrap = new(StringDecoder2.GetString(1579488173));
    private static readonly InternedText OwnKeysTrap = new(StringDecoder2.GetString(1579488184));
    private static readonly InternedText ConstructTrap = new(StringDecoder2.GetString(1579487822));
    /// <summary>
    /// A property equal to BypassKey skips the get trap in Compute.
    /// </summary>
    private static readonly InternedText BypassKey = new(StringDecoder2.GetString(1579487838));
    /// <summary>
    /// Used only as the operation name in the null-handler error raised from CanWrite.
    /// </summary>
    private static readonly InternedText CanWriteKey = new(StringDecoder2.GetString(1579498634));
    /// <summary>
    /// The target must be an IColorMixer. The apply trap receives target, the this value and the
    /// arguments packed into a new array; with no trap the call goes straight to the target's Mix.
    /// </summary>
    ScriptValue2 IColorMixer.Mix(ScriptValue2 thisValue, ScriptValue2[] arguments)
    {
        if (!(target is IColorMixer))
            ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), StringDecoder2.GetString(1579487853));
        ScriptValue2[] trapArguments = [target, thisValue, Engine.GetContextState().GetConfig().GetArrayFactory().CreateArray(arguments)];
        if (TryCallTrap(ApplyTrap, trapArguments, out ScriptValue2 trapResult))
            return trapResult;
        IColorMixer mixer = target as IColorMixer;
        if (mixer == null)
            ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), target + StringDecoder2.GetString(1580888470));
        return mixer.Mix(thisValue, arguments);
    }
    /// <summary>
    /// The target must be an IColorMixer. The construct trap gets target, an argument array and
    /// newTarget, and its result must be an ArrayObject; with no trap the target must itself be an
    /// IRequestResolver.
    /// </summary>
    ArrayObject IRequestResolver.Evaluate(ScriptValue2[] arguments, ScriptValue2 newTarget)
    {
        if (!(target is IColorMixer))
            ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), StringDecoder2.GetString(1579487744));
        ArrayObject argumentArray = Engine.GetContextState().GetConfig().GetArrayFactory().Evaluate(arguments, Engine.GetContextState().GetConfig().GetArrayFactory());
        if (!TryCallTrap(ConstructTrap, [target, argumentArray, newTarget], out ScriptValue2 trapResult))
        {
            IRequestResolver resolver = target as IRequestResolver;
            if (resolver == null)
                ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), null);
            return resolver.Evaluate(arguments, newTarget);
        }
        ArrayObject constructed = trapResult as ArrayObject;
        if (constructed == null)
            ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), null);
        return constructed;
    }
    internal override bool CanWrite()
    {
        // Throws when handler is null even though no trap is consulted; otherwise the answer comes
        // from target.
        EnsureHandler(CanWriteKey);
        return target.CanWrite();
    }
    public override object GetInnerValue()
    {
        return target.GetInnerValue();
    }
    /// <summary>
    /// Unlike the trap-based members, this tolerates a null target and a null handler. It is true
    /// if target is complete, or if handler holds a ConstructTrap value that is an
    /// IRequestResolver.
    /// </summary>
    internal override bool IsComplete()
    {
        if (target != null && target.IsComplete())
            return true;
        if (handler != null && handler.TryGetValue(ConstructTrap, out ScriptValue2 constructTrap) && constructTrap is IRequestResolver)
            return true;
        return false;
    }
    public override ScriptValue2 Compute(ScriptValue2 property, ScriptValue2 receiver)
    {
        EnsureTarget(property);
        ArrayObject proxyTarget = target;
        // Because of the short-circuit, a BypassKey property never reaches the trap, and a missing
        // get trap also reads the target directly.
        if (BypassKey.Equals(property) || !TryCallTrap(GetTrap, [proxyTarget, Checks.ToPropertyKey(property), receiver], out ScriptValue2 trapResult))
            return proxyTarget.Get(property, receiver);
        ValueDescriptor targetDescriptor = proxyTarget.GetStatus(property);
        if (targetDescriptor != ValueDescriptor.Default)
        {
            if (targetDescriptor.IsSpecified())
            {
                ScriptValue2 targetValue = targetDescriptor.ResolveValue();
                // A specified target descriptor that is neither IsFrozen nor IsVisible pins the
                // value: if the target holds 1 and the trap returns 2, this throws with the
                // property, target value and trap result in the message.
                if (!targetDescriptor.IsFrozen() && !targetDescriptor.IsVisible() && !ScriptValue2.SameValue(trapResult, targetValue))
                    ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), string.Format(StringDecoder2.GetString(1579487792), property, targetValue, trapResult));
            }
            // A descriptor with a source, not IsFrozen, and a null or undefined primary lets the
            // trap return only undefined.
            if (targetDescriptor.HasAnySource() && !targetDescriptor.IsFrozen() && (BigNumberHelper.IsUndefined(targetDescriptor.GetPrimary() ?? ScriptValue2.Undefined) && !BigNumberHelper.IsUndefined(trapResult)))
                ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), string.Format(StringDecoder2.GetString(1579490680), property, trapResult));
        }
        return trapResult;
    }
    public override System.Collections.Generic.List<ScriptValue2> GetOwnKeys(JsValueType types = JsValueType.String | JsValueType.Symbol)
    {
        if (!TryCallTrap(OwnKeysTrap, [target], out ScriptValue2 trapResult))
            return target.GetOwnKeys(types);
        System.Collections.Generic.List<ScriptValue2> keys = [.. FunctionPrototype.CreateListFromArrayLike(Engine.GetContextState(), trapResult, JsValueType.String | JsValueType.Symbol)];
        // Rejects duplicates: a trap result of [a, a] gives a list count of 2 but a set count of
        // 1.
        if (keys.Count != new System.Collections.Generic.HashSet<ScriptValue2>(keys).Count)
            ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), null);
        bool extensible = target.IsExtensible();
        System.Collections.Generic.List<ScriptValue2> targetKeys = target.GetOwnKeys(JsValueType.String | JsValueType.Symbol);
        System.Collections.Generic.List<ScriptValue2> looseKeys = [];
        System.Collections.Generic.List<ScriptValue2> strictKeys = [];
        // Splits the target's keys. Those with a descriptor that is not IsFrozen must be reported
        // in every case; the rest are checked only when target is not extensible.
        foreach (ScriptValue2 key in targetKeys)
        {
            ValueDescriptor descriptor = target.GetStatus(key);
            if (descriptor != ValueDescriptor.Default && !descriptor.IsFrozen())
                strictKeys.Add(key);
            else
                looseKeys.Add(key);
        }
        System.Collections.Generic.HashSet<ScriptValue2> uncheckedKeys = new(keys);
        for (int index = 0; index < strictKeys.Count; index++)
        {
            ScriptValue2 strictKey = strictKeys[index];
            if (!uncheckedKeys.Remove(strictKey))
                ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), null);
        }
        // For an extensible target, extra reported keys are allowed and loose keys may be left
        // out.
        if (extensible)
            return keys;
        for (int index = 0; index < looseKeys.Count; index++)
        {
            ScriptValue2 looseKey = looseKeys[index];
            if (!uncheckedKeys.Remove(looseKey))
                ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), null);
        }
        // A non-extensible target needs an exact match. With target keys a (strict) and b (loose),
        // a trap result of [a, b, c] passes both removals but leaves c over, so this throws.
        if (uncheckedKeys.Count > 0)
            ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), null);
        return keys;
    }
    public override ValueDescriptor GetStatus(ScriptValue2 property)
    {
        if (!TryCallTrap(GetOwnPropertyDescriptorTrap, [target, Checks.ToPropertyKey(property)], out ScriptValue2 trapResult))
            return target.GetStatus(property);
        // The trap may return only an object or undefined.
        if (!BigNumberHelper.IsObject(trapResult) && !BigNumberHelper.IsUndefined(trapResult))
            ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), null);
        ValueDescriptor targetDescriptor = target.GetStatus(property);
        if (BigNumberHelper.IsUndefined(trapResult))
        {
            // An undefined result for a property the target lacks returns Default as it is.
            if (targetDescriptor == ValueDescriptor.Default)
                return targetDescriptor;
            // Hiding an existing property is allowed only when the target descriptor IsFrozen and
            // the target is extensible.
            if (!targetDescriptor.IsFrozen() || !target.IsExtensible())
                ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), null);
            return ValueDescriptor.Default;
        }
        bool extensible = target.IsExtensible();
        ValueDescriptor resultDescriptor = ValueDescriptor.FromValue(Engine.GetContextState(), trapResult);
        // Fills the trap's missing fields before the compatibility check, so absent fields compare
        // as their defaults.
        CompleteDescriptor(resultDescriptor);
        if (!IsCompatibleDescriptor(extensible, resultDescriptor, targetDescriptor))
            ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), null);
        // A result that is not IsFrozen needs a target property that exists and is also not
        // IsFrozen. It may not report IsVisible false where the target reports true.
        if (!resultDescriptor.IsFrozen())
        {
            if (targetDescriptor == ValueDescriptor.Default || targetDescriptor.IsFrozen())
                ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), null);
            if (resultDescriptor.HasVisibleState() && !resultDescriptor.IsVisible() && targetDescriptor.IsVisible())
                ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), null);
        }
        return resultDescriptor;
    }
    /// <summary>
    /// Gives unset fields their defaults: Undefined for value, source and target, and false for the
    /// flags. A descriptor that is neither IsUnset nor IsSpecified is cast to LinkedShape, so any
    /// other type throws InvalidCastException.
    /// </summary>
    private static void CompleteDescriptor(ValueDescriptor descriptor)
    {
        if (descriptor.IsUnset() || descriptor.IsSpecified())
        {
            if (descriptor.ResolveValue() == null)
                descriptor.SetValue(ScriptValue2.Undefined);
            if (!descriptor.HasVisibleState())
                descriptor.SetVisible(false);
        }
        else
        {
            var linked = (LinkedShape)descriptor;
            linked.SetSource(linked.GetPrimary() ?? ScriptValue2.Undefined);
            linked.SetTarget(linked.GetSecondary() ?? ScriptValue2.Undefined);
        }
        if (!descriptor.HasEnabledState())
            descriptor.SetEnabled(false);
        if (!descriptor.HasFrozenState())
            descriptor.SetFrozen(false);
    }
    public override bool CheckRelation(ScriptValue2 property, ScriptValue2 value, ScriptValue2 receiver)
    {
        if (!TryCallTrap(SetTrap, [target, Checks.ToPropertyKey(property), value, receiver], out ScriptValue2 trapResult))
            return target.CheckRelation(property, value, receiver);
        // A falsy trap result returns false with no target check.
        if (!Checks.ToBoolean(trapResult))
            return false;
        ValueDescriptor targetDescriptor = target.GetStatus(property);
        if (targetDescriptor != ValueDescriptor.Default)
        {
            // Same pinned-value rule as in Compute, but compared against the value being set.
            if (targetDescriptor.IsSpecified() && !targetDescriptor.IsFrozen() && (!targetDescriptor.IsVisible() && !ScriptValue2.SameValue(targetDescriptor.ResolveValue(), value)))
                ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), string.Format(StringDecoder2.GetString(1579490722), property));
            // A descriptor with a source but an undefined secondary rejects any set that the trap
            // reported as successful.
            if (targetDescriptor.HasAnySource() && !targetDescriptor.IsFrozen() && BigNumberHelper.IsUndefined(targetDescriptor.GetSecondary() ?? ScriptValue2.Undefined))
                ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), string.Format(StringDecoder2.GetString(1579490519), property));
        }
        return true;
    }
    public override bool SetStatus(ScriptValue2 property, ValueDescriptor descriptor)
    {
        // The descriptor is exported to a script object for the trap, while the fallback path
        // passes the original descriptor.
        ScriptValue2[] trapArguments = [target, Checks.ToPropertyKey(property), ValueDescriptor.ExportProperties(Engine, descriptor, true)];
        if (!TryCallTrap(DefinePropertyTrap, trapArguments, out ScriptValue2 trapResult))
            return target.SetStatus(property, descriptor);
        if (!Checks.ToBoolean(trapResult))
            return false;
        ValueDescriptor targetDescriptor = target.GetStatus(property);
        bool extensible = target.IsExtensible();
        // True when the descriptor explicitly sets its frozen state to false.
        bool settingLocked = descriptor.HasFrozenState() && !descriptor.IsFrozen();
        if (targetDescriptor == ValueDescriptor.Default)
        {
            // For an absent property, success is allowed only on an extensible target and when
            // settingLocked is false.
            if (!extensible | settingLocked)
                ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), null);
        }
        else
        {
            if (!IsCompatibleDescriptor(extensible, descriptor, targetDescriptor))
                ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), null);
            if (targetDescriptor.IsFrozen() & settingLocked)
                ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), null);
            // A specified, not-IsFrozen target property that IsVisible cannot be redefined with
            // IsVisible explicitly false.
            if (targetDescriptor.IsSpecified() && !targetDescriptor.IsFrozen() && (targetDescriptor.IsVisible() && descriptor.HasVisibleState() && !descriptor.IsVisible()))
                ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), null);
        }
        return true;
    }
    /// <summary>
    /// Passes a null owner and the empty key; only the boolean result is used.
    /// </summary>
    private static bool IsCompatibleDescriptor(bool extensible, ValueDescriptor descriptor, ValueDescriptor current) { ArrayObject owner = null; var key = InternedText.Empty; bool compatible = ArrayObject.ValidateAndApply(owner, key, extensible, descriptor, current); return compatible; }
    public override bool TryMatch(ScriptValue2 property)
    {
        if (!TryCallTrap(HasTrap, [target, Checks.ToPropertyKey(property)], out ScriptValue2 trapResult))
            return target.TryMatch(property);
        bool found = Checks.ToBoolean(trapResult);
        // Reporting an existing property as absent throws unless its descriptor IsFrozen and the
        // target is extensible.
        if (!found)
        {
            ValueDescriptor targetDescriptor = target.GetStatus(property);
            if (targetDescriptor != ValueDescriptor.Default)
            {
                if (!targetDescriptor.IsFrozen())
                    ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), null);
                if (!target.IsExtensible())
                    ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), null);
            }
        }
        return found;
    }
    public override bool Delete(ScriptValue2 property)
    {
        if (!TryCallTrap(DeletePropertyTrap, [target, Checks.ToPropertyKey(property)], out ScriptValue2 trapResult))
            return target.Delete(property);
        // A falsy result returns false; a true result for an existing property passes only if it
        // IsFrozen and the target is extensible.
        if (!Checks.ToBoolean(trapResult))
            return false;
        ValueDescriptor targetDescriptor = target.GetStatus(property);
        if (targetDescriptor == ValueDescriptor.Default)
            return true;
        if (!targetDescriptor.IsFrozen())
            ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), string.Format(StringDecoder2.GetString(1579491086), property));
        if (!target.IsExtensible())
            ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), null);
        return true;
    }
    public override bool Simplify()
    {
        if (!TryCallTrap(PreventExtensionsTrap, [target], out ScriptValue2 trapResult))
            return target.Simplify();
        // A true result while the target is still extensible throws; a false result is returned
        // unchecked.
        bool prevented = Checks.ToBoolean(trapResult);
        if (prevented && target.IsExtensible())
            ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), null);
        return prevented;
    }
    internal override bool IsExtensible()
    {
        if (!TryCallTrap(IsExtensibleTrap, [target], out ScriptValue2 trapResult))
            return target.IsExtensible();
        bool extensible = Checks.ToBoolean(trapResult);
        bool targetExtensible = target.IsExtensible();
        // The trap's answer must equal the target's own extensibility.
        if (extensible != targetExtensible)
            ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), null);
        return extensible;
    }
    protected internal override ArrayObject GetPrototypeOf()
    {
        if (!TryCallTrap(GetPrototypeOfTrap, [target], out ScriptValue2 trapResult))
            return target.GetPrototype();
        if (!BigNumberHelper.IsObject(trapResult) && !BigNumberHelper.IsNull(trapResult))
            ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), StringDecoder2.GetString(1579491319));
        // The as cast turns an object that is not an ArrayObject into null as well.
        ArrayObject prototype = BigNumberHelper.IsNull(trapResult) ? null : trapResult as ArrayObject;
        // An extensible target accepts any prototype; otherwise the result must be the same
        // reference as the target's prototype.
        if (target.IsExtensible())
            return prototype;
        if (prototype != target.GetPrototype())
            ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), null);
        return prototype;
    }
    internal override bool CanAdd(ScriptValue2 prototype)
    {
        if (!TryCallTrap(SetPrototypeOfTrap, [target, prototype], out ScriptValue2 trapResult))
            return target.CanAdd(prototype);
        if (!Checks.ToBoolean(trapResult))
            return false;
        // On a non-extensible target, a successful set must name the target's current prototype.
        if (target.IsExtensible())
            return true;
        if (prototype != target.GetPrototype())
            ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), null);
        return true;
    }
    /// <summary>
    /// Backed by the flag that the constructor copies from target.
    /// </summary>
    internal override bool IsCached() { return cached; }
    internal override void SetCached(bool value) { cached = value; }
    /// <summary>
    /// Returns false with result set to Undefined when handler has no trap under trapName, so the
    /// caller delegates to target. It throws when the trap exists but is not callable; otherwise it
    /// calls the trap with handler as the this value.
    /// </summary>
    private bool TryCallTrap(ScriptValue2 trapName, ScriptValue2[] arguments, out ScriptValue2 result)
    {
        // Runs before the lookup, so a null handler throws even for operations that would
        // otherwise fall back to target.
        EnsureHandler(trapName);
        result = ScriptValue2.Undefined;
        ScriptValue2 trap = handler.Get(trapName);
        if (BigNumberHelper.IsNullOrUndefined(trap))
            return false;
        IColorMixer callable = trap as IColorMixer;
        if (callable == null)
            ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), string.Format(StringDecoder2.GetString(1579490892), handler, trapName, target));
        if (callable != null)
            result = callable.Mix(handler, arguments);
        return true;
    }
    /// <summary>
    /// Shares its message format with EnsureTarget, and the operation name is formatted into the
    /// message.
    /// </summary>
    private void EnsureHandler(ScriptValue2 operation)
    { if (handler == null) { ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), string.Format(StringDecoder2.GetString(1579490820), operation)); } }
    private void EnsureTarget(ScriptValue2 operation)
    { if (target == null) { ThrowHelper2.ThrowNotAllowed(Engine.GetContextState(), string.Format(StringDecoder2.GetString(1579490820), operation)); } }
    public override string ToString()
    {
        // A cached proxy prints a fixed decoded string instead of the base text.
        if (IsCached())
            return StringDecoder2.GetString(1579486661);
        return base.ToString();
    }
}
