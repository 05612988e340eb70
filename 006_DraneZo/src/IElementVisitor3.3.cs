/// <summary>
/// Visitor with nine Visit overloads: table, row, cell, paragraph, image block, list, link, note
/// and section. C# picks the overload at compile time from the argument's static type.
/// </summary>
internal interface IElementVisitor3
    {
        void Visit(TableElement element);

        void Visit(RowElement element);

        void Visit(CellElement element);

        void Visit(ParagraphElement element);

        void Visit(ImageBlock element);

        void Visit(ListElement element);

        void Visit(LinkElement element);

        void Visit(NoteElement element);

        void Visit(SectionElement element);
    }
