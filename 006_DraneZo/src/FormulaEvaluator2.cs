/*
 * Evaluates named numeric expressions against one shared table of values. Initialize seeds two
 * variables, then evaluates the provider's root entries, the added formulas and the added
 * constraints in that order, storing each result under its name. Expressions read earlier results
 * through ParseDouble, because the evaluator passes itself in as the number source.
 */
using System;
using System.Collections.Generic;

internal sealed class FormulaEvaluator2 : ILocaleNumberParser
{
    private IList<NamedReference5> rootEntries;
    private IList<NamedReference5> formulas = new List<NamedReference5>();
    private IAttributeSource provider = new EntryCatalog();
    private Dictionary<string, double> values = new Dictionary<string, double>();
    private IList<NamedReference5> constraints = new List<NamedReference5>();

    public double ParseDouble(string name)
    {
        if (!values.ContainsKey(name))
        {
            // A name not yet in the table throws. An expression may therefore only refer to the
            // two seeded values or to entries evaluated before it in the same Initialize pass.
            throw new ArgumentOutOfRangeException(name, string.Format(StringDecoder2.GetString(1580867334), name));
        }
        return (double)values[name];
    }

    internal void AddFormula(string name, string expression)
    {
        NamedReference5 reference = GetProvider().GetAttribute(expression, name);

        formulas.Add(reference);
    }

    internal void AddConstraint(string name, string expression)
    {
        NamedReference5 reference = GetProvider().GetAttribute(expression, name);

        constraints.Add(reference);
    }

    internal void Initialize(double first, double second)
    {
        this.values.Clear();
        this.values[StringDecoder2.GetString(1580719115)] = first;
        this.values[StringDecoder2.GetString(1580719636)] = second;

        this.rootEntries = GetProvider().GetEntries();

        this.Evaluate(this.rootEntries);

        this.Evaluate(this.formulas);

        this.Evaluate(this.constraints);
    }

    private void Evaluate(IList<NamedReference5> references)
    {
        foreach (NamedReference5 reference in references)
        {
            // The indexer overwrites, so a duplicate name keeps its last result. If a formula adds
            // 1 to a seeded value of 2, 3 is stored under the formula's name for later entries to
            // read.
            this.values[reference.GetName()] = reference.GetOwner().Evaluate(this);
        }
    }

    internal IList<NamedReference5> GetFormulas()
    {
        return this.formulas;
    }

    internal IList<NamedReference5> GetConstraints()
    {
        return this.constraints;
    }

    public IAttributeSource GetProvider()
    {
        return this.provider;
    }

    public void SetProvider(IAttributeSource value)
    {
        this.provider = value;
    }
}
