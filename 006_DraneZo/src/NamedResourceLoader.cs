/*
 * Evaluates a two-operand expression. The left operand gives an identifier and the optional right
 * operand gives a properties dictionary. The result is a capability created from the context, and
 * the method returns its first part. The properties may carry an array of key/value members. These
 * become string pairs, are checked against the document's keywords, are sorted by key, and are
 * passed with the identifier and the context's dictionary object to ExecuteGuarded. A
 * WrappedException2 from that work is reported through the capability's third part rather than
 * thrown.
 */
using System;
using System.Collections.Generic;

internal sealed class NamedResourceLoader
        : ExpressionBase
{
    private ExpressionBase leftExpression;
    /// <summary>
    /// Operand resolution is deferred to the first evaluation. This flag stops it from being
    /// repeated.
    /// </summary>
    private bool initialized;
    private ExpressionBase rightExpression;
    public NamedResourceLoader(BinaryExpression op) : base(op) { leftExpression = null; }

    protected override object EvaluateCore(EvaluationContext2 cosContext)
    {
        // The base expression is cast to BinaryExpression. The right operand may be absent, in
        // which case rightExpression stays null.
        if (!initialized)
        {
            BinaryExpression obj = (BinaryExpression) base.gsjn;
            leftExpression = gsjs(obj.GetLeft());
            rightExpression =
                    obj.GetRight()
                    != null
                            ? gsjs(obj.GetRight())
                            : null;
            initialized = true;
        }

        INamed2 dictionaryObject =
                cosContext.efcm.fiwe();

        ScriptValue2 mcidObject = leftExpression.__nae9f593968630850d909212d(cosContext);

        // A missing right operand and a null right result both become dpwy, which the ewzz check
        // below treats as having no properties.
        ScriptValue2 propertiesObject =
                rightExpression == null
                        ? ScriptValue2.dpwy
                        : rightExpression.__nae9f593968630850d909212d(cosContext)
                                ?? ScriptValue2.dpwy;

        LayoutParts markedContent =
                PromiseConstructor.CreateCapability(
                        cosContext.efcm,
                        cosContext.efcm.fiuc().GetConfig().glzx());

        // The capability is created before validation, so every path below, including errors,
        // returns or reports through it.
        try
        {
            string mcid = Checks.gapq(mcidObject);
            List<StringPair> list = new List<StringPair>();
            if (!BigNumberHelper.ewzz(propertiesObject))
            {
                // If ThrowNotAllowed returns instead of throwing, evaluation ends with dpwy and
                // not with the capability.
                if (!BigNumberHelper.exag(propertiesObject))
                {
                    ThrowHelper2.ThrowNotAllowed(
                            cosContext.efcm.fiuc(),
                            "BDC operator requires DictionaryObject as argument");
                    return ScriptValue2.dpwy;
                }
                ScriptValue2 mcidProperty =
                        propertiesObject.dpxl((ScriptValue2) StringDecoder2.GetString(1580883251));
                if (!BigNumberHelper.ewzz(mcidProperty))
                {
                    if (!(mcidProperty is ArrayObject))
                    {
                        ThrowHelper2.ThrowNotAllowed(
                                cosContext.efcm.fiuc(),
                                "");
                        return ScriptValue2.dpwy;
                    }
                    ObjectSet array = ((ArrayObject) mcidProperty).fknw(ArrayObject.ResolveMode.dnxz);
                    // The list is pre-sized to the member count, cast to int.
                    list.Capacity = (int) array.__nd648bcfb2af5b26097544f09();
                    foreach (ScriptValue2 member in array)
                    {
                        ScriptValue2 key =
                                member.dpxl((ScriptValue2) StringDecoder2.GetString(1580706923));

                        ScriptValue2 val =
                                member.dpxl((ScriptValue2) StringDecoder2.GetString(1580726572));
                        // Each value must pass exah before it is converted to a string.
                        if (!BigNumberHelper.exah(val))
                        {
                            ThrowHelper2.ThrowNotAllowed(
                                    cosContext.efcm.fiuc(),
                                    "Found illegal MarkInfo value type in BDC operator: "
                                            + val);
                            return ScriptValue2.dpwy;
                        }
                        list.Add(
                                new StringPair(
                                        key.ToString(),
                                        Checks.gapq(val)));
                    }
                    // No return follows this check, so if ThrowNotAllowed returns, the list is
                    // still sorted and used.
                    if (!HasAllKeys(cosContext.efcm.fiti, list))
                    {
                        ThrowHelper2.ThrowNotAllowed(
                                cosContext.efcm.fiuc(),
                                "MarkInfo entries are missing in document structure");
                    }
                    list.Sort(CompareByFirst);
                }
            }

            // When there are no properties, the list is empty and only the identifier is passed
            // on.
            NamedSet props = new NamedSet(mcid, list.ToArray());
            cosContext.efcm.fiti.ExecuteGuarded(
                    dictionaryObject,
                    props,
                    markedContent);
        }
        catch (WrappedException2 exception)
        {
            markedContent.GetThird().ReportError(
                ScriptValue2.dpwy,
                new ScriptValue2[]{exception.GetRecord()});
        }

        return markedContent.GetFirst();
    }

    /// <summary>
    /// Ordinal comparison gives the same order under every culture. For example, "B" sorts before
    /// "a" because its code point is lower.
    /// </summary>
    private static int CompareByFirst(StringPair x, StringPair y)
    {
        return System.StringComparer.Ordinal.Compare(x.GetFirst(), y.GetFirst());
    }

    /// <summary>
    /// Returns true only if every property key appears in the keyword list, so an empty property
    /// list passes. Contains is linear, making the check proportional to properties times keywords.
    /// </summary>
    private static bool HasAllKeys(QueryExecutor2 stElem, List<StringPair> properties)
    {

        List<string> keyList = stElem.GetKeywords();

        foreach (StringPair property in properties)
        {
            if (!keyList.Contains(property.GetFirst()))
            {
                return false;
            }
        }
        return true;
    }
}
