/*
 * Places pages of one or more source documents onto new pages and merges their interactive form
 * data. Imposition (ImposePages with GetBookletOrder) and grids (ArrangePagesGrid,
 * ArrangeDocumentsGrid) all go through DrawPageScaled, which fits a source page into a rectangle
 * and hands off to AddPageAsForm. AddPageAsForm turns the page into a form XObject, draws it with
 * a matrix and uses TransformAnnotations to move the page's annotations with that matrix.
 * MergeAcroField, MergeChildFields, MergeField and RenameDuplicateField copy form-field trees
 * between document roots, tracking field names in a name-to-index map. The open and save helpers
 * use the editor's conversion, optimisation and corrupted-file settings, and record failed inputs
 * in heuy.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using System.IO;
using System.Text;

namespace DraneZo.Facades
{
    public sealed partial class PdfFileEditor : EditorBase
    {
        /// <summary>
        /// Copies every entry of the source page's annotation array (the key read first) into the
        /// destination page's array, creating that array if needed, and moves each copy into
        /// destination space with the given matrix. Pages without that array are left alone. It is
        /// called with the same matrix that AddPageAsForm writes into the page content, so the
        /// annotations land where the drawn form does.
        /// </summary>
        private void TransformAnnotations(Page source, Page destination, IObjectCopier copier, DraneZo.Matrix matrix)
        {
            INamedObjectCollection sourceDictionary = source.EngineObject.AsDictionary();
            INamedObjectCollection destinationDictionary = destination.EngineObject.AsDictionary();
            if (!sourceDictionary.ContainsKey(StringTable.GetString(936621045)))
                return;
            if (!destinationDictionary.ContainsKey(StringTable.GetString(936621045)))
                destinationDictionary.Set(StringTable.GetString(936621045), (IDocumentObject)new DirectPdfArray((INodeBase)destinationDictionary));
            foreach (IDocumentObject annotation in sourceDictionary[StringTable.GetString(936621045)].GetLayout())
            {
                IDocumentObject clone = copier.Copy(annotation);
                destinationDictionary[StringTable.GetString(936621045)].GetLayout().Add(clone);
                // The rectangle is read from the source annotation, not the clone, so the
                // untransformed numbers are used even though the clone's entry is replaced two
                // lines later.
                IItemList3 rectArray = annotation.AsDictionary()[StringTable.GetString(936379853)].GetLayout();
                Rectangle rectangle = new Rectangle(rectArray[0].GetSource().ToDouble(), rectArray[1].GetSource().ToDouble(), rectArray[2].GetSource().ToDouble(), rectArray[3].GetSource().ToDouble(), true);
                rectangle = matrix.Transform(rectangle);
                clone.AsDictionary().Set(StringTable.GetString(936379853), (IDocumentObject)rectangle.ToPdfArray(clone as INodeBase));
                if (clone.AsDictionary().ContainsKey(StringTable.GetString(937213658)))
                {
                    IItemList3 quadPoints = clone.AsDictionary()[StringTable.GetString(937213658)].GetLayout();
                    int index = 0;
                    // Values are read as x,y pairs, and the loop stops before a lone trailing
                    // value. With 8 numbers, indices 0, 2, 4 and 6 are transformed, giving four
                    // points. With 7 numbers, the last one is left as it was.
                    while (index < quadPoints.GetCount() - 1)
                    {
                        Point topRight = new Point(quadPoints[index].GetSource().ToDouble(), quadPoints[index + 1].GetSource().ToDouble());
                        topRight = matrix.Transform(topRight);
                        quadPoints[index] = new PdfNumber(topRight.X);
                        quadPoints[index + 1] = new PdfNumber(topRight.Y);
                        index += 2;
                    }
                }
                // When the clone has this entry, the matrix itself is written into a nested
                // dictionary two levels down, rather than any coordinates being transformed. That
                // path assumes both nested dictionaries exist.
                if (clone.AsDictionary().ContainsKey(StringTable.GetString(936697543)))
                    clone.AsDictionary()[StringTable.GetString(936697543)].AsDictionary()[StringTable.GetString(936799018)].AsDictionary().Set(StringTable.GetString(936505038), (IDocumentObject)matrix.ToPdfArray(clone as INodeBase));
            }
        }

        /// <summary>
        /// Draws a whole source page onto dstPage at (x, y), scaled uniformly, and returns the form
        /// it registered in dstPage's resources. The translation also adds MediaBox.LLX −
        /// CropBox.LLX, and the same for Y. For example, with x = 100, a MediaBox LLX of 0 and a
        /// CropBox LLX of 20, the x offset becomes 80. This shifts the form's origin so that the
        /// crop box's lower-left corner, not the media box's, lands at (x, y).
        /// </summary>
        private XForm AddPageAsForm(
          DraneZo.Page source,
          Document dstDoc,
          Page dstPage,
          double x,
          double y,
          double scale,
          IObjectCopier ctx)
        {
            DraneZo.XForm xform = this.BuildPageForm(source, dstDoc, ctx);
            dstPage.Resources.Forms.Add(xform);
            DraneZo.Rectangle mediaBox = source.MediaBox;
            DraneZo.Rectangle cropBox = source.CropBox;
            DraneZo.Matrix matrix = new DraneZo.Matrix(new double[6]
            {
        scale,
        0.0,
        0.0,
        scale,
        x + (double) mediaBox.LLX - (double) cropBox.LLX,
        y + (double) mediaBox.LLY - (double) cropBox.LLY
            });
            // Annotations are transformed with the same matrix as the content, before the content
            // is written, so that page content and annotations stay aligned.
            this.TransformAnnotations(source, dstPage, ctx, matrix);
            System.Collections.Generic.List<Operator> operatorCollection = new System.Collections.Generic.List<Operator>();
            // The GSave/GRestore pair limits the ConcatenateMatrix to this one Do operator, so
            // later content or further forms placed on the same page are not affected by the scale
            // and offset.
            operatorCollection.Add((Operator)new DraneZo.Operators.GSave());
            operatorCollection.Add((Operator)new DraneZo.Operators.ConcatenateMatrix(matrix));
            operatorCollection.Add((Operator)new DraneZo.Operators.Do(xform.Name));
            operatorCollection.Add((Operator)new DraneZo.Operators.GRestore());
            ContentWriter2 contentWriter = dstPage.GetContentWriter();
            contentWriter.AddOperators(operatorCollection);
            // Commit is needed for the operators to reach the page. ArrangePagesGrid additionally
            // brackets many such calls with BeginUpdate and EndUpdate.
            contentWriter.Commit();
            return xform;
        }

        /// <summary>
        /// Fits source page srcPageNumber (1-based) into dstRect on destination page dstPageNumber.
        /// It keeps the aspect ratio and centres the page in the leftover space. The value −1 used
        /// by GetBookletOrder for blank slots, and any number outside 1..src.Pages.Count, draw
        /// nothing. For example, a 600×600 page in a 300×400 rectangle gets scale min(0.5, 0.667) =
        /// 0.5 and is drawn 300×300. It is offset by (0, 50) from the rectangle's lower-left
        /// corner.
        /// </summary>
        private void DrawPageScaled(
          Document src,
          Document dst,
          int srcPageNumber,
          int dstPageNumber,
          Rectangle dstRect,
          IObjectCopier ctx)
        {
            if (srcPageNumber == -1)
                return;
            int index = srcPageNumber;
            if (index < 1 || index > src.Pages.Count)
                return;
            Page srcPage = src.Pages[index];
            Page dstPage = dst.Pages[dstPageNumber];
            double width = dstRect.Width;
            double height = dstRect.Height;
            double num1 = width / srcPage.Rect.Width;
            double num2 = height / srcPage.Rect.Height;
            double num3 = Math.Min(num1, num2);
            double num4 = srcPage.Rect.Width * num3;
            double num5 = srcPage.Rect.Height * num3;
            double num6 = (width - num4) / 2.0;
            double num7 = (height - num5) / 2.0;
            this.AddPageAsForm(srcPage, dst, dstPage, num6 + dstRect.LLX, num7 + dstRect.LLY, num3, ctx);
        }

        /// <summary>
        /// Builds one destination page per pair position, up to the longer of the two arrays.
        /// leftPages[i] is fitted into the left half of page i+1 and rightPages[i] into the right
        /// half. Indexing dst.Pages[dstPageNumber] right after Add assumes dst starts with no
        /// pages. A single copier, bound to dst's root, is shared by all pages.
        /// </summary>
        private void ImposePages(Document src, Document dst, int[] leftPages, int[] rightPages, double pageWidth, double pageHeight)
        {
            int num = Math.Max(leftPages.Length, rightPages.Length);
            IObjectCopier cloneProvider = this.LoadDocument(dst.EngineDocument.GetRoot());
            cloneProvider.SetPartialCopy(this.heuk);
            for (int dstPageNumber = 1; dstPageNumber <= num; ++dstPageNumber)
            {
                dst.Pages.Add();
                dst.Pages[dstPageNumber].MediaBox = new Rectangle(0.0, 0.0, pageWidth, pageHeight, true);
                if (dstPageNumber <= leftPages.Length)
                    this.DrawPageScaled(src, dst, leftPages[dstPageNumber - 1], dstPageNumber, new Rectangle(0.0, 0.0, pageWidth / 2.0, pageHeight, true), cloneProvider);
                if (dstPageNumber <= rightPages.Length)
                    this.DrawPageScaled(src, dst, rightPages[dstPageNumber - 1], dstPageNumber, new Rectangle(pageWidth / 2.0, 0.0, pageWidth, pageHeight, true), cloneProvider);
            }
        }

        /// <summary>
        /// Returns left and right page numbers for each booklet side. The count is padded up to a
        /// multiple of 4, and any padding position becomes −1, meaning blank. For 6 pages (padded
        /// to 8), the left array is {−1, 2, 6, 4} and the right is {1, −1, 3, 5}. The highest
        /// number counts down while the lowest counts up, and they swap sides on every step.
        /// </summary>
        private int[][] GetBookletOrder(int pagesCount)
        {
            int num1 = pagesCount;
            if (num1 % 4 != 0)
                num1 += 4 - num1 % 4;
            int[] numArray1 = new int[num1 / 2];
            int[] numArray2 = new int[num1 / 2];
            int index1 = 1;
            int num2 = num1;
            int index2;
            for (index2 = 0; index2 < num1 / 2; ++index2)
            {
                if (index2 % 2 == 0)
                {
                    numArray1[index2] = num2 > pagesCount ? -1 : num2;
                    numArray2[index2] = index1;
                }
                else
                {
                    numArray1[index2] = index1;
                    numArray2[index2] = num2 > pagesCount ? -1 : num2;
                }
                ++index1;
                --num2;
            }
            return new int[2][] { numArray1, numArray2 };
        }

        /// <summary>
        /// Places source pages in reading order into a columns × rows grid, starting a new
        /// destination page each time a grid fills. A negative pageWidth or pageHeight is replaced
        /// by the size of the first source page. Cell (col, row) spans x from col·w to (col+1)·w
        /// and y from (rows−row)·h down to (rows−row−1)·h. So row 0 is at the top. With a 2×2 grid
        /// on 600×800, the first cell is x 0–300, y 800–400.
        /// </summary>
        private void ArrangePagesGrid(
          Document src,
          Document dst,
          int columns,
          int rows,
          double pageWidth,
          double pageHeight)
        {
            int num1 = 1;
            int index1 = 0;
            IObjectCopier cloneProvider = this.LoadDocument(dst.EngineDocument.GetRoot());
            cloneProvider.SetPartialCopy(this.OptimizeSize);
            dst.Pages.Add();
            int index2 = 0;
            int num2;
            if (src.Pages.Count > 0)
            {
                Page page = src.Pages[1];
                if (pageWidth < 0.0)
                    pageWidth = page.Rect.Width;
                if (pageHeight < 0.0)
                    pageHeight = page.Rect.Height;
            }
            double width = pageWidth / (double)columns;
            double height = pageHeight / (double)rows;
            // BeginUpdate is called on every destination page before drawing, and pages added
            // inside the loop get it when they are created. This way the finally block's EndUpdate
            // pairs with every BeginUpdate, even if drawing throws.
            foreach (Page page in (IEnumerable<Page>)dst.Pages)
                page.GetContentWriter().BeginUpdate();
            try
            {
                for (num2 = 1; num2 <= src.Pages.Count; ++num2)
                {
                    dst.Pages[num1].Rect = new Rectangle(0.0, 0.0, pageWidth, pageHeight, true);
                    this.DrawPageScaled(src, dst, num2, num1, new Rectangle((double)index1 * width, ((double)rows - (double)index2) * height, (double)(index1 + 1) * width, ((double)rows - (double)index2 - 1.0) * height, true), cloneProvider);
                    ++index1;
                    if (index1 >= columns)
                    {
                        index1 = 0;
                        ++index2;
                        if (index2 >= rows)
                        {
                            index2 = 0;
                            ++num1;
                            // A new page is added only when more source pages remain, so the
                            // output never ends with an empty page. The next iteration then sets
                            // this page's size.
                            if (num2 < src.Pages.Count)
                                dst.Pages.Add().GetContentWriter().BeginUpdate();
                        }
                    }
                }
            }
            finally
            {
                foreach (Page page in (IEnumerable<Page>)dst.Pages)
                    page.GetContentWriter().EndUpdate();
            }
        }

        /// <summary>
        /// Lays the documents side by side (concatHorizontally) or stacked top to bottom. Output
        /// page n combines page n of every document. The output has as many pages as the longest
        /// document. Each slot takes the size of its document's first page. Horizontal pages are
        /// the sum of those widths by the largest height. Vertical pages are the largest width by
        /// the sum of those heights. Each document gets its own copier, all bound to result's root.
        /// </summary>
        private void ArrangeDocumentsGrid(
          System.Collections.Generic.List<Document> docs,
          Document result,
          bool concatHorizontally)
        {
            System.Collections.Generic.List<IObjectCopier> cloneProviderList = new System.Collections.Generic.List<IObjectCopier>();
            int num1 = 0;
            double num2 = 0.0;
            double num3 = 0.0;
            double val2 = 0.0;
            double num4 = 0.0;
            for (int index = 0; index < docs.Count; ++index)
            {
                Document doc = docs[index];
                cloneProviderList.Add(this.LoadDocument(result.EngineDocument.GetRoot()));
                if (num1 < doc.Pages.Count)
                    num1 = doc.Pages.Count;
                if (doc.Pages.Count > 0)
                {
                    Page page = doc.Pages[1];
                    num4 += page.Rect.Width;
                    num3 += page.Rect.Height;
                    if (val2 < page.Rect.Width)
                        val2 = page.Rect.Width;
                    if (num2 < page.Rect.Height)
                        num2 = page.Rect.Height;
                }
            }
            DraneZo.Rectangle rect;
            if (concatHorizontally)
                rect = new DraneZo.Rectangle(0.0, 0.0, num4, num2, true);
            else
                rect = new DraneZo.Rectangle(0.0, 0.0, val2, num3, true);
            for (int dstPageNumber = 1; dstPageNumber <= num1; ++dstPageNumber)
            {
                result.Pages.Add().Rect = rect;
                double num5 = 0.0;
                double y = 0.0;
                if (!concatHorizontally)
                    y = rect.Height;
                // A document with no pages is skipped and takes no slot. A shorter document keeps
                // its slot but stays blank once its pages run out, because DrawPageScaled ignores
                // out-of-range page numbers.
                for (int index = 0; index < docs.Count; ++index)
                {
                    Document doc = docs[index];
                    Page page1 = (Page)null;
                    if (doc.Pages.Count > 0)
                        page1 = doc.Pages[1];
                    else
                        continue;
                    // For vertical stacking, y starts at the page's top and each slot is placed
                    // below the previous one, so the first document ends up at the top.
                    if (!concatHorizontally)
                        y -= page1.Rect.Height;
                    this.DrawPageScaled(doc, result, dstPageNumber, dstPageNumber, new Rectangle(num5, y, num5 + page1.Rect.Width, y + page1.Rect.Height, true), cloneProviderList[index]);
                    if (concatHorizontally)
                        num5 += page1.Rect.Width;
                }
            }
        }

        private Document OpenDocument(string path)
        {
            return new Document(path);
        }

        /// <summary>
        /// The stream overload passes OwnerPassword when one is set. The path overload above never
        /// does.
        /// </summary>
        private Document OpenDocument(Stream stream)
        {
            if (this.OwnerPassword == null)
                return new Document(stream);
            else
                return new Document(stream, this.OwnerPassword);
        }

        /// <summary>
        /// Does nothing unless heug is set. Otherwise it runs Document.Convert with heuf, deleting
        /// objects that fail conversion. If Convert returns false, the bytes it wrote to the memory
        /// stream are kept in heul as ASCII text, and an ArgumentException is thrown. In that case
        /// nothing is saved by the callers below.
        /// </summary>
        private void ApplyConversion(Document doc)
        {
            if (!this.heug)
                return;
            MemoryStream memoryStream = new MemoryStream();
            if (doc.Convert((Stream)memoryStream, this.heuf, DraneZo.ConvertErrorAction.Delete))
                return;
            this.heul = new string(Encoding.ASCII.GetChars(memoryStream.ToArray()));
            throw new ArgumentException(StringTable.GetString(937339524));
        }

        /// <summary>
        /// Same steps as PrepareForSave (conversion, then OptimizeResources when heuk is set), but
        /// writes to a stream.
        /// </summary>
        private void SaveDocument(Document doc, Stream str)
        {
            this.ApplyConversion(doc);
            if (this.heuk)
                doc.OptimizeResources();
            doc.Save(str);
        }

        private void PrepareForSave(Document doc)
        {
            this.ApplyConversion(doc);
            if (!this.heuk)
                return;
            doc.OptimizeResources();
        }

        private void SaveDocument(Document doc, string path)
        {
            this.PrepareForSave(doc);
            doc.Save(path);
        }

        private void SaveInPlace(Document doc)
        {
            this.PrepareForSave(doc);
            doc.Save();
        }

        /// <summary>
        /// Disposes the given streams only when CloseConcatenatedStreams is set. Otherwise the
        /// caller keeps ownership.
        /// </summary>
        private void CloseStreams(Stream[] files)
        {
            if (!this.CloseConcatenatedStreams)
                return;
            foreach (Stream stream in files)
                stream.Dispose();
        }

        private void CloseStream(Stream file)
        {
            if (!this.CloseConcatenatedStreams)
                return;
            file.Dispose();
        }

        /// <summary>
        /// Copies one entry of source into target outright. Then it merges a second sub-dictionary
        /// key by key, creating it on target if it is absent. Entries already present under the
        /// same key in target's sub-dictionary are overwritten by the copied source values.
        /// </summary>
        private void CopyFieldAttributes(INamedObjectCollection source, INamedObjectCollection target, IObjectCopier copier)
        {
            if (source.ContainsKey(StringTable.GetString(936627236)))
                target.Set(StringTable.GetString(936627236), copier.Copy(source[StringTable.GetString(936627236)]));
            if (!source.ContainsKey(StringTable.GetString(936403437)))
                return;
            INamedObjectCollection sourceResources = source[StringTable.GetString(936403437)].AsDictionary();
            INamedObjectCollection targetResources = null;
            if (target.ContainsKey(StringTable.GetString(936403437)))
                targetResources = target[StringTable.GetString(936403437)].AsDictionary();
            if (targetResources == null)
            {
                targetResources = new PdfDictionary((INodeBase)target);
                target.Set(StringTable.GetString(936403437), (IDocumentObject)targetResources);
            }
            foreach (string key in sourceResources.GetKeys())
                targetResources.Set(key, copier.Copy(sourceResources[key]));
        }

        /// <summary>
        /// Adds copies of source entries whose keys target lacks, and never overwrites an entry
        /// that target already has. When both sides hold references under the same key, it recurses
        /// into them. In every other clash, target's value wins.
        /// </summary>
        private void MergeDictionaries(INamedObjectCollection source, INamedObjectCollection target, IObjectCopier copier)
        {
            foreach (string key in source.GetKeys())
            {
                IDocumentObject value = source[key];
                if (!target.ContainsKey(key))
                    target.Add(key, copier.Copy(value));
                else if (value.IsReference() && target[key].IsReference())
                    this.MergeDictionaries(value as INamedObjectCollection, target[key] as INamedObjectCollection, copier);
            }
        }

        /// <summary>
        /// Returns null when the name entry is missing. Otherwise it prefers GetPrefix of the
        /// entry's node and falls back to the text of its text block, or null if neither exists.
        /// </summary>
        private string GetFieldName(INamedObjectCollection field)
        {
            if (!field.ContainsKey(StringTable.GetString(936799434)))
                return (string)null;
            IDocumentNode node = field[StringTable.GetString(936799434)].GetAction();
            ITextBlock textBlock = field[StringTable.GetString(936799434)].GetAttributes();
            return node != null ? node.GetPrefix() : (textBlock != null ? textBlock.GetText() : (string)null);
        }

        /// <summary>
        /// Moving an absent key is a no-op. When the key exists, Set runs before Remove, so the
        /// value is attached to dst before it is detached from src.
        /// </summary>
        private void MoveEntry(INamedObjectCollection src, INamedObjectCollection dst, string key)
        {
            if (!src.ContainsKey(key))
                return;
            dst.Set(key, src[key]);
            src.Remove(key);
        }

        /// <summary>
        /// A dictionary that already has the kids key is returned unchanged. Otherwise a new
        /// indirect parent object is created with the next free object number and a kids array
        /// holding the annotation. Four entries are moved up from the annotation to the parent. The
        /// annotation is then linked back to the parent. The caller has to put the returned parent
        /// where the annotation used to be.
        /// </summary>
        private IContentStream2 WrapAnnotationInForm(IContentStream2 annotation)
        {
            if (annotation.AsDictionary().ContainsKey(StringTable.GetString(936620824)))
                return annotation;
            INamedObjectCollection annotationDictionary = annotation.AsDictionary();
            INamedObjectCollection parentDictionary = new PdfDictionary((INodeBase)annotationDictionary);
            IContentStream2 parent = PdfObjectFactory.CreateIndirect((INodeBase)annotationDictionary, annotationDictionary.GetStyle().GetNextObjectNumber(), 0, (IDocumentObject)parentDictionary);
            DirectPdfArray kids = new DirectPdfArray((INodeBase)annotation);
            kids.Add((IDocumentObject)annotation);
            parentDictionary.Set(StringTable.GetString(936620824), (IDocumentObject)kids);
            this.MoveEntry(annotation.AsDictionary(), parentDictionary, StringTable.GetString(937215086));
            this.MoveEntry(annotation.AsDictionary(), parentDictionary, StringTable.GetString(937167625));
            this.MoveEntry(annotation.AsDictionary(), parentDictionary, StringTable.GetString(936799434));
            this.MoveEntry(annotation.AsDictionary(), parentDictionary, StringTable.GetString(937327464));
            this.ReplaceAppearance(annotation, parent);
            return parent;
        }

        /// <summary>
        /// Strips the entries that belong on the parent from a kid and points the kid at parent.
        /// After WrapAnnotationInForm's MoveEntry calls, three of the removals find nothing, which
        /// is harmless because Remove is called on keys that may be absent.
        /// </summary>
        private void ReplaceAppearance(IContentStream2 kid, IContentStream2 parent)
        {
            INamedObjectCollection kidDictionary = kid.AsDictionary();
            kidDictionary.Remove(StringTable.GetString(937167625));
            kidDictionary.Remove(StringTable.GetString(936799434));
            kidDictionary.Remove(StringTable.GetString(937327464));
            kidDictionary.Remove(StringTable.GetString(936650958));
            kidDictionary.Set(StringTable.GetString(936620655), (IDocumentObject)parent);
        }

        /// <summary>
        /// Adds field to fields, or merges it into an existing field with the same name. A missing
        /// name is treated as the empty string, so all unnamed fields merge together. When merging,
        /// the existing entry is wrapped into a parent if needed and swapped in at the same index,
        /// so the stored index in fieldIndexes stays valid.
        /// </summary>
        private void MergeField(IContentStream2 field, IItemList3 fields, System.Collections.Generic.Dictionary<string, int> fieldIndexes)
        {
            string name = this.GetFieldName(field.AsDictionary());
            if (name == null)
                name = string.Empty;
            int index;
            if (fieldIndexes.TryGetValue(name, out index))
            {
                IContentStream2 existing = fields[index].GetDocument();
                if (!existing.AsDictionary().ContainsKey(StringTable.GetString(936620824)))
                {
                    existing = this.WrapAnnotationInForm(existing);
                    fields.RemoveAt(index);
                    fields.Insert(existing, index);
                }
                // After the wrap above, this check holds. If the incoming field has its own kids
                // array, only its kids are moved under the existing parent. Otherwise the field
                // itself is stripped and attached as a new kid.
                if (existing.AsDictionary().ContainsKey(StringTable.GetString(936620824)))
                {
                    if (field.AsDictionary().ContainsKey(StringTable.GetString(936620824)) && field.AsDictionary()[StringTable.GetString(936620824)].GetLayout() != null)
                    {
                        foreach (IContentStream2 kid in field.AsDictionary()[StringTable.GetString(936620824)].GetLayout())
                            existing.AsDictionary()[StringTable.GetString(936620824)].GetLayout().Add((IDocumentObject)kid);
                    }
                    else
                    {
                        this.ReplaceAppearance(field, existing);
                        existing.AsDictionary()[StringTable.GetString(936620824)].GetLayout().Add((IDocumentObject)field);
                    }
                }
            }
            else
            {
                fields.Add((IDocumentObject)field);
                // The index recorded is that of the just-appended entry. Later fields with this
                // name are merged under it.
                fieldIndexes[name] = fields.GetCount() - 1;
            }
        }

        /// <summary>
        /// Inserts suffix before the last '[' so that a trailing bracket part stays at the end. For
        /// example, "a.b[0]" with "_1" gives "a.b_1[0]". A name without '[' just gets the suffix
        /// appended.
        /// </summary>
        private string AppendSuffix(string newName, string suffix)
        {
            int num = newName.LastIndexOf('[');
            if (num != -1)
            {
                suffix += newName.Substring(num, newName.Length - num);
                newName = newName.Substring(0, num);
            }
            return newName + suffix;
        }

        /// <summary>
        /// Cuts namePath at the last occurrence of the table string. If that string does not occur,
        /// namePath is returned whole.
        /// </summary>
        private string StripSuffix(string namePath)
        {
            string fieldNameCollection = namePath;
            int length = namePath.LastIndexOf(StringTable.GetString(936668592));
            if (length != -1)
                fieldNameCollection = namePath.Substring(0, length);
            return fieldNameCollection;
        }

        /// <summary>
        /// Merges source's form dictionary into target, creating an indirect form object on target
        /// if it has none. A failure reading the source entry is swallowed, and nothing is merged.
        /// One array from the source form is appended, copy by copy, to the target form's array
        /// (created if absent). The fields array, if present, is handed to MergeChildFields.
        /// </summary>
        private void MergeAcroField(
          INamedObjectCollection source,
          INamedObjectCollection target,
          IObjectCopier copier,
          DefaultDictionary<string, string> renamedFields,
          System.Collections.Generic.Dictionary<string, int> fieldIndexes)
        {
            if (!source.ContainsKey(StringTable.GetString(936627649)))
                return;
            INodeBase owner = target;
            INamedObjectCollection sourceForm = null;
            try
            {
                sourceForm = source.AsDictionary()[StringTable.GetString(936627649)].AsDictionary();
            }
            catch (Exception)
            {
                return;
            }
            if (sourceForm == null)
                return;
            if (!target.ContainsKey(StringTable.GetString(936627649)))
            {
                INamedObjectCollection newForm = new PdfDictionary(owner);
                IContentStream2 formObject = PdfObjectFactory.CreateIndirect(owner, owner.GetStyle().GetNextObjectNumber(), 0, (IDocumentObject)newForm);
                target.Set(StringTable.GetString(936627649), (IDocumentObject)formObject);
            }
            IContentStream2 targetForm = target.AsDictionary()[StringTable.GetString(936627649)].GetDocument();
            if (sourceForm.ContainsKey(StringTable.GetString(937211890)) && sourceForm[StringTable.GetString(937211890)].GetLayout() != null)
            {
                IItemList3 sourceArray = sourceForm[StringTable.GetString(937211890)].GetLayout();
                if (!targetForm.AsDictionary().ContainsKey(StringTable.GetString(937211890)) || targetForm.AsDictionary()[StringTable.GetString(937211890)].GetLayout() == null)
                {
                    IItemList3 newArray = new DirectPdfArray((INodeBase)targetForm);
                    targetForm.AsDictionary().Set(StringTable.GetString(937211890), (IDocumentObject)newArray);
                }
                IItemList3 targetArray = targetForm.AsDictionary()[StringTable.GetString(937211890)].GetLayout();
                foreach (IDocumentObject item in sourceArray)
                    targetArray.Add(copier.Copy(item));
            }
            if (sourceForm.AsDictionary().ContainsKey(StringTable.GetString(937260652)))
            {
                IItemList3 sourceFields = sourceForm.AsDictionary()[StringTable.GetString(937260652)].GetLayout();
                if (sourceFields != null)
                    this.MergeChildFields(copier, renamedFields, fieldIndexes, owner, sourceForm, targetForm, sourceFields);
            }
        }

        /// <summary>
        /// Copies each source field into targetForm's fields array, one at a time, in source order,
        /// each through MergeField. Entries without a dictionary are skipped. With
        /// KeepFieldsUnique, a copy is renamed before merging. That gives it a new name, so it is
        /// added as a separate field instead of being merged under an existing one with the same
        /// name.
        /// </summary>
        private void MergeChildFields(
          IObjectCopier copier,
          DefaultDictionary<string, string> renamedFields,
          System.Collections.Generic.Dictionary<string, int> fieldIndexes,
          INodeBase owner,
          INamedObjectCollection sourceForm,
          IContentStream2 targetForm,
          IItemList3 sourceFields)
        {
            if (!targetForm.AsDictionary().ContainsKey(StringTable.GetString(937260652)))
                targetForm.AsDictionary().Set(StringTable.GetString(937260652), (IDocumentObject)new DirectPdfArray(owner));
            IItemList3 targetFields = targetForm.AsDictionary()[StringTable.GetString(937260652)].GetLayout();
            foreach (IDocumentObject field in sourceFields)
            {
                if (field.AsDictionary() == null)
                    continue;
                string fieldName = this.GetFieldName(field.AsDictionary());
                IDocumentObject copy = copier.Copy(field);
                INamedObjectCollection copyDictionary = copy.AsDictionary();
                if (fieldName != null && this.KeepFieldsUnique)
                    this.RenameDuplicateField(renamedFields, fieldIndexes, owner, fieldName, copyDictionary);
                this.MergeField(copy.GetDocument(), targetFields, fieldIndexes);
            }
            // Resources are merged with MergeDictionaries, so the target form's existing entries
            // are kept.
            INamedObjectCollection sourceResources = null;
            if (sourceForm.ContainsKey(StringTable.GetString(937168086)))
                sourceResources = sourceForm[StringTable.GetString(937168086)].AsDictionary();
            if (sourceResources != null)
            {
                if (!targetForm.AsDictionary().ContainsKey(StringTable.GetString(937168086)))
                    targetForm.AsDictionary().Set(StringTable.GetString(937168086), (IDocumentObject)new PdfDictionary(owner));
                INamedObjectCollection targetResources = targetForm.AsDictionary()[StringTable.GetString(937168086)].AsDictionary();
                this.MergeDictionaries(sourceResources, targetResources, copier);
            }
            // Remaining form-level keys are copied only where targetForm has none, and one key is
            // always excluded. The arrays handled above already exist on the target, so they are
            // not replaced here.
            foreach (string key in sourceForm.GetKeys())
            {
                if (key != StringTable.GetString(937326355) && !targetForm.AsDictionary().ContainsKey(key))
                    targetForm.AsDictionary().Set(key, copier.Copy(sourceForm[key]));
            }
        }

        /// <summary>
        /// Finds the first free name by trying numbered suffixes in turn. When UniqueSuffix
        /// contains the placeholder string, the counter replaces that placeholder. Otherwise the
        /// bare counter is used. For example, with no UniqueSuffix and "name" and "name1" taken,
        /// the result is "name2". A name that is free from the start leaves the field unchanged.
        /// Otherwise the new name is written into kid, and renamedFields maps the old name to
        /// StripSuffix of the new one.
        /// </summary>
        private void RenameDuplicateField(
          DefaultDictionary<string, string> renamedFields,
          System.Collections.Generic.Dictionary<string, int> allFieldsWithPage,
          INodeBase owner,
          string firstFieldName,
          INamedObjectCollection kid)
        {
            int num = 0;
            string newName = firstFieldName;
            while (allFieldsWithPage.ContainsKey(newName))
            {
                string suffix = this.UniqueSuffix;
                ++num;
                if (suffix == null || suffix.IndexOf(StringTable.GetString(937334420)) == -1)
                    suffix = (string)null;
                suffix = suffix != null ? suffix.Replace(StringTable.GetString(937334420), num.ToString()) : num.ToString();
                newName = this.AppendSuffix(firstFieldName, suffix);
            }
            if (newName == null || firstFieldName == null || firstFieldName.Equals(newName))
                return;
            kid.Set(StringTable.GetString(936799434), (IDocumentObject)new PdfString(owner, newName));
            renamedFields[firstFieldName] = this.StripSuffix(newName);
        }

        /// <summary>
        /// Returns false and hands back the exception instead of throwing. In
        /// ConcatenateIgnoringCorrupted mode it first copies the pages into a document with
        /// IgnoreCorruptedObjects off and saves the original into a CountingStream. It then reopens
        /// the file, so the caller gets a freshly loaded document. Any exception raised during
        /// these extra steps also makes the file count as failed.
        /// </summary>
        private bool TryOpenDocument(
          string fileName,
          out Document doc,
          out System.Exception exception)
        {
            doc = (Document)null;
            exception = (System.Exception)null;
            try
            {
                Document document = new Document(fileName);
                if (this.CorruptedFileAction == PdfFileEditor.ConcatenateCorruptedFileAction.ConcatenateIgnoringCorrupted)
                {
                    PdfFileEditor.CountingStream countingStream = new PdfFileEditor.CountingStream();
                    Document document1 = new Document();
                    document1.IgnoreCorruptedObjects = false;
                    document1.Pages.Add((ICollection<Page>)document.Pages);
                    document.Save((Stream)countingStream);
                    document1.Dispose();
                    document.Dispose();
                    document = new Document(fileName);
                }
                doc = document;
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// Opens one file, lazily creating heuy. On failure it throws in ThrowException mode, with
        /// a 1-based file number in the message. In any other mode it records the 0-based index and
        /// exception in heuy and returns null, so callers must check for null.
        /// </summary>
        private Document OpenOrSkip(string[] fileNames, int i)
        {
            if (this.heuy == null)
                this.heuy = new List<PdfFileEditor.CorruptedItem>();
            Document doc;
            System.Exception exception;
            if (this.TryOpenDocument(fileNames[i], out doc, out exception))
                return doc;
            if (this.CorruptedFileAction == PdfFileEditor.ConcatenateCorruptedFileAction.ThrowException)
                throw new ArgumentException(string.Format(StringTable.GetString(937334786), (object)(i + 1)), exception);
            this.heuy.Add(new PdfFileEditor.CorruptedItem(i, exception));
            return (Document)null;
        }

        private Document[] OpenDocuments(string[] fileNames)
        {
            // heuy is reset first, so after the call it is null when every file opened. When it is
            // not null, it lists only this call's failures. The returned array skips failed files,
            // so its positions can differ from fileNames. Each heuy index refers to the position
            // in fileNames.
            this.heuy = (System.Collections.Generic.List<PdfFileEditor.CorruptedItem>)null;
            List<Document> documentList = new List<Document>();
            for (int i = 0; i < fileNames.Length; ++i)
            {
                Document doc;
                System.Exception exception;
                if (this.TryOpenDocument(fileNames[i], out doc, out exception))
                {
                    documentList.Add(doc);
                }
                else
                {
                    if (this.CorruptedFileAction == PdfFileEditor.ConcatenateCorruptedFileAction.ThrowException)
                        throw new ArgumentException(string.Format(StringTable.GetString(937334786), (object)(i + 1)), exception);
                    if (this.heuy == null)
                        this.heuy = new System.Collections.Generic.List<PdfFileEditor.CorruptedItem>();
                    this.heuy.Add(new PdfFileEditor.CorruptedItem(i, exception));
                }
            }
            return documentList.ToArray();
        }

        /// <summary>
        /// Stream version of the method above. It has the same reset of heuy, the same skipping and
        /// recording of failures, and the same optional re-check in ConcatenateIgnoringCorrupted
        /// mode. The error message is built by concatenating a 1-based stream number.
        /// </summary>
        private Document[] OpenDocuments(Stream[] files)
        {
            this.heuy = (System.Collections.Generic.List<PdfFileEditor.CorruptedItem>)null;
            int index;
            List<Document> documentList;
            Document item;
            documentList = new List<Document>();
            for (index = 0; index < files.Length; ++index)
            {
                try
                {
                    item = new Document(files[index]);
                    if (this.CorruptedFileAction == PdfFileEditor.ConcatenateCorruptedFileAction.ConcatenateIgnoringCorrupted)
                    {
                        PdfFileEditor.CountingStream countingStream = new PdfFileEditor.CountingStream();
                        Document document = new Document();
                        document.IgnoreCorruptedObjects = false;
                        document.Pages.Add((ICollection<Page>)item.Pages);
                        item.Save((Stream)countingStream);
                        // The document is loaded a second time from the same stream after the
                        // check, and that second load is what gets returned.
                        item = new Document(files[index]);
                    }
                    if (item != null)
                        documentList.Add(item);
                }
                catch (System.Exception ex)
                {
                    if (this.CorruptedFileAction == PdfFileEditor.ConcatenateCorruptedFileAction.ThrowException)
                        throw new ArgumentException(StringTable.GetString(937335242) + (index + 1).ToString(), ex);
                    if (this.heuy == null)
                        this.heuy = new System.Collections.Generic.List<PdfFileEditor.CorruptedItem>();
                    this.heuy.Add(new PdfFileEditor.CorruptedItem(index, ex));
                }
            }
            return documentList.ToArray();
        }
    }
}
