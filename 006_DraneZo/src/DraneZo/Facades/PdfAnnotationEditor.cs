using System;
using System.Collections.Generic;
using System.IO;
using DraneZo;
using DraneZo.Annotations;

using drawer = System.Drawing;

// ReSharper disable once CheckNamespace
namespace DraneZo.Facades
{
    /// <summary>
    /// Represents the PdfAnnotationEditor class.
    /// </summary>
    public sealed class PdfAnnotationEditor : SaveableFacade
    {
        /// <summary>
        /// Gets the array annot Type.
        /// </summary>
        /// <returns>Returns the array annot Type.</returns>
        private int[] GetArrayAnnotType()
        {
            // Snapshot of the annotation count per page, with index 0 for page 1. Import methods
            // take it before reading so the type filter later applies only to annotations added by
            // the import.
            var g = new int[base.Document.Pages.Count];
            int i = 0;

            foreach (Page x in this.Document.Pages)
            {
                g[i++] = x.Annotations.Count;
            }
            return g;
        }

        /// <summary>
        /// Removes the annotations added after the recorded counts whose type is not in the target list.
        /// </summary>
        /// <param name="TResult">list of annotations number</param>
        /// <param name="annotTypes">list of target annotations type</param>
        /// <return>none</return> 
        private void RemoveAnnotationsType(int[] TResult, AnnotationType[] annotTypes)
        {
            // TResult needs one entry per page, with entry 0 for page 1, and must come from the
            // same document before any pages were removed. A page whose count is at or below its
            // entry is left untouched.
            int annotationNum;
            for (int pageNum = 1; pageNum <= base.Document.Pages.Count; pageNum++)
            {
                var thePage = base.Document.Pages[pageNum];
                // Walks from the last annotation down to just above the recorded count, so only
                // annotations added after the snapshot are tested. Going backwards keeps deletions
                // from shifting the 1-based indexes still to be visited. If annotTypes is empty,
                // every added annotation is deleted.
                for (annotationNum = thePage.Annotations.Count; annotationNum > TResult[pageNum - 1]; annotationNum--)
                {
                    var annotToCompare = thePage.Annotations[annotationNum];
                    bool flag = true;
                    foreach (AnnotationType annotType in annotTypes)
                    {
                        if (annotToCompare.AnnotationType == annotType)
                        {
                            flag = false;
                            break;
                        }
                    }
                    if (flag)
                    {
                        thePage.Annotations.Delete(annotToCompare);
                    }
                }
            }
        }

        private void RemoveAnnotationsType(int start, int end, AnnotationType[] annotTypes)
        {
            // A zero baseline makes every annotation on pages start to end a candidate, so this
            // deletes the annotations of other types there from the document itself, not only
            // from a copy. A baseline of int.MaxValue leaves the other pages untouched.
            int[] arrayAnnotType = new int[base.Document.Pages.Count];
            for (int i = 0; i < arrayAnnotType.Length; i++)
            {
                if (i + 1 < start || i + 1 > end)
                {
                    arrayAnnotType[i] = int.MaxValue;
                }
            }
            this.RemoveAnnotationsType(arrayAnnotType, annotTypes);
        }

        private static AnnotationType[] GetAnnotTypeOfArray(string[] annotTypes)
        {
            int num = 0;
            var array = new AnnotationType[annotTypes.Length];
            foreach (string text in annotTypes)
            {
                // Enum.Parse is case-sensitive here and throws ArgumentException for a name that
                // is not an AnnotationType member, before anything is removed or extracted. An
                // empty input gives an empty array.
                array[num++] = (AnnotationType)Enum.Parse(typeof(AnnotationType), text);
            }

            return array;
        }

        /// <summary>
        /// Import Annotations from XFDF format file.
        /// </summary>
        /// <param name="xfdfFile">The XFDF file to import.</param>
        public void ImportAnnotationsFromXfdf(string xfdfFile)
        {
            AssertDocument();
            this.Document.RemovePdfaCompliance();

            using (Stream xfdf = File.OpenRead(xfdfFile))
            {
                XfdfReader.ReadAnnotations(xfdf, this.Document);
            }
            this.Document.RefreshAnnotations();
        }


