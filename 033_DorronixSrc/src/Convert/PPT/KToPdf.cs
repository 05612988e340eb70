using System;
using System.Collections.Generic;
using System.Linq;
using Dorronix.Src.Protocol;
using Dorronix.Src.Protocol.Convert;
using Newtonsoft.Json.Linq;
using Dorronix.Src.Dispatch;
using Aspose.Slides;
using Dorronix.Src.Log;

namespace Dorronix.Src.Convert.PPT
{
    class KToPdf : KConvertWorkBase
    {
        public KToPdf(IDispatcher dispatcher) : base(dispatcher)
        {
        }

        /// <summary>
        /// Builds a new deck from the chosen slides, bringing along each slide's layout and master,
        /// then saves it as PDF.
        /// </summary>
        protected override bool ProcessImpl(int nTaskId, JObject json, out string strError)
        {
            strError = "";
            KInput input = KInput.Parse(json);
            if(input == null)
            {
                strError = "param is incorrect.";
                return false;
            }

            UpdateProgress(0);
            CheckAbort();

            if (!App.KUtils.IsFileWritable(input.source_path))
            {
                string source = App.KUtils.CopyToTempFolder(input.source_path);
                if (source.Length != 0)
                    input.source_path = source;
            }
            
            bool bHaveSuccess = false;

            Aspose.Slides.Presentation pptSour = new Aspose.Slides.Presentation(input.source_path);
            Aspose.Slides.Presentation pptNew = new Aspose.Slides.Presentation();
            // The new presentation starts with one blank slide, which is removed so only the
            // chosen slides are output.
            pptNew.Slides.RemoveAt(0);
            try
            {
                pptNew.SlideSize.SetSize(pptSour.SlideSize.Size.Width, pptSour.SlideSize.Size.Height, SlideSizeScaleType.EnsureFit);

                Dictionary<uint, ILayoutSlide> dicSlide = new Dictionary<uint, ILayoutSlide>();

                for (int i = 0; i < input.pages.Count; i++)
                {
                    try
                    {
                        // Page numbers here are 1-based, unlike the other converters, which pass
                        // the index straight through.
                        ISlide slide = pptSour.Slides[input.pages[i] - 1];
                        ILayoutSlide layout = null;
                        // Each source layout is cloned once and keyed by SlideId, so many slides
                        // share a single master and layout copy.
                        if (!dicSlide.ContainsKey(slide.LayoutSlide.SlideId))
                        {
                            IMasterSlide master = pptNew.Masters.AddClone(slide.LayoutSlide.MasterSlide);
                            layout = pptNew.LayoutSlides.AddClone(slide.LayoutSlide, master);
                            dicSlide.Add(slide.LayoutSlide.SlideId, layout);
                        }
                        else
                        {
                            layout = dicSlide[slide.LayoutSlide.SlideId];
                        }
                        pptNew.Slides.InsertClone(pptNew.Slides.Count, slide, layout);
                        bHaveSuccess = true;
                    }
                    catch (System.Exception e)
                    {
                        strError = e.Message;
                    }
                    UpdateProgress(((i + 1) * 90) / input.pages.Count);
                    CheckAbort();
                    // Forces a collection every 20 slides, starting with the first, to keep memory
                    // bounded on large decks.
                    if (i % 20 == 0)
                    {
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                    }
                }
                GC.Collect();
                GC.WaitForPendingFinalizers();
                if (bHaveSuccess)
                {
                    pptNew.Save(input.target_path, Aspose.Slides.Export.SaveFormat.Pdf);
                }
                UpdateProgress(100);
            }catch(Exception e)
            {
                UpdateProgress(100);
                Log.KLog.WriteLog("Convert pptx to pdf failed, dst_path:" + input.target_path+"  err:"+e.Message);
                strError = e.Message;
                bHaveSuccess = false;
            }
            finally
            {
                pptNew.Dispose();
                pptSour.Dispose();
            }
            return bHaveSuccess;
        }
    }
}
