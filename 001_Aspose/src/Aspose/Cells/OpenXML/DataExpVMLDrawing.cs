/*
 * Collects a worksheet's VML content for OpenXML export: comments, form controls, VML pictures and
 * OLE objects, including shapes held inside a chart sheet's chart or inside embedded charts.
 * DataExpVMLDrawing walks the shapes once with a running ZOrder counter and wraps each exported
 * shape in a DataExpVMLShape, DataExpVMLPicture or DataExpVMLGroup, placing grouped shapes under
 * their group. Image relationships for the VML part go into RelList. OLE objects also write
 * embedding entries and worksheet relationships through the owning DataExpWorksheet.
 * DataExpVMLShape works out each shape's VML id, spid and numeric shape id from kept OpenXML data
 * or from the drawing record.
 */
using System;
using System.Collections;
using Aspose.Cells.Drawing;
using System.IO;
using Aspose.Cells.Rels;
using Aspose.Cells.Charts;
using Aspose.Ss;
using Aspose.Cells.Helper;
using Aspose.Cells.SpecialFiles;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.OpenXML
{
    #region VML drawings
    class DataExpVMLDrawing
    {
        [CXXRawPointerMember]
        internal DataExpWorksheet ExpWorksheetData;
        internal RelHashMap RelList = new RelHashMap();
        internal Hashtable BlipIdRelMap = new Hashtable();
        internal Hashtable HyperlinkRelMap = new Hashtable();
        internal ArrayList ShapeList = new ArrayList();
        internal bool _hasVMLPics = false;
        internal bool HasFormCtrol = false;
        internal bool HasComment = false;
        [CXXRawPointerMember]
        internal ShapeCollection _Shapes;
        int ZOrder = 0;
        ArrayList GroupList = new ArrayList();
        internal DataExpVMLDrawing()
        {
        }
        /// <summary>
        /// True when Init found at least one VML picture, form control or comment.
        /// </summary>
        internal bool HasVml
        {
            get
            {
                if (_hasVMLPics || HasFormCtrol)
                    return true;
                if (HasComment)
                    return true;
                return false;
            }
        }
        internal DataExpVMLDrawing(DataExpWorksheet expWorksheetData)
        {
            ExpWorksheetData = expWorksheetData;
            // a chart sheet may hold its own private shapes
            Init(ExpWorksheetData, ExpWorksheetData.Worksheet.m_Shapes);
        }

        /// <summary>
        /// Returns true when anything was added. Recursive calls pass null for the worksheet data
        /// but share the ZOrder counter, ShapeList and GroupList with the outer call, so nested
        /// chart shapes are numbered in the same sequence.
        /// </summary>
        private bool Init(DataExpWorksheet ExpWorksheetData, ShapeCollection shapes)
        {
            bool ret = false;
            _Shapes = shapes;
            Shape shapeChart = null;
            // internal shapes of a chart sheet's chart;
            // nested calls for those shapes pass no worksheet data
            if (ExpWorksheetData != null && ExpWorksheetData.Worksheet.Type == SheetType.Chart)
            {
                // Only the first chart of a chart sheet is examined. Its own ChartObject shape is
                // skipped in the loop below.
                Chart chart = ExpWorksheetData.Worksheet.m_Charts[0];
                shapeChart = chart.ChartObject;
                if (chart.GetInternalShapes() != null && chart.GetInternalShapes().Count > 0)
                {
                    if (Init(null, chart.GetInternalShapes()))
                    { ret = true; }
                }
            }
            if (shapes != null)
            {
                foreach (Shape shape in shapes)
                {
                    // ZOrder is incremented before any skip, so every shape takes a number whether
                    // or not it is exported. ZOrder - 1 is the index into AlternateVmlShapes.
                    ZOrder++;
                    // The shape is treated as alternate when the worksheet holds a kept alternate
                    // VML shape at this position. This check always uses the field, even inside
                    // nested calls.
                    bool isAlternateShape = this.ExpWorksheetData != null && this.ExpWorksheetData.AlternateVmlShapes != null && this.ExpWorksheetData.AlternateVmlShapes[ZOrder - 1] != null;
                    if (shape == shapeChart)
                    {
                        continue;
                    }
                    // Pictures and OLE objects go through their helpers, and comments are never
                    // treated as alternate. Combo boxes marked IsAdditional are skipped, chart
                    // shapes recurse into the embedded chart's shapes, and any other type is
                    // ignored.
                    switch (shape.MsoDrawingType)
                    {
                        case MsoDrawingType.Picture:
                            if (InitPicture(ZOrder, (Picture)shape))
                                ret = true;
                            break;
                        case MsoDrawingType.OleObject:
                            InitOleObject(shape, ZOrder);
                            ret = true;
                            break;
                        case MsoDrawingType.Comment:
                            AddShape(ZOrder, new DataExpVMLShape(shape, false));
                            ret = true;
                            HasComment = true;
                            break;
                        case MsoDrawingType.ScrollBar:
                        case MsoDrawingType.RadioButton:
                        case MsoDrawingType.Label:
                        case MsoDrawingType.GroupBox:
                        case MsoDrawingType.Button:
                        case MsoDrawingType.Spinner:
                        case MsoDrawingType.CheckBox:
                        case MsoDrawingType.ListBox:
                        case MsoDrawingType.DialogBox:
                            AddShape(ZOrder, new DataExpVMLShape(shape, isAlternateShape));
                            HasFormCtrol = true;
                            ret = true;
                            break;
                        case MsoDrawingType.ComboBox:
                            if (!shape.IsAdditional)
                            {
                                AddShape(ZOrder, new DataExpVMLShape(shape, isAlternateShape));
                                HasFormCtrol = true;
                                ret = true;
                            }
                            break;
                        case MsoDrawingType.Chart:
                            Chart embeddedChart = ((ChartShape)shape).Embedded;
                            if (embeddedChart.GetInternalShapes() != null && embeddedChart.GetInternalShapes().Count > 0)
                            {
                                if (Init(null, embeddedChart.GetInternalShapes()))
                                { ret = true; }
                            }
                            break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Grouped shapes without an alternate entry are placed under their group's wrapper. Every
        /// other shape goes to the top-level ShapeList.
        /// </summary>
        private void AddShape(int zOrder, DataExpVMLShape vmlShape)
        {
            //alternate shape no need to consider group. if xlsx, group will be removed
            if (ExpWorksheetData.AlternateVmlShapes[zOrder - 1] == null && vmlShape.Shape.IsInGroup)
            {
                // The group wrapper is created and placed when its first exported child arrives,
                // so the group takes that child's position in order.
                DataExpVMLGroup expGroup = GetGroupShape(vmlShape.Shape.Group);
                expGroup.Children.Add(vmlShape);
            }
            else
            {
                ShapeList.Add(vmlShape);
            }
        }

        /// <summary>
        /// Finds an existing wrapper by reference to the same GroupShape, so each group gets one
        /// wrapper however many children it has.
        /// </summary>
        private DataExpVMLGroup GetGroupShape(GroupShape groupShape)
        {
            foreach (DataExpVMLGroup shape in GroupList)
            {
                if (shape.Shape == groupShape)
                {
                    return shape;
                }
            }
            DataExpVMLGroup dataExpShape = new DataExpVMLGroup(groupShape);
            GroupList.Add(dataExpShape);
            AddShape(-1, dataExpShape);
            return dataExpShape;
        }

        /// <summary>
        /// Always adds a VML picture for the object's preview and sets _hasVMLPics. An OLE record
        /// is built only for a linked object or one with embedded data.
        /// </summary>
        private bool InitOleObject(Shape shape, int i)
        {
            DataExpWhole whole = ExpWorksheetData.ExpData;
            OleObject oleObject = (OleObject)shape;
            DataExpVMLPicture dataPic = new DataExpVMLPicture(shape);
            if (oleObject.BlipId != 0)
            {
                // An unknown BlipId leaves the file name null, and then no image relationship is
                // added here or below.
                dataPic.VmlShapeImageFileName = (string)ExpWorksheetData.ExpData.ImageFileNameMap[oleObject.BlipId];
                if (dataPic.VmlShapeImageFileName != null)
                {
                    dataPic.VmlShapeImageDataRId = RelList.Add(ExpWorksheetData.ExpData.RelHelper.Image,
                        "../media/" + dataPic.VmlShapeImageFileName).Id;
                }
            }
            AddShape(i, dataPic);
            _hasVMLPics = true;
            bool isLink = oleObject.IsLink;
            byte[] data = null;
            if (!isLink)
            {
                data = oleObject.ObjectData2007;
            }
            if (isLink || data != null)
            {
                DataExpOleObject expDataOleObject = new DataExpOleObject();
                expDataOleObject.OleObj = oleObject;
                expDataOleObject.ShapeId = dataPic.IntSpId;
                // The first two characters of SpId are dropped before the rest is parsed as a
                // number.
                if (!string.IsNullOrEmpty(dataPic.SpId))
                {
                    expDataOleObject.SpId = PalFormatter.ParseInt(dataPic.SpId.Substring(2));
                }
                if (!isLink)
                {
                    string relType = ExpWorksheetData.ExpData.RelHelper.OleObject;
                    string fullName = null;
                    string extension = null;
                    // Native objects are always written as .bin. Other objects choose their
                    // extension and relationship type by the rules below.
                    if (oleObject.IsActualNative)
                    {
                        extension = ".bin";
                    }
                    else
                    {
                        bool is2007 = oleObject.Is2007File;

                        if (is2007 && ExpWorksheetData.ExpData._saveOptions is OoxmlSaveOptions
                            && ((OoxmlSaveOptions)ExpWorksheetData.ExpData._saveOptions)._EmbeddedOoxmlAsOleObject)
                        {
                            // When the save options ask for embedded OOXML as OLE, the package
                            // bytes are wrapped in a compound file under a "Package" stream
                            // carrying the object's CLSID. is2007 is cleared, so the relationship
                            // type stays OleObject.
                            expDataOleObject.ForceBin = true;
                            extension = ".bin";
                            is2007 = false;
                            FileSystem fs = new FileSystem(oleObject.Clsid);
                            MemoryStream ms = new MemoryStream(data);
                            fs.Root.Add("Package", ms);
                            using (MemoryStream output = new MemoryStream())
                            {
                                fs.Save(output);
                                output.Flush();
                                data = output.ToArray();
                            }
                            fs = null;

                        }
                        else
                        {
                            fullName = oleObject.m_sourceFullName;
                            FileFormatType ftype = oleObject.InnerFileFormatType;
                            // A PowerPoint slide is written as .bin with no source name.
                            if (ftype == FileFormatType.Ppt && oleObject.Clsid.Equals(GuidConstants.Slide))
                            {
                                extension = ".bin";
                                fullName = null;
                            }
                            else if (string.IsNullOrEmpty(fullName))
                            {
                                // Without a source name, PDF files and Word files from before Word
                                // 6 become .bin. Any other format takes the extension for its
                                // format, with .bin as the fallback.
                                if (ftype == FileFormatType.Pdf)
                                {
                                    extension = ".bin";
                                }
                                else if (ftype == FileFormatType.Doc && oleObject.IsBeforeWord6)
                                {
                                    extension = ".bin";
                                }
                                else
                                {
                                    extension = FileFormatUtil.FileFormatFormatToExtension(ftype, ".bin");
                                }
                            }
                            else
                            {
                                extension = PalPathUtil.GetExtension(fullName);
                                // A PDF source keeps its name but is renamed to .bin. The name is
                                // then URL-encoded and placed under xl/embeddings/.
                                if (ftype == FileFormatType.Pdf && extension == ".pdf")
                                {
                                    fullName = fullName.Replace(".pdf", ".bin");
                                    extension = ".bin";
                                }
                                fullName = "xl/embeddings/" + UrlHelper.UrlEncode(PalPathUtil.GetFileName(fullName));
                            }
                            if (is2007)
                            {
                                // Other 2007 files use the Package relationship type instead of
                                // OleObject.
                                relType = ExpWorksheetData.ExpData.RelHelper.Package;
                            }
                        }
                    }
                    BinaryEntryWriter fileData = new BinaryEntryWriter(data);
                    // fullName may be null here, in which case only the prefix, extension and
                    // running index are given. The returned index is stored back so the next
                    // object continues the count.
                    whole.OleObjectIndex = whole.AddEntry(fullName,
                        fileData, "xl/embeddings/oleObject", extension, whole.OleObjectIndex);
                    // The embedding relationship belongs to the worksheet, not to RelList, and
                    // points at the file name the writer ended up with.
                    expDataOleObject.RId = ExpWorksheetData.AddToRelList(relType,
                        "../embeddings/" + fileData.FileName).Id;
                    expDataOleObject.EmbededFileName = fileData.FileName;
                }
                if (dataPic.VmlShapeImageFileName != null)
                {
                    // The preview image is related from the worksheet as well as from the VML
                    // part's RelList above.
                    expDataOleObject.ImageRId = ExpWorksheetData.AddToRelList(whole.RelHelper.Image,
                        "../media/" + dataPic.VmlShapeImageFileName).Id;
                }
                ExpWorksheetData.OleObjDataList.Add(expDataOleObject);
                ExpWorksheetData.ExpData.AddOleContentType(expDataOleObject);
            }
            return true;

        }

        /// <summary>
        /// Only VML pictures are exported here. For any other picture it returns false so Init does
        /// not count it.
        /// </summary>
        private bool InitPicture(int ZOrder, Picture pic)
        {
            if (pic.IsVMLShape)
            {
                DataExpVMLPicture dataPic = new DataExpVMLPicture(pic);
                if (pic.BlipId != 0)
                {
                    dataPic.VmlShapeImageFileName = (string)ExpWorksheetData.ExpData.ImageFileNameMap[pic.BlipId];
                    if (dataPic.VmlShapeImageFileName != null)
                    {
                        dataPic.VmlShapeImageDataRId = RelList.Add(ExpWorksheetData.ExpData.RelHelper.Image,
                            "../media/" + dataPic.VmlShapeImageFileName).Id;
                    }
                }
                AddShape(ZOrder, dataPic);
                // A picture with kept ActiveX data counts as a form control. It gets the numeric
                // shape id and a kept VML shape type, or "#_x0000_t201" by default.
                if (pic.KeepActiveX != null)
                {
                    pic.KeepActiveX.ShapeId = dataPic.IntSpId;
                    if (pic.OpenXMLKeepData != null && pic.OpenXMLKeepData.VmlShapeType != null)
                    {
                        dataPic.ShapeType = pic.OpenXMLKeepData.VmlShapeType;
                    }
                    else
                    {
                        dataPic.ShapeType = "#_x0000_t201";
                    }

                    HasFormCtrol = true;
                }
                else
                {
                    _hasVMLPics = true;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the VML relationship id for a fill image, or null for other fill types or for
        /// empty image bytes.
        /// </summary>
        internal string AddFillImage(FillFormat fill)
        {
            byte[] imageBytes = null;
            ImageType imageType = ImageType.Png;
            switch (fill.FillType)
            {
                case FillType.Texture:
                    {
                        TextureFill textureFill = fill.TextureFill;
                        if (textureFill.RefImageIndex != -1)
                        {
                            DataExpWhole expData = ExpWorksheetData.ExpData;
                            // A texture that references a stored image reuses it through
                            // BlipIdRelMap with the index plus one, so repeated fills share one
                            // relationship.
                            return DataExpDrawing.InitBlipId(textureFill.RefImageIndex + 1, expData.RelHelper.Image, expData, BlipIdRelMap, RelList);
                        }
                        imageType = textureFill.ImageType;
                        imageBytes = textureFill.ImageData;
                        break;
                    }
                // Pattern fill bytes are written as PNG, because imageType keeps its initial value
                // in this case.
                case FillType.Pattern:
                    {
                        PatternFill patternFill = fill.PatternFill;
                        imageBytes = patternFill.ImageData;
                        break;
                    }
                default:
                    return null;
            }
            if (imageBytes == null || imageBytes.Length == 0) return null;
            AbstractEntryWriter image = ExpWorksheetData.ExpData.AddMediaEntry(imageBytes, imageType);
            return RelList.Add(ExpWorksheetData.ExpData.RelHelper.Image, "../media/" + image.FileName).Id;
        }
    }

    class DataExpVMLShape
    {
        [CXXRawPointerMember]
        internal Shape Shape;
        internal string Id;
        internal string SpId;
        internal string IntSpId;
        internal string ShapeType;

        /// <summary>
        /// The one-argument form treats the shape as alternate.
        /// </summary>
        internal DataExpVMLShape(Shape shape) : this(shape, true)
        {
        }

        /// <summary>
        /// Kept OpenXML data supplies Id and SpId first. An OLE object without a kept spid takes
        /// its numeric id from the trailing number of Id. IntSpId otherwise falls back to the
        /// drawing record.
        /// </summary>
        internal DataExpVMLShape(Shape shape, bool isAlternate)
        {
            Shape = shape;
            string prefix = "_x0000_s";
            if (shape.OpenXMLKeepData != null)
            {
                if (shape.OpenXMLKeepData.VmlShape_Id != null)
                {
                    Id = shape.OpenXMLKeepData.VmlShape_Id;
                    if (shape.OpenXMLKeepData.VmlShape_Spid == null)
                    {
                        switch (shape.MsoDrawingType)
                        {
                            case MsoDrawingType.OleObject:
                                IntSpId = OpenXMLUtil.CvtToString(OpenXMLUtil.GetStringEndNumber(Id));
                                break;
                        }
                    }
                }
                if (shape.OpenXMLKeepData.VmlShape_Spid != null)
                {
                    SpId = shape.OpenXMLKeepData.VmlShape_Spid;
                }

                if (IntSpId == null)
                {
                    // for 999xxx drawing id attribute
                    if (shape.m_drawingId < 1024 && shape.m_drawingId != shape.SpContainer.Sp.SpId)
                        IntSpId = OpenXMLUtil.CvtToString(shape.SpContainer.Sp.SpId);
                    else
                        IntSpId = OpenXMLUtil.CvtToString(shape.DrawingId);
                }
            }
            // Without a kept Id, OLE objects and alternate shapes are named "_x0000_s" plus the
            // record SpId; for example, SpId 1025 gives "_x0000_s1025". Pictures and non-alternate
            // shapes use the shape name.
            if (Id == null)
            {
                switch (shape.MsoDrawingType)
                {
                    case MsoDrawingType.OleObject:
                        IntSpId = OpenXMLUtil.CvtToString(shape.SpContainer.Sp.SpId);
                        Id = prefix + IntSpId;
                        break;
                    case MsoDrawingType.Picture:
                        Id = shape.Name;
                        break;
                    default:
                        if (isAlternate)
                        {
                            IntSpId = OpenXMLUtil.CvtToString(shape.SpContainer.Sp.SpId);
                            Id = prefix + IntSpId;
                            if (shape.KeepActiveX != null)
                            {
                                shape.KeepActiveX.ShapeId = IntSpId;
                            }
                        }
                        else
                        {
                            Id = shape.Name;
                        }
                        break;
                }
            }

            // Pictures without a kept spid get "_x0000_s" plus the record SpId, and this also
            // overwrites IntSpId.
            if (SpId == null)
            {
                switch (shape.MsoDrawingType)
                {
                    case MsoDrawingType.Picture:
                        IntSpId = OpenXMLUtil.CvtToString(shape.SpContainer.Sp.SpId);
                        SpId = prefix + IntSpId;
                        break;
                }
            }
        }
    }

    class DataExpVMLPicture : DataExpVMLShape
    {
        internal string VmlShapeImageDataRId;
        internal string VmlShapeImageFileName;
        /// <summary>
        /// Pictures are built through the one-argument base constructor, so they count as
        /// alternate, and they use VML shape type "#_x0000_t75".
        /// </summary>
        internal DataExpVMLPicture(Shape shape) : base(shape)
        {
            Shape = shape;
            ShapeType = "#_x0000_t75";
        }

    }

    class DataExpVMLGroup : DataExpVMLShape
    {
        /// <summary>
        /// Children holds the grouped shapes that AddShape places under this group.
        /// </summary>
        internal ArrayList Children = new ArrayList();
        internal string Coordorigin = null;
        internal string Coordsize = null;
        internal DataExpVMLGroup(Shape shape) : base(shape)
        {
        }
    }

    #endregion
}
