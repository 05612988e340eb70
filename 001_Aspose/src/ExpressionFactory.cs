/// <summary>
/// Handles type 1 cell layouts for ExpressionBase and passes every other type back to the base
/// class. The first two constructors fix the mode flag to true, and the others forward the caller's
/// values unchanged. For type 1, both layout methods open the source. When the expression holds
/// more than a single value, they resolve a template span over rows and columns, or over start and
/// end. For a single value, they wrap one resolved template in a CDataSource. CreateChildItem
/// builds another ExpressionFactory, so children keep the same type 1 handling.
/// </summary>
internal sealed class ExpressionFactory : ExpressionBase
{
    public ExpressionFactory(int worksheetId, WritableContent collection) : base(true, worksheetId, collection)
    {
    }

    public ExpressionFactory(int worksheetId, int index, WritableContent collection)
        : base(true, worksheetId, index, collection)
    {
    }

    public ExpressionFactory(bool multiLevelMode, int worksheetId, WritableContent collection)
        : base(multiLevelMode, worksheetId, collection)
    {
    }

    public ExpressionFactory(bool multiLevelMode, int worksheetId, int index, WritableContent collection)
        : base(multiLevelMode, worksheetId, index, collection)
    {
    }

    internal ExpressionFactory(int start, int end, int worksheetId, WritableContent collection)
        : base(start, end, worksheetId, collection)
    {
    }

    internal override IAppendable CreateCellLayout(int type)
    {
        if (1 == type)
        {
            BinaryObject source = this.GetSource().Open();
            if (!this.IsSingleValue())
            {
                return source.ResolveTemplateSpan(type, this.Rows(), this.Columns());
            }
            else
            {
                return new CDataSource(this.Rows(), this.Columns(), source.ResolveTemplate(type));
            }
        }
        else
        {
            return base.CreateCellLayout(type);
        }
    }
    internal override IAppendable CreateCellLayoutWithBounds(int type, int start, int end)
    {
        if (1 == type)
        {
            BinaryObject source = this.GetSource().Open();
            if (!this.IsSingleValue())
            {
                return source.ResolveTemplateSpan(type, start, end);
            }
            else
            {
                return new CDataSource(start, end, source.ResolveTemplate(type));
            }
        }
        else
        {
            return base.CreateCellLayoutWithBounds(type, start, end);
        }
    }

    internal override Asn1Collection CreateCellNode(BinaryObject parent)
    {
        // The parent must be a WritableContent, or the cast throws InvalidCastException.
        return new CompositeComponent((WritableContent)parent);
    }

    internal override CellRangeExpression CreateChildItem(int start, int end)
    {
        return new ExpressionFactory(this.ValueKind, start, end, this.Source);
    }
}
