namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Base for table elements that hold rows. CreateTR is virtual so derived collections can
    /// change how rows are made.
    /// </summary>
    public abstract class TableRowCollectionElement : TableChildElement
    {
        /// <summary>
        /// Создает новый элемент таблицы строки.
        /// </summary>
        /// <returns>Новый экземпляр элемента строки таблицы, добавленный к коллекции дочерних элементов этого.</returns>
        /// <example>
		/// <code>
		/// DraneZo.LogicalStructure.TableElement tableElement = new DraneZo.LogicalStructure.TableElement();
		/// 
		/// DraneZo.LogicalStructure.TableTHTBODYElement tHTBODYElement = tableElement.CreateTHTBODY();
		/// 
		/// DraneZo.LogicalStructure.TableTRElement tRElement = tHTBODYElement.CreateTR();
		/// 
		/// DraneZo.LogicalStructure.TableTDElement tDElement1 = tRElement.CreateTD();
		/// 
		/// DraneZo.LogicalStructure.TableTDElement tDElement2 = tRElement.CreateTD();
		/// 
		/// tableElement.ColumnsWidth = "30% 70%";
		/// 
		/// tDElement1.Alignment = HorizontalAlignment.Center;
		/// tDElement1.BackgroundColor = DraneZo.Color.Gray;
		/// 
		/// DraneZo.Text.TextFragment text1 = new DraneZo.Text.TextFragment("Column1-Cell1");
		/// text1.TextState.ForegroundColor = DraneZo.Color.White;
		/// tDElement1.SetText(text1.Text);
		/// tDElement2.SetText("Column2-Cell1");
		/// 
		/// DraneZo.LogicalStructure.TableTDElement tDElement3 = tRElement.CreateTD();
		/// 
		/// tDElement3.SetText("Column1-Cell2");
		/// 
		/// DraneZo.LogicalStructure.TableTDElement tDElement4 = tRElement.CreateTD();
		/// 
		/// tDElement4.SetText("Column2-Cell2");
		/// 
		/// DraneZo.LogicalStructure.TableTDElement tDElement5 = tRElement.CreateTD();
		/// 
		/// tDElement5.SetText("From first row");
		/// 
		/// DraneZo.LogicalStructure.TableTRElement tRElement2 = tHTBODYElement.CreateTR();
		/// 
		/// DraneZo.LogicalStructure.TableTDElement tDElement6 = tRElement2.CreateTD();
		/// 
		/// tDElement6.SetText("From second row");
		/// 
		/// DraneZo.LogicalStructure.TableTDElement tDElement7 = tRElement2.CreateTD();
		/// 
		/// tDElement7.SetText("Column2-Cell3");
		/// 
		/// DraneZo.LogicalStructure.TableTDElement tDElement8 = tRElement2.CreateTD();
		/// 
		/// tDElement8.SetText("Column1-Cell4");
		/// 
		/// DraneZo.LogicalStructure.TableTDElement tDElement9 = tRElement2.CreateTD();
		/// 
		/// tDElement9.SetText("Column2-Cell4");
		/// </code>
		/// </example>
		/// <remarks>Если никаких `TableTBODYElement` построить с помощью <see cref="M:DraneZo.LogicalStructure.TableElement.CreateTBODY" />
		/// Экземпляр `TableTHTBODYElement` будет помещен в результирующую таблицу.</remarks>
		/// <remarks>Если никаких `TableTHTBODYElement` строится с помощью <see cref="M:DraneZo.LogicalStructure.TableElement.CreateTHTBODY" />
		/// Когда элемент таблицы перейдет на страницу, экземпляр `TableTBODYElement`.</remarks>
        public virtual TableTRElement CreateTR()
        {
            // The row is created by the owning document, so it belongs to the same document as
            // this collection before it is appended.
            TableTRElement childElement = GetDocument().CreateTableTRElement();
            // The `as` cast yields null instead of throwing if AppendChild returns something other
            // than a TableTRElement.
            return AppendChild(childElement, true) as TableTRElement;
        }
    }
}
