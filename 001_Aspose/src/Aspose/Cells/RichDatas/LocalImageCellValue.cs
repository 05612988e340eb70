/*
 * Represents an image stored in a cell by holding the position of its image in the workbook image
 * pool, an optional calc origin and optional alternative text. ToStructure stores the image as a
 * position in the rich data local image pool and adds the image index there when it is absent.
 * FromRichValue maps that position back through the same pool to the image index, and Image then
 * reads the bytes from the drawing image pool. The worksheets reference comes only from the
 * constructors that take sheets; FromRichValue and Image for a set index need one of those.
 */
using System;
using Aspose.Cells.Metas;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.RichDatas
{
    //https://learn.microsoft.com/en-gb/openspecs/office_standards/ms-xlsx/ff3e8116-cd45-4fb2-b077-b20c1ba7b518
    //Representation of an in-Grid image. The element tag name is <_localImage>.
    internal class LocalImageCellValue : CellRichValue
    {
        internal string _altText;
        internal string _Name;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal WorksheetCollection worksheets;

        internal override Metas.CellRichValueType Type => Metas.CellRichValueType.LocalImage;
        internal override int RefImageIndex => _RefImageIndex;
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        internal LocalImageCellValue(WorksheetCollection sheets, int refImageIndex, int calcOrigin, string altText) : this(sheets)
        {
            this._RefImageIndex = refImageIndex;
            this._CalcOrigin = calcOrigin;
            this._altText = altText;
        }
        /// <summary>
        /// -1 means not set: Image returns null for a missing image, and ToStructure leaves out
        /// CalcOrigin when it is -1.
        /// </summary>
        internal int _RefImageIndex = -1;
        internal int _CalcOrigin = -1;
        internal int _x = -1, _y = -1, _w = -1, _h = -1;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        internal LocalImageCellValue(WorksheetCollection sheets)
        {
            this.worksheets = sheets;
        }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        internal LocalImageCellValue()
        {
        }

        /// <summary>
        /// Always shows the fixed label "Picture" as the cell's text, whatever the image.
        /// </summary>
        internal override CellData CellDataValue
        {
            get
            {
                String label = "Picture";
                CellData cellData = new CellData();
                cellData.RawType = RawCellValueType.String;
                cellData.Value = label;
                return cellData;
            }
        }

        /// <summary>
        /// Retrieves image data.
        /// </summary>
        public override byte[] Image
        {
            get
            {
                if (_RefImageIndex == -1) return null;
                // Reads through the RefImageIndex property, which returns the same field checked
                // above.
                return worksheets.DggContainer.ImagePool[this.RefImageIndex].ImageData;
            }
        }

        /// <summary>
        /// Gets/Sets the alternative text of the image.
        /// </summary>
        public override string AltText
        {
            get { return _altText; }
            set
            {
                this._altText = value;
            }
        }


        internal override RichValue ToStructure(RichValueStructure valueStructure, RichDataSetting richDataSetting)
        {
            // Finds the image's position in the local image pool and appends the image index when
            // it is absent. With the pool [2, 5], image index 5 gives 1, while image index 9 turns
            // the pool into [2, 5, 9] and gives 2.
            int index0 = richDataSetting.GetLocalImageRvb(this._RefImageIndex);
            System.Collections.Generic.List<string> values = new System.Collections.Generic.List<string>();
            valueStructure._Name = "_localImage";
            valueStructure._keys = new System.Collections.Generic.List<RichValueKey>();
            RichValueKey rk = new RichValueKey("_rvRel:LocalImageIdentifier", RichValueKeyType.LocalImageIdentifier, RichValueValueType.IsInteger);
            valueStructure._keys.Add(rk);
            values.Add(PalFormatter.IntToStr(index0));

            // Optional keys are added only when set, so the structure's shape varies. An image at
            // pool position 1 with alt text "Logo" and no calc origin gets the identifier and Text
            // keys with the values ["1", "Logo"].
            if (this._CalcOrigin != -1)
            {
                rk = new RichValueKey("CalcOrigin", RichValueKeyType.CalcOrigin, RichValueValueType.IsInteger);
                valueStructure._keys.Add(rk);
                values.Add(PalFormatter.IntToStr(this._CalcOrigin));
            }
            if (this._altText != null)
            {
                rk = new RichValueKey("Text", RichValueKeyType.Text, RichValueValueType.IsText);
                valueStructure._keys.Add(rk);
                values.Add(this._altText);
            }

            string[] sr = new string[values.Count];
            int ii = 0;
            foreach (var item in values)
            {
                sr[ii++] = item;
            }
            RichValue value = new RichValue();
            value.ReadValues = sr;
            return value;
        }

        internal void FromRichValue(RichValue richValue)
        {
            // Read values pair with the structure keys by position, and keys of any other type are
            // ignored.
            var richValueStructure = worksheets.RichData.Structures[richValue.IndexOfStructure];
            for (int i = 0; i < richValueStructure.Keys.Count; i++)
            {
                var key = richValueStructure.Keys[i];

                switch (key.KeyType)
                {
                    case RichValueKeyType.LocalImageIdentifier:
                        // The stored number is a pool position that the local image pool turns
                        // back into an image index; int.Parse throws on non-numeric text.
                        int rvb = int.Parse(richValue.ReadValues[i]);

                        int _RefImageIndex = worksheets.RichData.LocalImagePool[rvb];

                        this._RefImageIndex = _RefImageIndex;
                        break;
                    case RichValueKeyType.Text:
                        this._altText = richValue.ReadValues[i];
                        break;
                    case RichValueKeyType.CalcOrigin:
                        this._CalcOrigin = int.Parse(richValue.ReadValues[i]);
                        break;
                }
            }
        }
    }
}
