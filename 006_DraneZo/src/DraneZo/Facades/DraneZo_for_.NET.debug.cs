namespace DraneZo.Facades
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using DraneZo;
    using DraneZo.Annotations;

    /// <summary>
    /// Represents the facade class for the Annotation editing
    /// </summary>
    public sealed class PdfAnnotationEditor : SaveableFacade
    {
        private int[] GetAnnotationCounts()
        {
            int[] counts = new int[this.Document.Pages.Count];
            int index = 0;
            foreach (Page page in this.Document.Pages)
            {
                counts[index++] = page.Annotations.Count;
            }

            return counts;
        }

        /// <summary>
        /// Removes annotations added after a snapshot unless their type is in types. counts holds
        /// the per-page annotation counts taken before the import, indexed by page number minus
        /// one. Only positions above the snapshot count are examined, so annotations that were
        /// already on the page are never touched.
        /// </summary>
        private void DeleteAddedAnnotationsNotOfTypes(int[] counts, AnnotationType[] types)
        {
            for (int pageNumber = 1; pageNumber <= this.Document.Pages.Count; pageNumber++)
            {
                int index;
                Page page = this.Document.Pages[pageNumber];
                // Walks from the last annotation down (collections are indexed from 1 here), so
                // deleting one does not shift the indexes still to be visited. Stopping at
                // counts[pageNumber - 1] leaves the first annotations on each page, up to the
                // snapshot count, alone.
                for (index = page.Annotations.Count; index > counts[pageNumber - 1]; index--)
                {
                    Annotation annotation = page.Annotations[index];
                    bool keep = false;
                    foreach (AnnotationType type in types)
                    {
                        if (annotation.AnnotationType == type)
                        {
                            keep = true;
                            break;
                        }
                    }

                    if (!keep)
                    {
                        page.Annotations.Delete(annotation);
                    }
                }
            }
        }

        /// <summary>
        /// With a zero snapshot every annotation on pages start to end counts as added, so this
        /// deletes every annotation there whose type is not listed. An empty types array deletes
        /// them all. A snapshot count of int.MaxValue leaves the other pages untouched.
        /// </summary>
        private void DeleteAddedAnnotationsNotOfTypes(int start, int end, AnnotationType[] types)
        {
            int[] counts = new int[this.Document.Pages.Count];
            for (int index = 0; index < counts.Length; index++)
            {
                if (index + 1 < start || index + 1 > end)
                {
                    counts[index] = int.MaxValue;
                }
            }

            DeleteAddedAnnotationsNotOfTypes(counts, types);
        }

        /// <summary>
        /// Enum.Parse matches names case-sensitively and throws ArgumentException for a name that
        /// is not an AnnotationType member, so one bad name aborts the whole call before anything
        /// is changed.
        /// </summary>
        private static AnnotationType[] ParseAnnotationTypes(string[] names)
        {
            int index = 0;
            AnnotationType[] types = new AnnotationType[names.Length];
            foreach (string name in names)
            {
                types[index++] = (AnnotationType)Enum.Parse(typeof(AnnotationType), name);
            }

            return types;
        }

        /// <summary>
        /// Imports annotation from XML file.
        /// </summary>
        /// <param name="xfdfFile">The file name of the XML file.</param>
        public void ImportAnnotationsFromXfdf(string xfdfFile)
        {
            this.AssertDocument();
            // Remove pdfa compliance, since importing XFDF may damage document's PDF/a compliance
            this.Document.RemovePdfaCompliance();
            using (Stream stream = File.OpenRead(xfdfFile))
            {
                XfdfReader.ReadAnnotations(stream, this.Document);
            }
            this.Document.RefreshAnnotations();
        }

        /// <summary>
        /// Imports annotation from FDF file.
        /// </summary>
        /// <param name="fdfFile">The file name of the FDF file.</param>
        public void ImportAnnotationsFromFdf(string fdfFile)
        {
            this.AssertDocument();
            // Remove pdfa compliance, since importing Fdf may damage document's PDF/a compliance
            this.Document.RemovePdfaCompliance();
            using (Stream stream = File.OpenRead(fdfFile))
            {
                FdfReader.ReadAnnotations(stream, this.Document);
            }
            this.Document.RefreshAnnotations();
        }

        /// <summary>
        /// Imports annotation from XML file.
        /// </summary>
        /// <param name="xfdfFile">The file name of the XML file.</param>
        [Obsolete("Method is obsolete, please use ImportAnnotationsFromXfdf instead")]
        public void ImportAnnotationFromXfdf(string xfdfFile)
        {
            this.ImportAnnotationsFromXfdf(xfdfFile);
        }

        /// <summary>
        /// Imports annotation from XML file.
        /// </summary>
        /// <param name="xfdfFile">The file name of the XML file.</param>
        /// <param name="annotType">The annotations types, which should be imported.</param>
        public void ImportAnnotationFromXfdf(string xfdfFile, AnnotationType[] annotType)
        {
            this.AssertDocument();
            // The snapshot must be taken before reading, so only annotations brought in by this
            // import are filtered and existing ones survive whatever their type.
            int[] counts = GetAnnotationCounts();
            using (Stream stream = File.OpenRead(xfdfFile))
            {
                XfdfReader.ReadAnnotations(stream, this.Document);
            }
            DeleteAddedAnnotationsNotOfTypes(counts, annotType);
            this.Document.RefreshAnnotations();
        }

        /// <summary>
        /// Imports annotation from XML file.
        /// </summary>
        /// <param name="xfdfStream">The file stream of the XML file.</param>
        /// <param name="annotType">The annotations types, which should be imported.</param>
        public void ImportAnnotationFromXfdf(Stream xfdfStream, AnnotationType[] annotType)
        {
            this.AssertDocument();
            int[] counts = GetAnnotationCounts();
            XfdfReader.ReadAnnotations(xfdfStream, this.Document);
            DeleteAddedAnnotationsNotOfTypes(counts, annotType);
            this.Document.RefreshAnnotations();
        }

        /// <summary>
        /// Imports annotation from XFDF file.
        /// </summary>
        /// <param name="xfdfStream">The stream of the XFDF file, which contains annotations.</param>
        public void ImportAnnotationsFromXfdf(Stream xfdfStream)
        {
            this.AssertDocument();
            XfdfReader.ReadAnnotations(xfdfStream, this.Document);
            this.Document.RefreshAnnotations();
        }

        /// <summary>
        /// Imports annotation from XFDF file.
        /// </summary>
        /// <param name="xfdfStream">The stream of the XFDF file, which contains annotations.</param>
        [Obsolete("Method is obsolete, please use ImportAnnotationsFromXfdf instead")]
        public void ImportAnnotationFromXfdf(Stream xfdfStream)
        {
            this.ImportAnnotationsFromXfdf(xfdfStream);
        }

        /// <summary>
        /// Imports the defined types of annotations from one or more annotation files.
        /// </summary>
        /// <param name="annotFile">Array of file names, which define files with annotations,
        /// which should be imported.</param>
        /// <param name="annotType">Array of values of AnnotationType enum, which define types
        /// of annotations, which must be imported. All other types are ignored.</param>
        public void ImportAnnotations(string[] annotFile, AnnotationType[] annotType)
        {
            this.AssertDocument();
            // One snapshot covers all files. The filter runs after each file against the same
            // counts, so annotations kept from earlier files are checked again, but they already
            // match the types and stay.
            int[] counts = GetAnnotationCounts();
            foreach (string fileName in annotFile)
            {
                using (Stream source = File.OpenRead(fileName))
                {
                    using (Stream to = new MemoryStream())
                    {
                        // Each source PDF is turned into XFDF in memory and then read back, so
                        // import from PDF goes through the same reader as XFDF import.
                        FormXmlExporter.SaveAnnotations(to, new Document(source));
                        // Writing leaves the stream at its end; without rewinding, the reader
                        // would see no data.
                        to.Seek(0, SeekOrigin.Begin);

                        XfdfReader.ReadAnnotations(to, this.Document);
                    }

                    DeleteAddedAnnotationsNotOfTypes(counts, annotType);
                }
            }

            this.Document.RefreshAnnotations();
        }

        /// <summary>
        /// Imports all types of annotations from one or more annotation files.
        /// </summary>
        /// <param name="annotFile">Array of file names, which define files with annotations,
        /// which should be imported.</param>
        public void ImportAnnotations(string[] annotFile)
        {
            this.AssertDocument();
            foreach (string fileName in annotFile)
            {
                using (Stream to = new MemoryStream())
                {
                    FormXmlExporter.SaveAnnotations(to, new Document(fileName));
                    to.Seek(0, SeekOrigin.Begin);

                    XfdfReader.ReadAnnotations(to, this.Document);
                }
            }
            this.Document.RefreshAnnotations();
        }

        /// <summary>
        /// Imports annotations of the defined types from one or more PDF documents.
        /// </summary>
        /// <param name="annotFileStream">Array of streams, which contain documents with annotations.</param>
        /// <param name="annotType">Array of values of AnnotationType enum, which define types of
        /// annotations, which must be imported. All other types are ignored.</param>
        public void ImportAnnotations(Stream[] annotFileStream, AnnotationType[] annotType)
        {
            this.AssertDocument();
            int[] counts = GetAnnotationCounts();
            foreach (Stream stream in annotFileStream)
            {
                using (Stream to = new MemoryStream())
                {
                    FormXmlExporter.SaveAnnotations(to, new Document(stream));
                    to.Seek(0, SeekOrigin.Begin);

                    XfdfReader.ReadAnnotations(to, this.Document);
                    DeleteAddedAnnotationsNotOfTypes(counts, annotType);
                }
            }

            this.Document.RefreshAnnotations();
        }

        /// <summary>
        /// Imports all types of annotations from one or more PDF documents.
        /// </summary>
        /// <param name="annotFileStream">Array of streams, which contain documents with annotations.</param>
        public void ImportAnnotations(Stream[] annotFileStream)
        {
            this.AssertDocument();
            foreach (Stream stream in annotFileStream)
            {
                using (Stream to = new MemoryStream())
                {
                    FormXmlExporter.SaveAnnotations(to, new Document(stream));
                    to.Seek(0, SeekOrigin.Begin);

                    XfdfReader.ReadAnnotations(to, this.Document);
                }
            }

            this.Document.RefreshAnnotations();
        }

        /// <summary>
        /// Modifies values of the Annotation elements, which have given type,
        /// by replacing them with values of the second Annotation.
        /// </summary>
        /// <param name="start">The start page index, where annotations should be modified.</param>
        /// <param name="end">The end page index, where annotations should be modified.</param>
        /// <param name="annotType">Not used; the type of the given annotation is used instead.</param>
        /// <param name="annotation">The Annotation, which values should be assigned to the annotations.</param>
        [Obsolete("Use ModifyAnnotations(int start, int end, Annotation annotation) instead.")]
        public void ModifyAnnotations(int start, int end, Enum annotType, Annotation annotation)
        {
            this.ModifyAnnotations(start, end, annotation);
        }

        /// <summary>
        /// Sets the Title of every titled annotation on pages start to end (inclusive, numbered
        /// from 1) whose Title equals srcAuthor. String == is ordinal and case-sensitive.
        /// Annotations without a title are skipped. Unlike the other members, this does not call
        /// AssertDocument first.
        /// </summary>
        public void ModifyAnnotationsAuthor(int start, int end, string srcAuthor, string desAuthor)
        {
            for (int i = start; i <= end; ++i)
            {
                Annotation annotation = null;
                foreach (Annotation annot in this.Document.Pages[i].Annotations)
                {
                    annotation = annot;
                    if (!(annotation is Annotation.TitledAnnotation)) continue;
                    if ((annotation as Annotation.TitledAnnotation)!.Title == srcAuthor)
                        (annotation as Annotation.TitledAnnotation)!.Title = desAuthor;
                }
            }
        }

        /// <summary>
        /// Flattens annotations in the document.
        /// </summary>
        public void FlatteningAnnotations()
        {
            this.AssertDocument();
            this.Document.Flatten();
        }

        /// <summary>
        /// Flattens annotations in the document.
        /// </summary>
        public void FlatteningAnnotations(DraneZo.Forms.Form.FlattenSettings flattenSettings)
        {
            this.AssertDocument();
            this.Document.Flatten(flattenSettings);
        }

        public void FlatteningAnnotations(int start, int end, AnnotationType[] annotType)
        {
            // ExtractAnnotations returns a finished list, so the page collections have been fully
            // enumerated before the first Flatten call.
            foreach(var i in ExtractAnnotations(start, end, annotType))
            {
                i.Flatten();
            }
        }

        /// <summary>
        /// Deletes all annotations in the document.
        /// </summary>
        public void DeleteAnnotations()
        {
            this.AssertDocument();
            foreach (Page page in this.Document.Pages)
            {
                page.Annotations.Delete();
            }
        }

        /// <summary>
        /// Deletes the assigned type of annotations.
        /// </summary>
        /// <param name="annotType">The type of annotations should be deleted.</param>
        public void DeleteAnnotations(string annotType)
        {
            this.AssertDocument();
            AnnotationType deletedAnnotType = (AnnotationType)Enum.Parse(typeof(AnnotationType), annotType);
            Page p;
            int i;
            Annotation an;

            foreach (Page po in this.Document.Pages)
            {
                p = po;
                i = po.Annotations.Count;
                // Counts down from the last index so that deleting the current annotation does not
                // move any annotation not yet checked.
                while (i >= 1)
                {
                    an = po.Annotations[i];
                    if (an.AnnotationType == deletedAnnotType)
                    {
                        po.Annotations.Delete(an);
                    }
                    i--;
                }
            }
        }

        /// <summary>
        /// Deletes annotation with the assigned name. In the case if there are several annotations with the given name
        /// only the first one will be found and deleted.
        /// </summary>
        /// <param name="annotName">The name of annotation, which should be deleted.</param>
        public void DeleteAnnotation(string annotName)
        {
            this.AssertDocument();
            foreach (Page page in this.Document.Pages)
            {
                // Only the first match in page order is deleted. Returning at once also means the
                // foreach does not go on over the collection it just changed.
                foreach (Annotation curannot in page.Annotations)
                {
                    if (curannot.Name == annotName)
                    {
                        page.Annotations.Delete(curannot);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Removes from pages start to end all annotations not of the given types and exports the rest of those pages to XFDF.
        /// </summary>
        /// <param name="xmlOutputStream">The stream, which will be supplied with exported XFDF.</param>
        /// <param name="start">The first page to export.</param>
        /// <param name="end">The last page to export.</param>
        /// <param name="annotTypes">The names of the annotation types to keep.</param>
        public void ExportAnnotationsXfdf(Stream xmlOutputStream, int start, int end, string[] annotTypes)
        {
            this.AssertDocument();
            // This deletes annotations from the loaded document itself, not only from the output,
            // so the removal persists if the document is saved afterwards. Pages outside start to
            // end are left as they are and not written.
            this.DeleteAddedAnnotationsNotOfTypes(start, end, ParseAnnotationTypes(annotTypes));
            FormXmlExporter.SaveAnnotations(xmlOutputStream, this.Document, start, end);
        }

        /// <summary>
        /// Removes from pages start to end all annotations not of the given types and exports the rest of those pages to XFDF.
        /// </summary>
        /// <param name="xmlOutputStream">The stream, which will be supplied with exported XFDF.</param>
        /// <param name="start">The first page to export.</param>
        /// <param name="end">The last page to export.</param>
        /// <param name="annotTypes">The annotation types to keep.</param>
        public void ExportAnnotationsXfdf(Stream xmlOutputStream, int start, int end, AnnotationType[] annotTypes)
        {
            this.AssertDocument();
            // As in the overload above, annotations of other types on pages start to end are
            // removed from the document before exporting.
            this.DeleteAddedAnnotationsNotOfTypes(start, end, annotTypes);
            FormXmlExporter.SaveAnnotations(xmlOutputStream, this.Document, start, end);
        }

        /// <summary>
        /// Exports annotations to XFDF document.
        /// </summary>
        /// <param name="xmlOutputStream">The stream to which exported document will be assigned.</param>
        public void ExportAnnotationsToXfdf(Stream xmlOutputStream)
        {
            this.AssertDocument();
            FormXmlExporter.SaveAnnotations(xmlOutputStream, this.Document);
        }

        /// <summary>
        /// Extracts annotations of assigned type(s) from range of pages.
        /// </summary>
        /// <param name="start">The first page, which will be used for search of annotations.</param>
        /// <param name="end">The index of the last page, which will be used for extraction of annotations.</param>
        /// <param name="annotTypes">The types of annotations should be extracted.</param>
        /// <returns>The found annotations.</returns>
        public IList<Annotation> ExtractAnnotations(int start, int end, string[] annotTypes)
        {
            return this.ExtractAnnotations(start, end, ParseAnnotationTypes(annotTypes));
        }

        /// <summary>
        /// Extracts annotations of assigned type(s) from range of pages.
        /// </summary>
        /// <param name="start">The first page, which will be used for search of annotations.</param>
        /// <param name="end">The index of the last page, which will be used for extraction of annotations.</param>
        /// <param name="annotTypes">The types of annotations should be extracted.</param>
        /// <returns>The found annotations.</returns>
        public IList<Annotation> ExtractAnnotations(int start, int end, AnnotationType[] annotTypes)
        {
            this.AssertDocument();
            List<Annotation> tmp = new List<Annotation>();

            // Pages start to end inclusive, numbered from 1. An index outside the page range is
            // passed straight to Pages.
            for (int i = start; i <= end; i++)
            {
                foreach (Annotation ann in this.Document.Pages[i].Annotations)
                {
                    // The break stops a duplicate entry in annotTypes from adding the same
                    // annotation twice. An empty annotTypes returns an empty list. The list holds
                    // the page's own annotation objects, so changes made through them act on the
                    // document.
                    foreach (AnnotationType type in annotTypes)
                    {
                        if (ann.AnnotationType == type)
                        {
                            tmp.Add(ann);
                            break;
                        }
                    }
                }
            }

            return tmp;
        }

        /// <summary>
        /// Modifies values of the Annotation elements, which have equal type,
        /// by replacing them with values of the second Annotation.
        /// </summary>
        /// <param name="start">The start page index, where annotations should be modified.</param>
        /// <param name="end">The end page index, where annotations should be modified.</param>
        /// <param name="annotation">The Annotation, which values should be assigned to the annotations.</param>
        public void ModifyAnnotations(int start, int end, Annotation annotation)
        {
            this.AssertDocument();

            // Targets are picked by the type of the template annotation, so only annotations of
            // that exact type on pages start to end are changed.
            AnnotationType annotType = annotation.AnnotationType;
            for (int i = start; i <= end; ++i)
            {
                foreach (Annotation current in this.Document.Pages[i].Annotations)
                {
                    if (current.AnnotationType != annotType)
                        continue;

                    // Modified, Color and Contents are copied to every matching annotation. The
                    // fields below are copied only when both template and target are of the
                    // subclass that carries them.
                    current.Modified = annotation.Modified;
                    current.Color = annotation.Color;
                    current.Contents = annotation.Contents;

                    if (annotation is Annotation.TitledAnnotation && current is Annotation.TitledAnnotation)
                        (current as Annotation.TitledAnnotation)!.Title = (annotation as Annotation.TitledAnnotation)!.Title;

                    if (annotation is MarkupAnnotation && current is MarkupAnnotation)
                        (current as MarkupAnnotation)!.Subject =
                            (annotation as MarkupAnnotation)!.Subject;

                    if (annotation is TextAnnotation && current is TextAnnotation)
                        (current as TextAnnotation)!.Open = (annotation as TextAnnotation)!.Open;
                }
            }
        }

        /// <exclude/>
        public void RedactArea(int pageIndex, Rectangle rect, System.Drawing.Color color)
        {
            // ExitOperation sits in the finally block, so it runs even when AssertDocument, the
            // page lookup or the redaction throws.
            Document.EnterOperation();
            try
            {
                this.AssertDocument();
                var page = this.Document.Pages[pageIndex];
                // On a rotated page the rectangle is mapped back through the inverse rotation
                // matrix so it lines up with the page's unrotated content coordinates. Without
                // this, a rotated page would be redacted in the wrong place.
                if (page.Rotate != Rotation.None)
                {
                    rect = page.RotationMatrix.Reverse().Transform(rect);
                }
                // Redaction runs first; the fill operators are added after it, so the filled box
                // is not part of what gets redacted and is drawn over the cleared area.
                PdfRedactor.RedactPage(page, rect, color);
                page.Contents.Add(PdfRedactor.CreateFillOperators(rect, color));
            }
            finally
            {
                Document.ExitOperation();
            }
        }
    }
}