        /// <summary>
        /// Import Annotations from FDF format file.
        /// </summary>
        /// <param name="fdfFile">The FDF file to import.</param>
        public void ImportAnnotationsFromFdf(string fdfFile)
        {
            this.AssertDocument();
            this.Document.RemovePdfaCompliance();

            using (Stream fdf = File.OpenRead(fdfFile))
            {
                FdfReader.ReadAnnotations(fdf, this.Document);
            }
            this.Document.RefreshAnnotations();
        }

        /// <summary>
        /// Import Annotations from XFDF format file.
        /// </summary>
        /// <param name="xfdfFile">The XFDF file to import.</param>
        [Obsolete("Method is obsolete, please use ImportAnnotationsFromXfdf instead")]
        public void ImportAnnotationFromXfdf(string xfdfFile)
        {
            this.ImportAnnotationsFromXfdf(xfdfFile);
        }

        /// <summary>
        /// Import Annotations from XFDF format file.
        /// </summary>
        /// <param name="xfdfFile">The XFDF file to import.</param>
        /// <param name="annotType">The annotations type to import.</param>
        public void ImportAnnotationFromXfdf(string xfdfFile, AnnotationType[] annotType)
        {
            AssertDocument();
            // Taken before reading so that annotations already in the document are never removed
            // by the type filter.
            int[] arrayAnnotType = GetArrayAnnotType();
            using (Stream xfdf = File.OpenRead(xfdfFile))
            {
                XfdfReader.ReadAnnotations(xfdf, this.Document);
            }
            this.RemoveAnnotationsType(arrayAnnotType, annotType);
            this.Document.RefreshAnnotations();
        }

        public void ImportAnnotationFromXfdf(Stream xfdfStream, AnnotationType[] annotType)
        {
            AssertDocument();
            int[] arrayAnnotType = GetArrayAnnotType();
            XfdfReader.ReadAnnotations(xfdfStream, this.Document);
            this.RemoveAnnotationsType(arrayAnnotType, annotType);
            this.Document.RefreshAnnotations();
        }


        public void ImportAnnotationsFromXfdf(Stream xfdfStream)
        {
            AssertDocument();
            XfdfReader.ReadAnnotations(xfdfStream, this.Document);
            this.Document.RefreshAnnotations();
        }

        /// <summary>
        /// Import Annotations from XFDF format file.
        /// </summary>
        /// <param name="xfdfFile">The xfdf file.</param>
        [Obsolete("Method is obsolete, please use ImportAnnotationsFromXfdf instead")]
        public void ImportAnnotationFromXfdf(Stream xfdfFile)
        {
            ImportAnnotationsFromXfdf(xfdfFile);
        }

        /// <summary>
        /// Import Annotations from other PDF documents.
        /// </summary>
        /// <param name="annotFile">The PDF file list.</param>
        /// <param name="annotType">The annotations type list to import.</param>
        public void ImportAnnotations(string[] annotFile, AnnotationType[] annotType)
        {
            AssertDocument();
            // The baseline is taken once, before any source is read. After each source the filter
            // runs over everything added since then, including annotations already kept from
            // earlier sources, which pass the filter again unchanged.
            int[] arrayAnnotType = GetArrayAnnotType();
            foreach (string sourceFile in annotFile)
            {
                using (Stream sourceStream = File.OpenRead(sourceFile))
                {
                    using (Stream xfdfStream = new MemoryStream())
                    {
                        // Each source document is turned into XFDF in memory and read back, so all
                        // four import paths go through the same XFDF reader.
                        XfdfWriter.WriteAnnotations(xfdfStream, new Document(sourceStream));
                        // The writer leaves the position at the end of the stream. Without
                        // rewinding, the reader would start at the end and import nothing.
                        xfdfStream.Seek(0, SeekOrigin.Begin);
                        XfdfReader.ReadAnnotations(xfdfStream, this.Document);
                        this.RemoveAnnotationsType(arrayAnnotType, annotType);
                    }
                }
            }
            this.Document.RefreshAnnotations();
        }

