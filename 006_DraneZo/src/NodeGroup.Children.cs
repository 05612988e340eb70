/*
 * A node that holds an ordered, enumerable list of child nodes and acts as a sequence. Equality
 * and hashing use cckf() and the children in order. Flatten walks the tree depth-first and Render
 * builds a joined string. Both bracket their work with calls on the route object.
 */
using System;
using System.Collections.Generic;

internal sealed partial class NodeGroup : ioj, IEnumerable<ioj>, wza
{
    /// <summary>
    /// Set only through SetContext. It is not part of Equals or GetHashCode.
    /// </summary>
    private kp? _params;

    private readonly IList<ioj> _decls = new List<ioj>();

    public NodeGroup() { }

    internal NodeGroup(qfg ctx, spx tok)
    {
        SetLocation(ctx, tok);
    }

    public NodeGroup(IEnumerable<ioj> nodes)
    {
        foreach (var n in nodes)
            _decls.Add(n);
    }

    public IList<ioj> GetChildren() => _decls;

    /// <summary>
    /// The null-forgiving operator hides a missing value, so calling this before SetContext returns
    /// null.
    /// </summary>
    public kp GetContext() => _params!;

    public void SetContext(kp paramsContext) => _params = paramsContext;

    public void Add(ioj node) => _decls.Add(node);

    public void Add(string id) => _decls.Add(new dje_zHBC9UQ9L8QPFMHC5H3BMX29GEUXQC5Y7RA_ejd(id));

    /// <summary>
    /// Only children of the dje_zSFJ… type are replaced, each by toks.errx built from that child's
    /// cckd(), cckh() and cckj(). All other children stay in place.
    /// </summary>
    internal override void RebindChildren(spx toks)
    {
        for (int i = 0; i < _decls.Count; i++)
        {
            if (_decls[i] is dje_zSFJDXQ85MP6V6DDRCYQJPGJJBLLVPH3RSA_ejd)
                _decls[i] = toks.errx(_decls[i].cckd()!, _decls[i].cckh(), _decls[i].cckj());
        }
    }

    internal override void __nf229b1aa96c75f7b811ecedf(afn coverage, vdn context)
    {
        // Emits an oqt carrying this node's context before the children and a woi after them, so
        // coverage sees the children nested between the two.
        coverage.__nf229b1aa96c75f7b811ecedf(new oqt(cckd()!, cckf()!, cckf()!.biqr(), GetContext()));

        foreach (var n in _decls)
            n.cckn(coverage, context);

        coverage.__nf229b1aa96c75f7b811ecedf(new woi());
    }

    public override void Accept(umd v) => v.__n1f8ef6bdb01531c40e448b05(this);

    public override bool Equals(object? obj)
    {
        // Two groups are equal only if their cckf() values match and they have the same number of
        // children, then each child at the same index must be equal.
        if (!(obj is NodeGroup other
            && Equals(cckf(), other.cckf())
            && _decls.Count == other._decls.Count))
            return false;

        for (int i = 0; i < _decls.Count; i++)
        {
            if (!Equals(_decls[i], other._decls[i]))
                return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        int hash = 0;

        // Folds the children in order and then cckf(), the same parts Equals compares, so equal
        // groups hash alike.
        foreach (var n in _decls)
            hash = xjk.gdae(hash, n);

        return xjk.gdae(hash, cckf());
    }

    internal override IEnumerable<ioj> Flatten(qm route)
    {
        // The iterator is lazy. aflj runs only if the caller enumerates to the end, so a partial
        // enumeration leaves aflh unmatched.
        route.aflh();
        yield return this;

        foreach (var n in _decls)
        {
            foreach (var inner in n.Flatten(route))
                yield return inner;
        }

        route.aflj();
    }

    public override jbl Kind() => jbl.Sequence;

    internal override string Render(qm route)
    {
        // When afli() returns false, the fixed text is returned and aflj is not called.
        if (!route.afli())
            return urk.feam(2089768577);

        using (ngd.ngf pooled = ngd.dges())
        {
            var sb = pooled.dgev;
            sb.Append(urk.feam(2090524611));

            foreach (var n in _decls)
            {
                if (sb.Length > 2)
                    sb.Append(urk.feam(2090611831));

                sb.Append(n.Render(route));
            }

            sb.Append(urk.feam(2090524618));
            // Matches the afli() check above. It runs after all children have rendered with the
            // same route.
            route.aflj();
            return sb.ToString();
        }
    }

    public IEnumerator<ioj> GetEnumerator() => _decls.GetEnumerator();

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

    void wza.__ncf1303503679b6cb493caa8c(qfg ctx, Type t, wyw rule)
        => SetLocation(ctx, new spx());

    void wza.__n5f9c277633c220395a011837(afn coverage, px node)
        => __nf229b1aa96c75f7b811ecedf(coverage, new vdn());
}
