/// <summary>
/// Query description that exposes its columns, joins, index, filter, sort, group and limit parts,
/// and can be applied to a target.
/// </summary>
internal interface IQueryBuilder2
{
    ColumnSet GetColumns();
    JoinSet GetJoins();
    IndexInfo GetIndex();
    FilterInfo GetFilter();
    SortInfo GetSort();
    ILogger GetGroup();
    LimitInfo GetLimit();
    void Apply(QueryTarget target);
}
