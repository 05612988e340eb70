/// <summary>
/// Answers a voh query with a qlj result.
/// </summary>
internal interface IQueryProvider3 {
    qlj Query(voh query);
}
