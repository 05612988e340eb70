/// <summary>
/// Configures its base with encoded strings and one key, which SelectMatchingRows later uses to
/// fetch elements from the context. For each utc table among those elements, every row is read as
/// aacr and its cells are fetched by another key, and rows without cells are skipped. A row yields
/// an mmq entry when any cell lacks a certain attribute. Otherwise the first row (RowIndex 0)
/// yields one when any cell's value for that attribute is outside one pair of strings, and a later
/// row yields one when any value is outside a second pair. Each row is added at most once, in table
/// and row order.
/// </summary>
internal sealed class RowSpanCollector : PdfObjectWrapper, yav
{
    public RowSpanCollector() : base(StringDecoder.cnxq(-1298036813), StringDecoder.cnxq(-1298036807))
    {
        byya(StringDecoder.cnxq(-1298036851));
        aqma(new string[1] { StringDecoder.cnxq(-1297799068) });
    }

    internal override System.Collections.Generic.IList<mmq> SelectMatchingRows(kev context)
    {
        System.Collections.Generic.List<mmq> list = new System.Collections.Generic.List<mmq>();
        foreach (ElementStore item in context.ebpy(StringDecoder.cnxq(-1297799068)))
        {
            utc table = item as utc;
            if (table == null)
            {
                continue;
            }

            foreach (ElementStore row in table.Rows)
            {
                aacr tableRow = row as aacr;
                wkq rowReference = new wkq(tableRow);
                zlz cells = tableRow.fvqo(StringDecoder.cnxq(-1297830565));
                if (!System.Linq.Enumerable.Any(cells))
                {
                    continue;
                }

                if (System.Linq.Enumerable.Any(cells, (ElementStore cell) => !cell.fvqg(StringDecoder.cnxq(-1298036737))))
                {
                    list.Add(new mmq(this, byyb(), rowReference));
                }
                else if (tableRow.RowIndex == 0)
                {
                    if (System.Linq.Enumerable.Any(cells, (ElementStore cell)
                      => cell.fvqa(StringDecoder.cnxq(-1298036737)) != StringDecoder.cnxq(-1297746469)
                      && cell.fvqa(StringDecoder.cnxq(-1298036737)) != StringDecoder.cnxq(-1298036789)))
                    {
                        list.Add(new mmq(this, byyb(), rowReference));
                    }
                }
                else if (System.Linq.Enumerable.Any(cells, (ElementStore cell) => cell.fvqa(StringDecoder.cnxq(-1298036737))
                  != StringDecoder.cnxq(-1298036774) && cell.fvqa(StringDecoder.cnxq(-1298036737)) != StringDecoder.cnxq(-1298036832)))
                {
                    list.Add(new mmq(this, byyb(), rowReference));
                }
            }
        }

        return list;
    }
}