        /// <summary>
        /// Import Annotations from other PDF documents.
        /// </summary>
        /// <param name="annotFile">The PDF file list.</param>
        public void ImportAnnotations(string[] annotFile)
        {
            AssertDocument();
            foreach (string sourceFile in annotFile)
            {
                using (Stream xfdfStream = new MemoryStream())
                {
                    XfdfWriter.WriteAnnotations(xfdfStream, new Document(sourceFile));
                    xfdfStream.Seek(0, SeekOrigin.Begin);
                    XfdfReader.ReadAnnotations(xfdfStream, this.Document);
                }
            }
            this.Document.RefreshAnnotations();
        }

        /// <summary>
        /// Import Annotations from other PDF documents.
        /// </summary>
        /// <param name="annotFileStream">The PDF document streams.</param>
        /// <param name="annotType">The annotations type list to import.</param>
        public void ImportAnnotations(Stream[] annotFileStream, AnnotationType[] annotType)
        {
            AssertDocument();
            int[] arrayAnnotType = GetArrayAnnotType();
            foreach (Stream sourceStream in annotFileStream)
            {
                using (Stream xfdfStream = new MemoryStream())
                {
                    XfdfWriter.WriteAnnotations(xfdfStream, new Document(sourceStream));
                    xfdfStream.Seek(0, SeekOrigin.Begin);
                    XfdfReader.ReadAnnotations(xfdfStream, this.Document);
                    this.RemoveAnnotationsType(arrayAnnotType, annotType);
                }
            }
            this.Document.RefreshAnnotations();
        }

        /// <summary>
        /// Import Annotations from other PDF documents.
        /// </summary>
        /// <param name="annotFileStream">The PDF document streams.</param>
        public void ImportAnnotations(Stream[] annotFileStream)
        {
            AssertDocument();
            foreach (Stream sourceStream in annotFileStream)
            {
                using (Stream xfdfStream = new MemoryStream())
                {
                    XfdfWriter.WriteAnnotations(xfdfStream, new Document(sourceStream));
                    xfdfStream.Seek(0, SeekOrigin.Begin);
                    XfdfReader.ReadAnnotations(xfdfStream, this.Document);
                }
            }
            this.Document.RefreshAnnotations();
        }

        /// <summary>
        /// This method is used to modify annotations with a specific type within a certain page range(start to end) 
        /// in the document using attributes from a given annotation.
        /// </summary>
        /// <param name="start">The page start number</param>
        /// <param name="end">The page end number</param>
        /// <param name="annotType">The target annotations type Enum.</param>
        /// <param name="annotation">The annotation attributes</param>
        [Obsolete("Use ModifyAnnotations(int start, int end, Annotation annotation) instead.")]
        public void ModifyAnnotations(int start, int end, Enum annotType, Annotation annotation)
        {
            ModifyAnnotations(start, end, annotation);
        }

