/*
 * Evaluates a template literal by alternating its literal parts with the text of its embedded
 * expressions. Child evaluators are created on the first Evaluate, one per expression, and reused
 * on later calls.
 */
using System;

internal sealed class CompositeEvaluator2 : ExpressionBase
{
    internal readonly TemplateLiteralNode source;
    private bool childrenLoaded = false;
    internal ExpressionBase[] children = Array.Empty<ExpressionBase>();

    public CompositeEvaluator2(TemplateLiteralNode doc) : base(doc)
    {
        source = doc;
    }

    private void EnsureChildren()
    {
        LoadChildren();
    }

    internal void LoadChildren()
    {
        ReadOnlyArray<ListBackedPropertyHost> predictors = source.Expressions();
        children = new ExpressionBase[predictors.Count];
        for (int i = 0; i < predictors.Count; i++)
        {
            children[i] = ExpressionBase.Create(predictors[i]);
        }

        childrenLoaded = true;
    }

    protected override object Evaluate(EvaluationContext2 stream)
    {
        if (!childrenLoaded)
        {

            EnsureChildren();
            childrenLoaded = true;
        }

        var decoded = new MessageBuilder(0);
        var predictors = source.Quasis();
        for (int i = 0; i < predictors.Count; i++)
        {
            var predictor = predictors[i];
            decoded.Append(predictor.GetKey().GetText());
            // Expression i follows literal i, so the last literal has none after it; for literals
            // "Hi " and "!" with one expression giving 5, the result is "Hi 5!".
            if (i < children.Length)
            {
                var data = children[i].Execute(stream);
                decoded.Append(Checks.ToText(data));
            }
        }

        // The concatenated string is returned as interned text.
        return InternedText.FromString(decoded.ToString());
    }
}
