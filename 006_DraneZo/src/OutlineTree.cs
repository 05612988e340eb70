/// <summary>
/// Строит дерево именованных звеньев по их уровням и записывает его в поток.
/// </summary>
internal sealed class OutlineTree
{
    private readonly RenderContext4 context;
    private readonly TreeNode5 root;
    private TreeNode5 current;

    /// <summary>
    /// Создает новый экземпляр.
    /// </summary>
    /// <param name="parentDocument">Ссылка на родительский документ.</param>
    internal OutlineTree(RenderContext4 parentDocument)
    {
        this.context = parentDocument;
        // The root gets level -1 so that every added entry with a level of zero or more sits below
        // it, and the upward walk in Add always stops at the root.
        this.root = new TreeNode5(this.context, StringDecoder2.GetString(1580247978), -1, null);
        this.current = this.root;
    }

    /// <summary>
    /// Добавляет звено.
    /// </summary>
    /// <param name="value">Полное имя звена.</param>
    /// <param name="objNum">Номер объекта в таблице перекрестных ссылок.</param>
    internal void Add(string value, int objNum, PointLabel resProvider)
    {
        TreeNode5 p = new TreeNode5(this.context, value, objNum, resProvider);

        // A deeper level becomes a child of the last added entry, whatever the gap; a jump from
        // level 1 to level 4 still nests only one step down.
        if (p.Level > this.current.Level)
            this.current.AddChild(p);
        else if (p.Level < this.current.Level)
        {
            // Добавляемое звено меньше последнего. Поднимаемся
            // к звену с уровнем меньше уровня добавляемого.
            while (this.current.Level >= p.Level)
                this.current = this.current.Parent;

            // The walk stops at the nearest ancestor whose level is below the new one, so the new
            // entry becomes a sibling of the last entry at its own level.
            this.current.AddChild(p);
        } // if-else: less
        else
        {
            // Добавляемое звено на том же уровне, что и последнее.
            this.current.Parent.AddChild(p);
        } // else: equal

        // The new entry always becomes the reference point for the next Add, so the input order
        // decides the shape of the tree.
        this.current = p;
    }

    /// <summary>
    /// Запись в поток.
    /// </summary>
    internal void WriteTo(StreamTableWriter w)
    {
        // The root entry is written before its children, and the first and last child names are
        // written only when the tree is not empty.
        w.WriteNode(this.root);
        w.WriteBeginEntry();

        w.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580245768));

        if (this.root.FirstChild != null)
            w.WriteNameValue(StringDecoder2.GetString(1580247999), this.root.FirstChild.GetName());

        if (this.root.LastChild != null)
            w.WriteNameValue(StringDecoder2.GetString(1580247986), this.root.LastChild.GetName());

        w.WriteEndArray();

        w.WriteEnd();

        // Children are written by following sibling links from the first child, so only the top
        // level is walked here.
        for (TreeNode5 node = this.root.FirstChild; node != null; node = node.NextSibling)
            node.WriteTo(w);
    }

    /// <summary>
    /// Возвращает: true - если дерево не содержит звеньев, иначе - false.
    /// </summary>
    internal bool IsEmpty()
    {
        return this.root.FirstChild == null;
    } // method: IsEmpty

    /// <summary>
    /// Возвращает имя корневого звена.
    /// </summary>
    internal string GetRootName()
    {
        return this.root.GetName();
    } // method: GetRootName
} // class: OutlineTree