        /// <summary>
        /// Modify annotations in a certain page range(start to end). 
        /// </summary>
        /// <param name="start">The page start number</param>
        /// <param name="end">The page end number</param>
        /// <param name="srcAuthor">The original annotations author.</param>
        /// <param name="desAuthor">The new annotations author.</param>
        public void ModifyAnnotationsAuthor(int start, int end, string srcAuthor, string desAuthor)
        {
            Annotation annotation = null;
            // Pages are 1-based and the range includes both ends. Only authored annotations whose
            // Title equals srcAuthor exactly (ordinal, case-sensitive) are changed. A null
            // srcAuthor matches annotations whose Title is null.
            for (int pageNum = start; pageNum <= end; pageNum++)
            {
                foreach (Annotation polygonAnnotation in this.Document.Pages[pageNum].Annotations)
                {
                    annotation = polygonAnnotation;
                    if (annotation is Annotation.AuthoredAnnotation)
                    {
                        if (((Annotation.AuthoredAnnotation)annotation).Title == srcAuthor)
                        {
                            ((Annotation.AuthoredAnnotation)annotation).Title = desAuthor;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flattening annotations.
        /// </summary>
        public void FlatteningAnnotations()
        {
            this.AssertDocument();
            this.Document.Flatten();
        }

        /// <summary>
        /// Flattening annotations.
        /// </summary>
        public void FlatteningAnnotations(DraneZo.Forms.Form.FlattenSettings flattenSettings)
        {
            this.AssertDocument();
            this.Document.Flatten(flattenSettings);
        }

        /// <summary>
        /// Flattening annotations.
        /// </summary>
        /// <param name="start">The page start number</param>
        /// <param name="end">The page end number</param>
        /// <param name="annotType">The annotations type list.</param>
        public void FlatteningAnnotations(int start, int end, AnnotationType[] annotType)
        {
            // Matches are gathered into a separate list first, so changes that flattening makes to
            // a page's annotation collection do not disturb this loop.
            IList<Annotation> annotationList = this.ExtractAnnotations(start, end, annotType);
            foreach (Annotation annotation in annotationList)
            {
                annotation.Flatten();
            }
        }

        /// <summary>
        /// Delete all Annotations in PDF file
        /// </summary>
        public void DeleteAnnotations()
        {
            this.AssertDocument();
            foreach (Page myPage in this.Document.Pages)
            {
                myPage.Annotations.Delete();
            }
        }

        /// <summary>
        /// Delete all Annotations with a specific type in PDF file
        /// </summary>
        /// <param name="annotType">The target annotations type string.</param>
        public void DeleteAnnotations(string annotType)
        {
            int i;
            this.AssertDocument();
            // An unknown type name throws here, before any annotation is deleted.
            AnnotationType targetType = (AnnotationType)Enum.Parse(typeof(AnnotationType), annotType);
            foreach (DraneZo.Page page in this.Document.Pages)
            {
                // Counts down from the last 1-based index so a deletion does not move the
                // annotations still to be checked.
                for (i = page.Annotations.Count; i >= 1; i--)
                {
                    Annotation annotation = page.Annotations[i];
                    if (annotation.AnnotationType == targetType)
                    {
                        page.Annotations.Delete(annotation);
                    }
                }
            }
        }

        /// <summary>
        /// Delete all Annotations with a specific name in PDF file
        /// </summary>
        /// <param name="annotName">The target annotations name string.</param>
        public void DeleteAnnotation(string annotName)
        {
            this.AssertDocument();
            foreach (DraneZo.Page page in this.Document.Pages)
            {
                foreach (Annotation annotation in page.Annotations)
                {
                    // Only the first annotation with this name, in page order, is deleted.
                    // Returning right after Delete also stops the enumeration before it can go on
                    // over the changed collection.
                    if (annotation.Name == annotName)
                    {
                        page.Annotations.Delete(annotation);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Export Annotations to XFDF format file.
        /// </summary>
        /// <param name="xmlOutputStream">The output XFDF format file.</param>
        /// <param name="start">The page start number.</param>
        /// <param name="end">The page end number.</param>
        /// <param name="annotTypes">An array that represents the annotations type list Using string.</param>
        public void ExportAnnotationsXfdf(Stream xmlOutputStream, int start, int end, string[] annotTypes)
        {
            this.AssertDocument();
            // The filter removes the other annotation types on pages start to end from this
            // document before writing, so they are gone from the document afterwards as well as
            // from the XFDF output. Pages outside the range are left as they are and not written.
            this.RemoveAnnotationsType(start, end, GetAnnotTypeOfArray(annotTypes));
            XfdfWriter.WriteAnnotations(xmlOutputStream, this.Document, start, end);
        }

        /// <summary>
        /// Export Annotations to XFDF format file.
        /// </summary>
        /// <param name="xmlOutputStream">The output XFDF format file.</param>
        /// <param name="start">The page start number.</param>
        /// <param name="end">The page end number.</param>
        /// <param name="annotTypes">An array that represents the annotations type list.</param>
        public void ExportAnnotationsXfdf(Stream xmlOutputStream, int start, int end, AnnotationType[] annotTypes)
        {
            this.AssertDocument();
            this.RemoveAnnotationsType(start, end, annotTypes);
            XfdfWriter.WriteAnnotations(xmlOutputStream, this.Document, start, end);
        }

        /// <summary>
        /// Export Annotations to XFDF format file.
        /// </summary>
        /// <param name="xmlOutputStream">The output XFDF format file.</param>
        public void ExportAnnotationsToXfdf(Stream xmlOutputStream)
        {
            this.AssertDocument();
            XfdfWriter.WriteAnnotations(xmlOutputStream, this.Document);
        }

        /// <summary>
        /// Extracts annotations with the specified range and list defined by annotation type name.
        /// </summary>
        /// <param name="start">index of start page</param>
        /// <param name="end">index of end page</param>
        /// <param name="annotTypes">annotation types names in the list</param>
        /// <returns>The matching annotations.</returns>
        public IList<Annotation> ExtractAnnotations(int start, int end, string[] annotTypes)
        {
            return this.ExtractAnnotations(start, end, GetAnnotTypeOfArray(annotTypes));
        }

        /// <summary>
        /// Extracts annotations with the specified range and list defined by annotation type enum.
        /// </summary>
        /// <param name="start">index of start page</param>
        /// <param name="end">index of end page</param>
        /// <param name="annotTypes">annotation types enums in the list</param>
        /// <returns>The matching annotations.</returns>
        public IList<Annotation> ExtractAnnotations(int start, int end, AnnotationType[] annotTypes)
        {
            this.AssertDocument();
            int pageNum;
            System.Collections.Generic.List<Annotation> annots = new System.Collections.Generic.List<Annotation>();
            // Page numbers are 1-based and both start and end are included. Results come page by
            // page, in each page's collection order.
            for (pageNum = start; pageNum <= end; pageNum++)
            {
                foreach (Annotation annotation in this.Document.Pages[pageNum].Annotations)
                {
                    foreach (AnnotationType annotType in annotTypes)
                    {
                        if (annotation.AnnotationType == annotType)
                        {
                            annots.Add(annotation);
                            // The break keeps an annotation from being added twice when its type
                            // appears more than once in annotTypes.
                            break;
                        }
                    }
                }
            }
            return annots;
        }

        /// <summary>
        /// This method is used to modify annotations with a specific type within a certain page range(start to end) 
        /// in the document using attributes from a given annotation.
        /// </summary>
        /// <param name="start">start index of pages needed to be extracted.</param>
        /// <param name="end">end index of the pages needed to be extracted.</param>
        /// <param name="annotation">The annotation attributes.</param>
        public void ModifyAnnotations(int start, int end, Annotation annotation)
        {
            this.AssertDocument();
            // Only annotations of exactly the template's type are changed.
            AnnotationType annotType = annotation.AnnotationType;
            for (int pageNum = start; pageNum <= end; pageNum++)
            {
                foreach (Annotation eachAnnotation in this.Document.Pages[pageNum].Annotations)
                {
                    if (eachAnnotation.AnnotationType == annotType)
                    {
                        // Modified, Color and Contents are always copied, including null values.
                        // Title, Subject and Open are copied only when both the template and the
                        // target are of the kind that carries them.
                        eachAnnotation.Modified = annotation.Modified;
                        eachAnnotation.Color = annotation.Color;
                        eachAnnotation.Contents = annotation.Contents;
                        if (annotation is Annotation.AuthoredAnnotation && (eachAnnotation is Annotation.AuthoredAnnotation))
                        {
                            ((Annotation.AuthoredAnnotation)eachAnnotation).Title = ((Annotation.AuthoredAnnotation)annotation).Title;
                        }
                        if (annotation is MarkupAnnotation && (eachAnnotation is MarkupAnnotation))
                        {
                            ((MarkupAnnotation)eachAnnotation).Subject = ((MarkupAnnotation)annotation).Subject;
                        }
                        if (annotation is TextAnnotation && (eachAnnotation is TextAnnotation))
                        {
                            ((TextAnnotation)eachAnnotation).Open = ((TextAnnotation)annotation).Open;
                        }
                    }
                }
            }
        }
        public void RedactArea(int pageIndex, Rectangle rect, drawer.Color color)
        {
            // EndOperation sits in the finally block so every BeginOperation is paired, even when
            // AssertDocument throws or pageIndex is out of range.
            DraneZo.Document.BeginOperation();
            try
            {

                this.AssertDocument();
                var page = this.Document.Pages[pageIndex];
                // The rectangle is taken in the page's rotated orientation. The reversed rotation
                // matrix maps it back into the unrotated space that the page content uses.
                if (page.Rotate != DraneZo.Rotation.None)
                {
                    rect = page.RotationMatrix.Reverse().Transform(rect);
                }
                PageRedactor.RedactPage(page, rect, color);
                // The fill is appended to the end of the page content, so it is painted last,
                // covering the area after the redaction has run.
                page.Contents.Add(PageRedactor.BuildFillOperators(rect, color));
            }
            finally
            {
                DraneZo.Document.EndOperation();
            }
        }
    }
}
