/// <summary>
/// Evaluates a tagged template call: the tag expression's value must resolve to an IColorMixer,
/// which is called with a template strings object followed by each substitution's value. Initialize
/// runs on the first Emit and builds the tag and substitution evaluators from the
/// TaggedTemplateNode in gsjn. GetTemplateObject builds a frozen cooked and raw string pair once
/// per node and caches it in the context state's dasa map, so repeated evaluations receive the same
/// object.
/// </summary>
internal sealed class FunctionCallEmitter : ExpressionBase
{
    private ExpressionBase tagExpression;
    private CompositeEvaluator2 quasiEvaluator;
    private bool initialized;
    internal static readonly InternedText CacheKey = new InternedText(StringDecoder2.GetString(1581204595));

    private void Initialize()
    {
        TaggedTemplateNode node = (TaggedTemplateNode)gsjn;
        tagExpression = ExpressionBase.gsjs(node.GetTag());
        quasiEvaluator = new CompositeEvaluator2(node.GetQuasi());
        quasiEvaluator.LoadChildren();
    }

    protected override object Emit(EvaluationContext2 A_0)
    {
        // The node is read only once; later Emit calls reuse the evaluators built here.
        if (!initialized)
        {
            Initialize();
            initialized = true;
        }
        int index;
        Context6 context = A_0.efcm;
        ScriptValue2[] arguments;
        ExpressionBase[] children;
        Reference reference;
        object target = tagExpression.gsjo(A_0);
        IColorMixer mixer = context.five(target) as IColorMixer;
        if (mixer == null)
        {
            // A tag that does not resolve to an IColorMixer is rejected here, before any
            // substitution is evaluated.
            ThrowHelper2.ThrowNotAllowed(context.fiuc(), StringDecoder2.GetString(1579498556));
        }
        children = quasiEvaluator.children;
        // Slot 0 is reserved for the strings object, so two substitutions give an array of three.
        arguments = context.fitb.ctpx(children.Length + 1);
        ScriptValue2 thisValue;
        ObjectSet strings = GetTemplateObject(A_0);
        arguments[0] = strings;
        for (index = 0; index < children.Length; index++)
        {
            arguments[index + 1] = children[index].__nae9f593968630850d909212d(A_0);
        }
        // When the tag was a reference on an object-like base, that base becomes the this value;
        // any other tag gets dpwy instead.
        reference = target as Reference;
        if (reference != null && reference.IsObjectLike())
        {
            thisValue = reference.GetTarget();
        }
        else
        {
            thisValue = ScriptValue2.dpwy;
        }
        ScriptValue2 result = mixer.Mix(thisValue, arguments);
        context.fitb.ctpy(arguments);
        return result;
    }

    private ObjectSet GetTemplateObject(EvaluationContext2 A_0)
    {
        uint index;
        ObjectSet cooked;
        uint count;
        ReadOnlyArray<TemplateNode> templates;
        ObjectSet raw;
        ContextState state = A_0.efcm.fiuc();
        TemplateNode.TemplateKey key;
        ObjectSet cached;
        // A hit returns the earlier object, keeping its identity stable across evaluations of one
        // node.
        if (state.dasa.TryGetValue((ElementBase)gsjn, out cached))
        {
            return cached;
        }
        templates = quasiEvaluator.source.dgrz();
        count = (uint)templates.Count;
        cooked = new ObjectSet(A_0.efcm, count, count);
        raw = new ObjectSet(A_0.efcm, count, count);
        for (index = 0; index < templates.Count; index++)
        {
            key = templates[(int)index].GetKey();
            cooked.grvz(index, (ScriptValue2)key.GetName(), false);
            raw.grvz(index, (ScriptValue2)key.GetTag(), false);
        }
        raw.fkob(ArrayObject.SheetFlag.Frozen);
        // Raw is attached to cooked under CacheKey as a read-only value while cooked is still
        // unfrozen, and cooked is frozen only afterwards.
        cooked.__nec5afcaac3bd708e81c40557(CacheKey, new ValueDescriptor(raw, BindingFlags2.ReadOnly));
        cooked.fkob(ArrayObject.SheetFlag.Frozen);
        state.dasa[(ElementBase)gsjn] = cooked;
        return cooked;
    }
}
