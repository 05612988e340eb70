/// <summary>
/// Resolves a binding into a BindResult through twelve overloads. Each of four targets (a field
/// spec, a row source, a column source or a FieldTarget) has three forms: an IFieldSource with a
/// name string, an ITableSource with a name string, and an ITableSource with a stream factory in
/// place of the name.
/// </summary>
internal interface IRelationResolver
{
    BindResult Resolve(IFieldSource source, IFieldSpec field, string name);
    BindResult Resolve(ITableSource table, IFieldSpec field, string name);
    BindResult Resolve(ITableSource table, IFieldSpec field, IStreamFactory2 factory);
    BindResult Resolve(IFieldSource source, IRowSource rows, string name);
    BindResult Resolve(ITableSource table, IRowSource rows, string name);
    BindResult Resolve(ITableSource table, IRowSource rows, IStreamFactory2 factory);
    BindResult Resolve(IFieldSource source, IColumnSource columns, string name);
    BindResult Resolve(ITableSource table, IColumnSource columns, string name);
    BindResult Resolve(ITableSource table, IColumnSource columns, IStreamFactory2 factory);
    BindResult Resolve(IFieldSource source, FieldTarget target, string name);
    BindResult Resolve(ITableSource table, FieldTarget target, string name);
    BindResult Resolve(ITableSource table, FieldTarget target, IStreamFactory2 factory);
}
