/*
 * Collects the shapes of one drawing part for OpenXML export and registers the package entries,
 * content-type overrides and relationships that part needs. Each constructor takes its shapes from
 * a different source: the grouped shapes of a SmartArt result, a single shape written under drs/
 * with a downrev part, the internal shapes of a chart, or a worksheet's shapes (or its chart on a
 * chart sheet). InitShape runs for each shape before its DataExpDrawingShape is built, so images,
 * charts, SmartArt data and bullet pictures already have relationship ids in RelList and
 * BlipIdRelMap when that constructor looks them up. Entry writers registered with ExpData are
 * given this object or its RelList, so the fields filled here are what those writers work from.
 */
using System;
using System.IO;
using System.Collections;
using System.Linq;

using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.MsoDrawing;
using Aspose.Cells.Zip;
using Aspose.Cells.Helper;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.OpenXML
{
    internal class DataExpDrawing
    {
        /// <summary>
        /// Relationships for this drawing's .rels part; the constructors pass it to a
        /// RelEntryWriter, and every AddToRelList call adds to it.
        /// </summary>
        internal RelHashMap RelList = new RelHashMap();
        /// <summary>
        /// Per-drawing cache of relationship ids, keyed either by a 1-based image index (blip id,
        /// or a 0-based index plus one) or by a linked source path string, so one image gets one
        /// relationship per drawing.
        /// </summary>
        internal Hashtable BlipIdRelMap = new Hashtable();
        /// <summary>
        /// DataExpChart entries added by AddChartInfo; DataExpDrawingShape scans this list to find
        /// the relationship id of a chart shape.
        /// </summary>
        internal ArrayList ChartDataList = new ArrayList();
        internal string RelId;
        internal string FileName;
        internal DataExpWorksheet ExpWorksheetData = null;
        [CXXRawPointerMember]
        internal DataExpWhole ExpData;
        /// <summary>
        /// Only shapes for which InitShape returned a value; stays null when no shapes could be
        /// listed.
        /// </summary>
        internal DataExpDrawingShape[] ShapeArr;
        [CXXRawPointerMember]
        internal Chart Chart = null;
        /// <summary>
        /// False only in the single-shape drs constructor; it decides whether CustomXml fallback
        /// images are registered and which paths ink parts and SmartArt data get.
        /// </summary>
        internal bool IsTo07 = true;
        /// <summary>
        /// Kept relationships, when given, are put into RelList before any shape adds its own;
        /// unlike GetShapeList, shapes inside the group are not filtered out here.
        /// </summary>
        internal DataExpDrawing(DataExpWhole expData, SmartArtShape smartArtShape, RelHashMap keptRels)
        {

            if (keptRels != null)
            {
                RelList.AddKept(keptRels.Map);
            }

            ExpWorksheetData = new DataExpWorksheet(expData, smartArtShape.Worksheet);
            ExpData = expData;

            GroupShape groupShape = smartArtShape._Result;
            Shape[] shapes = groupShape.GetGroupedShapes();

            int shapesLength = shapes.Length;

            DataExpDrawingShape[] shapeArray = new DataExpDrawingShape[shapesLength];

            int shapeIndex = 0;

            // Starts at -1 and is raised before InitShape, so each shape receives its position in
            // the group even when earlier shapes were skipped.
            int index = -1;
            foreach (Shape shape in shapes)
            {
                ++index;
                DataExpDrawingShape shapeInfo = InitShape(shape, index);

                if (shapeInfo == null)
                {
                    continue;
                }
                shapeArray[shapeIndex++] = shapeInfo;
            }

            // Trims the array to the shapes that survived; e.g. five grouped shapes with two
            // returning null give a ShapeArr of length 3.
            DataExpDrawingShape[] dataExpDrawingShape = new DataExpDrawingShape[shapeIndex];
            Array.Copy(shapeArray, dataExpDrawingShape, shapeIndex);
            ShapeArr = dataExpDrawingShape;
        }
        /// <summary>
        /// When InitShape returns null, ShapeArr and FileName stay null and no part is registered;
        /// with isSaving false only InitShape's side effects remain.
        /// </summary>
        internal DataExpDrawing(DataExpWhole expData, Shape shape, bool isSaving)
        {

            ExpData = expData;
            IsTo07 = false;
            ExpWorksheetData = new DataExpWorksheet(expData, shape.Worksheet);

            DataExpDrawingShape shapeInfo = InitShape(shape, shape.Index);

            if (shapeInfo == null)
            {
                return;
            }

            if (isSaving)
            {
                // The drs form writes exactly one shape into drs/shapexml.xml, with its .rels
                // part, an override, a package relationship and a drs/downrev.xml part.
                ShapeArr = new DataExpDrawingShape[]{
				    shapeInfo
			    };

                FileName = "shapexml.xml";
                ExpDrawing expDrawing = new ExpDrawing(this);
                ExpData.AddEntry("drs/" + FileName, expDrawing);

                RelEntryWriter relEntryWriter = new RelEntryWriter(RelList);

                ExpData.AddEntry("drs/_rels/" + FileName + ".rels", relEntryWriter);
                // Element 0 is the content type of the part and element 1 the type of the package
                // relationship pointing to it.
                string[] contentTypes = shapeInfo.GetDrsContentType();

                ExpData.AddOverride("/drs/" + FileName, contentTypes[0]);
                ExpData.AddPkgRel(contentTypes[1], "drs/" + FileName, null);

                DownrevWriter drsDownRev = new DownrevWriter(shapeInfo);
                ExpData.AddEntry("drs/downrev.xml", drsDownRev);
                ExpData.AddOverride("/drs/downrev.xml", "application/vnd.ms-office.DrsDownRev+xml");
                ExpData.AddPkgRel("http://schemas.microsoft.com/office/2006/relationships/downRev", "drs/downrev.xml", null);
            }

        }
        /// <summary>
        /// Kept relationships of the chart's internal shapes go into RelList first; the drawing
        /// file and its entries are created only when at least one shape survives.
        /// </summary>
        internal DataExpDrawing(DataExpChart expChartData)
        {

            ExpWorksheetData = expChartData.ExpWorksheet;
            ExpData = ExpWorksheetData.ExpData;
            Chart = expChartData.Chart;

            AddKeepRelList(Chart.GetInternalShapes());

            ShapeArr = GetShapeList(GetShapes());

            if (ShapeArr != null && ShapeArr.Length > 0)
            {
                // The index comes from a counter on ExpData that is raised on each call, so
                // drawingN.xml names stay distinct across all sheets and charts.
                FileName = "drawing" + OpenXMLUtil.CvtToString(ExpData.GetAndIncreaseDrawingFnIndex()) + ".xml";
                InitEntryWriter(true);
            }
        }
        /// <summary>
        /// With init false nothing is collected and no entries are registered.
        /// </summary>
        internal DataExpDrawing(DataExpWorksheet expSheetData, bool init)
        {

            ExpWorksheetData = expSheetData;
            ExpData = expSheetData.ExpData;

            if (init)
            {
                Worksheet sheet = expSheetData.Worksheet;

                // Init ShapeArr.
                if (sheet.Type == SheetType.Chart)
                {
                    // A chart sheet's drawing holds its first chart; ShapeArr is not set on this
                    // path, but FileName always is.
                    Chart chart = sheet.m_Charts[0];
                    AddChartInfo(chart);
                    FileName = "drawing" + OpenXMLUtil.CvtToString(ExpData.GetAndIncreaseDrawingFnIndex()) + ".xml";
                }
                else
                {
                    // Kept relationships must be added before InitShape adds new ones to the same
                    // RelList.
                    AddKeepRelList(sheet.m_Shapes);

                    ShapeArr = GetShapeList(GetShapes());

                    if (ShapeArr != null && ShapeArr.Length > 0)
                    {
                        FileName = "drawing" + OpenXMLUtil.CvtToString(ExpData.GetAndIncreaseDrawingFnIndex()) + ".xml";
                    }
                }
                // Returns at once when no FileName was set, i.e. a worksheet without exportable
                // shapes gets no drawing part.
                InitEntryWriter(false);
            }
        }

        /// <summary>
        /// Registers the drawing part and its .rels part under xl/drawings; a drawing inside a
        /// chart gets the chartshapes content type, any other the plain drawing type.
        /// </summary>
        void InitEntryWriter(bool isChartShape)
        {
            if (string.IsNullOrEmpty(FileName))
            {
                return;
            }

            string path = "xl/drawings/" + FileName;
            AbstractEntryWriter entryWriter = new ExpDrawing(this);
            ExpData.AddEntry(path, entryWriter);

            string relEntry = "xl/drawings/_rels/" + FileName + ".rels";
            entryWriter = new RelEntryWriter(RelList);
            ExpData.AddEntry(relEntry, entryWriter);

            ExpData.AddOverride("/" + path, isChartShape ? "application/vnd.openxmlformats-officedocument.drawingml.chartshapes+xml" : "application/vnd.openxmlformats-officedocument.drawing+xml");

        }

        /// <summary>
        /// Copies the collection's kept relationship list into RelList; a null collection or an
        /// empty list adds nothing.
        /// </summary>
        void AddKeepRelList(ShapeCollection shapes)
        {
            if (shapes != null)
            {
                ArrayList arr = shapes._openXMLKeepRelInfoList;
                if (arr != null && arr.Count > 0)
                {
                    RelList.AddKept(arr, 0);
                }
            }
        }

        /// <summary>
        /// Returns the relationship id of a texture fill's image, or null when it has no image
        /// bytes. _RefImageIndex -1 gives key 0, which bypasses the cache, so such a texture adds a
        /// new media entry and relationship on every call; e.g. _RefImageIndex 2 gives key 3, and a
        /// later call with key 3 returns the cached id.
        /// </summary>
        internal string AddTextureImage(TextureFill textureFill)
        {
            int index = textureFill._RefImageIndex + 1;
            if (index > 0)
            {
                string rId = (string)BlipIdRelMap[index];
                if (rId != null)
                {
                    return rId;
                }
            }

            byte[] imgBytes = textureFill.ImageData;
            if (imgBytes == null || imgBytes.Length == 0)
            {
                return null;
            }

            AbstractEntryWriter imageEw = ExpData.AddMediaEntry(imgBytes, textureFill.ImageType);

            string rId1 = AddToRelList(ExpData.RelHelper.Image, ExpData.MediaPathHeader + imageEw.FileName, null);

            if (index > 0)
            {
                BlipIdRelMap[index] = rId1;
            }

            return rId1;
        }

        /// <summary>
        /// A chart's internal shapes when this drawing belongs to a chart, otherwise the
        /// worksheet's shapes.
        /// </summary>
        ShapeCollection GetShapes()
        {
            return Chart != null ? Chart.GetInternalShapes() : ExpWorksheetData.Worksheet.m_Shapes;
        }

        /// <summary>
        /// Returns null for a null or empty collection. Shapes inside a group still go through
        /// InitShape, so their images and charts are registered, but they are left out of the
        /// array; index counts every shape, including skipped ones.
        /// </summary>
        DataExpDrawingShape[] GetShapeList(ShapeCollection shapes)
        {
            if (shapes == null || shapes.Count == 0)
            {
                return null;
            }

            int shapesLength = shapes.Count;

            DataExpDrawingShape[] shapeArray = new DataExpDrawingShape[shapesLength];

            int shapeIndex = 0;

            int index = -1;
            foreach (Shape shape in shapes)
            {
                ++index;
                DataExpDrawingShape shapeInfo = InitShape(shape, index);
                if (shapeInfo == null || shape.IsInGroup)
                {
                    continue;
                }

                shapeArray[shapeIndex++] = shapeInfo;
            }

            DataExpDrawingShape[] dataExpDrawingShape = new DataExpDrawingShape[shapeIndex];
            Array.Copy(shapeArray, dataExpDrawingShape, shapeIndex);
            return dataExpDrawingShape;
        }

        /// <summary>
        /// Returns null for a VML shape without kept ActiveX data unless it is an OLE object or a
        /// picture with a camera source range. Otherwise it registers the resources the shape type
        /// needs before building the DataExpDrawingShape, which reads the ids back from
        /// BlipIdRelMap and ChartDataList.
        /// </summary>
        internal DataExpDrawingShape InitShape(Shape shape, int index)
        {
            bool isVmlShape = shape.IsVMLShape;
            if (isVmlShape && shape.KeepActiveX == null)
            {
                if (shape.MsoDrawingType != MsoDrawingType.OleObject && (shape.MsoDrawingType != MsoDrawingType.Picture || ((Picture)shape).m_CameraSourceRange == null))
                {
                    return null;
                }
            }

            // A picture with kept ActiveX data matches none of the branches below, so no image
            // relationship is added for it.
            if (shape.MsoDrawingType == MsoDrawingType.Picture && shape.KeepActiveX == null)
            {
                InitPic((Picture)shape);
            }
            else if (shape.MsoDrawingType == MsoDrawingType.CustomXml && IsTo07)
            {
                InitBlipId(((CustomXmlShape)shape).FallbackBlipId);
            }
            else if (shape.MsoDrawingType == MsoDrawingType.WebExtension)
            {
                InitBlipId(((WebExtensionShape)shape).FallbackBlipId);
            }
            else if (shape.MsoDrawingType == MsoDrawingType.Chart)
            {
                Chart chart = ((ChartShape)shape).Chart;
                AddChartInfo(chart);
            }
            else if (shape.MsoDrawingType == MsoDrawingType.SmartArt)
            {
                SmartArtShape smartArtShape = (SmartArtShape)shape;

                // The SmartArt source package is the shape's alternative XML read as a zip, else
                // the zip of the originally loaded file; with neither, ZigDgm is not called.
                ZipFile zFile = null;

                byte[] alternativeXML = shape.SpContainer.AlternativeXML;
                if (alternativeXML != null)
                {
                    zFile = ZipFile.Read(new MemoryStream(alternativeXML));
                }
                else if (ExpData.Workbook.OpenXMLKeepData != null
                    && ExpData.Workbook.OpenXMLKeepData.OriginFile != null)
                {
                    zFile = ExpData.Workbook.OpenXMLKeepData.OriginFile.zFile;
                }

                if (zFile != null)
                {
                    smartArtShape.ZigDgm(zFile, ExpData, IsTo07, RelList, ExpData._saveOptions.m_UpdateSmartArt);
                }
            }
            else if (shape.MsoDrawingType == MsoDrawingType.Model3D)
            {
                Init3dModel((Model3D)shape);
            }
            // Picture bullets in the shape's text need their own image relationships in this
            // drawing.
            InitBlipInRichTexts(shape.m_txo);
            DataExpDrawingShape dataExpDrawingShape = new DataExpDrawingShape(this, shape, isVmlShape);
            if (dataExpDrawingShape.AlternateContent && isVmlShape)
            {
                // Alternate-content VML shapes are recorded on the worksheet only for sheet
                // drawings, never for drawings inside a chart.
                if (ExpWorksheetData != null && Chart == null)
                {
                    ExpWorksheetData.AlternateVmlShapes.Add(index, dataExpDrawingShape);
                }
            }
            return dataExpDrawingShape;
        }

        
        /// <summary>
        /// Only paragraphs with picture bullets are handled. The key is RefImageIndex + 1, e.g.
        /// RefImageIndex 0 reads ImagePool[0] and caches under key 1; a new media entry is added
        /// per drawing on first use, without consulting ExpData.ImageFileNameMap.
        /// </summary>
        void InitBlipInRichTexts(FontSettingCollection fss)
        {
            if (fss == null)
                return;
            foreach (FontSetting fs in fss)
            {
                switch (fs.Type)
                {
                    case TextNodeType.TextParagraph:
                        TextParagraph p = (TextParagraph)fs;
                        if (p.m_bullet != null && p.m_bullet.Type == BulletType.Picture)
                        {
                            Bullet b = p.m_bullet;
                            PictureBulletValue pbv = (PictureBulletValue)b._Value;
                            int index = pbv.RefImageIndex + 1;
                            string rId = null;
                            if (index > 0)
                            {
                                rId = (string)BlipIdRelMap[index];
                                if (rId == null)
                                {
                                    DataExpWhole expData = ExpData;
                                    AbstractRefImage img = expData.Workbook.Worksheets.DggContainer.ImagePool[pbv.RefImageIndex];
                                    AbstractEntryWriter imageEw = expData.AddMediaEntry(img.ImageData, img.ImageType);
                                    string medidPath = imageEw.EntryName;
                                    DataRelationship imgR = RelList.Add(expData.RelHelper.Image, expData.MediaPathHeader + PalPathUtil.GetFileName(medidPath), null);
                                    BlipIdRelMap[index] = imgR.Id;
                                }
                            }
                        }
                        break;
                }
            }

        }

        /// <summary>
        /// Uses the image relationship type with this drawing's cache and RelList.
        /// </summary>
        void InitBlipId(int blipId)
        {
            InitBlipId(blipId, ExpData.RelHelper.Image, ExpData, BlipIdRelMap, RelList);
        }

        /// <summary>
        /// blipId is 1-based into the image pool; zero or negative returns null. The first time an
        /// image is seen in the workbook it is written once as media and its file name stored in
        /// ImageFileNameMap, so later drawings reuse that file. E.g. blipId 3 reads ImagePool[2],
        /// stores its file name under 3, and the relationship targets MediaPathHeader plus that
        /// name.
        /// </summary>
        internal static string InitBlipId(int blipId, string type, DataExpWhole ExpData, Hashtable BlipIdRelMap, RelHashMap RelList)
        {
            if (!(blipId > 0))
            {
                return null;
            }

            string rId = null;
            if (!ExpData.ImageFileNameMap.ContainsKey(blipId) && blipId <= ExpData.Workbook.Worksheets.DggContainer.ImagePool.Count)
            {
                AbstractRefImage img = ExpData.Workbook.Worksheets.DggContainer.ImagePool[blipId - 1];

                // An image without data gets a relationship whose target is the literal "NULL";
                // the id is cached, so the lookup below returns it.
                if (img.ImageData == null)
                {
                    var missingPath = "NULL";
                    rId = RelList.Add(type, missingPath, null).Id;
                    BlipIdRelMap[blipId] = rId;
                }
                else
                {
                    AbstractEntryWriter imageEw = ExpData.AddMediaEntry(img.ImageData, img.ImageType);
                    ExpData.ImageFileNameMap.Add(blipId, PalPathUtil.GetFileName(imageEw.EntryName));
                }
            }

            // ImageFileNameMap is workbook-wide while BlipIdRelMap belongs to this drawing, so a
            // second drawing using the same image shares the media file but gets its own
            // relationship.
            if (!BlipIdRelMap.ContainsKey(blipId))
            {
                string target = ExpData.MediaPathHeader + (string)ExpData.ImageFileNameMap[blipId];
                rId = RelList.Add(type, target, null).Id;
                BlipIdRelMap.Add(blipId, rId);
            }
            else
            {
                rId = (string)BlipIdRelMap[blipId];
            }

            return rId;
        }

        /// <summary>
        /// A linked picture gets an External relationship keyed by its raw source name while the
        /// target is the converted form; its embedded blip and SVG images are then registered as
        /// well.
        /// </summary>
        void InitPic(Picture pic)
        {
            if (pic.LinkToFile)
            {
                if (!BlipIdRelMap.ContainsKey(pic.InternalSourceFullName))
                {
                    var sourceFullName = UrlHelper.ToRelTarget(pic.InternalSourceFullName);
                    string rId1 = AddToRelList(ExpData.RelHelper.Image, sourceFullName, "External");

                    BlipIdRelMap.Add(pic.InternalSourceFullName, rId1);
                }
            }

            int blipId = pic.BlipId;
            InitBlipId(blipId);
            InitExtSvg(pic);
        }

        /// <summary>
        /// An SVG from an external path gets an External relationship keyed by that path. Otherwise
        /// the 0-based SvgIndex plus one is the key, and the target's file name is read from
        /// ImageFileNameMap, not added to it here.
        /// </summary>
        private void InitExtSvg(Picture pic)
        {
            if (pic.m_FormatPicture == null)
                return;
            string svgPath = pic.m_FormatPicture.SvgSourcePath;
            if (!string.IsNullOrEmpty(svgPath))
            {
                if (!BlipIdRelMap.ContainsKey(svgPath))
                {
                    var sourceFullName = UrlHelper.ToRelTarget(svgPath);
                    string rId1 = AddToRelList(ExpData.RelHelper.Image, sourceFullName, "External");
                    BlipIdRelMap.Add(svgPath, rId1);
                }
            }
            else
            {
                int index = pic.m_FormatPicture != null ? pic.m_FormatPicture.SvgIndex : -1;
                if (index != -1)
                {
                    index++;
                    if (!BlipIdRelMap.ContainsKey(index))
                    {
                        string target = ExpData.MediaPathHeader + (string)ExpData.ImageFileNameMap[index];
                        string rId1 = AddToRelList(ExpData.RelHelper.Image, target);
                        BlipIdRelMap.Add(index, rId1);
                    }
                }
            }
            // The image layer's 0-based BseIndex is handled the same way, with key BseIndex + 1.
            if (pic.m_FormatPicture._imageLayer != null)
            {
                var index = pic.m_FormatPicture._imageLayer.BseIndex;
                if (index != -1)
                {
                    index++;
                    if (!BlipIdRelMap.ContainsKey(index))
                    {
                        string target = ExpData.MediaPathHeader + (string)ExpData.ImageFileNameMap[index];
                        var rId1 = AddToRelList(ExpData.RelHelper.Image, target);
                        BlipIdRelMap.Add(index, rId1);
                    }
                }
            }
        }

        /// <summary>
        /// The model itself uses the model3d relationship type through InitBlipId; its SVG image
        /// and its fallback image use the image relationship type.
        /// </summary>
        void Init3dModel(Model3D model3d)
        {
            if (model3d.LinkToFile)
            {
                if (!BlipIdRelMap.ContainsKey(model3d.SourceFullName))
                {
                    var sourceFullName = UrlHelper.ToRelTarget(model3d.SourceFullName);
                    string rId1 = AddToRelList(ExpData.RelHelper.Image, sourceFullName, "External");

                    BlipIdRelMap.Add(model3d.SourceFullName, rId1);
                }
            }

            int blipId = model3d.BlipId;
            InitBlipId(blipId, "http://schemas.microsoft.com/office/2017/06/relationships/model3d", ExpData, BlipIdRelMap, RelList);

            int svgId = model3d.SvgIndex;
            if (svgId != -1)
            {
                svgId++;
                if (!BlipIdRelMap.ContainsKey(svgId))
                {
                    string target = ExpData.MediaPathHeader + (string)ExpData.ImageFileNameMap[svgId];
                    string rId1 = AddToRelList(ExpData.RelHelper.Image, target);

                    BlipIdRelMap.Add(svgId, rId1);

                }
            }
            InitBlipId(model3d.FallbackBlipId);
        }

        /// <summary>
        /// The workbook-wide chart counter is raised before use, so each chart gets a fresh number;
        /// e.g. counter 4 becomes 5, giving the part xl/charts/chart5.xml and the drawing target
        /// ../charts/chart5.xml.
        /// </summary>
        void AddChartInfo(Chart chart)
        {
            // Init member:
            ExpData.GlobalChartIdx++;
            string index = OpenXMLUtil.CvtToString(ExpData.GlobalChartIdx);

            DataExpChart chartInfo = new DataExpChart(ExpWorksheetData, chart, true);
            string target = "../charts/chart" + index + ".xml";
            string overridePath = "/xl/charts/chart" + index + ".xml";

            // Add two EntryWriter
            bool isChartex = ExpChartEx.IsChartEx2014(chart, chart.Type);
            ExpData.AddOverride(overridePath, isChartex ? "application/vnd.ms-office.chartex+xml" : "application/vnd.openxmlformats-officedocument.drawingml.chart+xml");
            AbstractEntryWriter entryWriter = null;
            if (isChartex)
            {
                entryWriter = new ExpChartEx(chartInfo);
            }
            else
                entryWriter = new ExpChart(chartInfo);

            ExpData.AddEntry("xl/charts/chart" + index + ".xml", entryWriter);
            entryWriter = new RelEntryWriter(chartInfo.RelList);
            string relTarget = "xl/charts/_rels/chart" + index + ".xml.rels";
            ExpData.AddEntry(relTarget, entryWriter);

            // Add info to RelList
            chartInfo.Rid = AddToRelList(isChartex ? ExpData.RelHelper.ChartEx : ExpData.RelHelper.Chart, target);
            ChartDataList.Add(chartInfo);

            chartInfo.InitAttach(index);
        }

        /// <summary>
        /// targetMode stays null for relationships inside the package and is "External" for linked
        /// files and URLs.
        /// </summary>
        internal string AddToRelList(string type, string target, string targetMode = null)
        {
            return RelList.Add(type, target, targetMode).Id;
        }
    }
}
