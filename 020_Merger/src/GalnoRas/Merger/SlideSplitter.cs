using System;
using System.Linq;

using PresentationCore = Aspose.Slides.Presentation;
using System.IO;
using Aspose.Slides.Export;

using GalnoRas.Merger.Exceptions;
using Aspose.Slides;

namespace GalnoRas.Merger 
{
    sealed class SlideSplitter : PdfMerger {

        #region public methods

        protected override EntryCollection MergeParts(Stream file, FileFormat2 options, string password, int[] pagesArray) {
            int i = 0;
            int j;
            EntryCollection tempList = new EntryCollection();

            PresentationLoader3 loadOptions = new PresentationLoader3(options, password);
            using (PresentationLoader inputHandler = new PresentationLoader(file, loadOptions))
            {
                PresentationCore inputPresentation = inputHandler.document;
                int[] tempArr = PdfMerger.GetOneBasedRanges(pagesArray, inputHandler.Load());
                for (i = 1; i < tempArr.Length; i++)
                {
                    // max jobs allowed in FREE mode
                    if (tempList.GetEntries().Count < 3 || License.CheckLicense())
                    {
                        using (PresentationLoader itemHandler = new PresentationLoader())
                        {
                            for (j = tempArr[i - 1]; j < tempArr[i]; j++)
                            {
                                ISlide slide = inputPresentation.Slides[j];
                                itemHandler.document.Slides.AddClone(slide);
                            }

                            StreamResult item = SavePresentation(itemHandler.document, options);
                            tempList.GetEntries().Add(item);
                        }
                    }
                }
            }

            return tempList;
        }

        protected override EntryCollection MergeWhole(Stream file, FileFormat2 options, string password, int[] pagesArray) {
            EntryCollection tempList = new EntryCollection();

            PresentationLoader3 loadOptions = new PresentationLoader3(options, password);
            using (PresentationLoader inputHandler = new PresentationLoader(file, loadOptions))
            {
                PresentationCore inputPresentation = inputHandler.document;
                foreach(var item in pagesArray)
                {
                    // max jobs allowed in FREE mode
                    if (tempList.GetEntries().Count < 3 || License.CheckLicense())
                    {
                        using (PresentationLoader itemHandler = new PresentationLoader())
                        {
                            ISlide slide = inputPresentation.Slides[item - 1];
                            itemHandler.document.Slides.AddClone(slide);

                            StreamResult itemDoc = SavePresentation(itemHandler.document, options);
                            tempList.GetEntries().Add(itemDoc);
                        }
                    }
                }
            }

            return tempList;
        }
        #endregion
        #region private methods
        private StreamResult SavePresentation(PresentationCore presentation, FileFormat2 options) {
            MemoryStream tiffStream = new MemoryStream();

            Aspose.Slides.Export.SaveFormat format = FormatMapper3.aza(options);

            {
                presentation.Save(tiffStream, format);
            }

            return new StreamResult(StreamHelper.ResetPosition(tiffStream), options);
        }
        #endregion
    }
}
