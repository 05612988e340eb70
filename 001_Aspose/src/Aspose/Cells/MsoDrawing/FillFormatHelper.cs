/*
 * Converts between gradient stop collections and a packed color array: a 6-byte header with the
 * stop count and an entry size of 8, then per stop three color bytes, a zero byte and a
 * fixed-point position. ToColorArray writes the array from workbook display colors, and the
 * ToColorStops overloads read it back into stops, optionally reversed or mirrored. The preset
 * overload takes its array from MsoFillFormatHelper. ToTextureByteArray only maps each texture
 * type to the matching MsoFillFormatHelper getter.
 */
using System;
using System.Drawing;
namespace Aspose.Cells.MsoDrawing
{
    using System;
    using System.Drawing;
    using Aspose.Cells.Drawing;

    internal class FillFormatHelper
    {
        /// <summary>
        /// First 6 byte for color array header. 
        /// Color array header is a 6 byte value containing Number of colors and Length of each color.
        /// Each color in the array is 4 bytes
        /// </summary>
        internal static byte[] ToColorArray(GradientStopCollection stops)
        {
            Workbook wk = stops.GradientFill.m_Workbook;
            // Bytes 0-1 and 2-3 both get the stop count, and byte 5 stays zero.
            byte[] buff = new byte[stops.Count * 8 + 6];
            Array.Copy(BitConverter.GetBytes((ushort)stops.Count), 0, buff, 0, 2);
            Array.Copy(BitConverter.GetBytes((ushort)stops.Count), 0, buff, 2, 2);
            buff[4] = 8;//length of color.
            int index = 6;
            for (int i = 0; i < stops.Count; i++)
            {
                GradientStop gs = stops[i];
                // Resolved against the workbook so theme or indexed colors become plain RGB; alpha
                // is not stored.
                Color clr = gs.InternalColor.GetDisplayColor(wk);

                buff[index] = clr.R;
                buff[index + 1] = clr.G;
                buff[index + 2] = clr.B;

                // Position / 100 is split into an integer part at bytes 6-7 and a 16-bit fraction
                // at bytes 4-5. Position 50 gives 0 and 32768, and position 100 gives 1 and 0.
                int t = (int)(gs.Position / 100);
                Array.Copy(BitConverter.GetBytes((ushort)((gs.Position / 100.0 - t) * 65536)), 0, buff, index + 4, 2);
                Array.Copy(BitConverter.GetBytes((ushort)t), 0, buff, index + 6, 2);

                index += 8;
            }
            return buff;
        }

        internal static GradientStopCollection ToColorStops(GradientStopCollection stops, byte[] imageArray, bool isReverse)
        {
            int count = BitConverter.ToUInt16(imageArray, 0);
            int size = BitConverter.ToUInt16(imageArray, 4);
            // The array is rejected only when the entry size is not 8 and count * size also
            // differs from the bytes after the header.
            if (size != 8 && count * size != imageArray.Length - 6)
            {
                return null;
            }
            int index = 6;
            for (int i = 0; i < count; i++)
            {
                GradientStop stop = new GradientStop(stops);
                stop.InternalColor.SetInnerColor(ColorType.RGB, (imageArray[index] << 16) + (imageArray[index + 1] << 8) + imageArray[index + 2]);
                index += 4;
                // Reads the fraction word and only the low byte of the integer part: fraction
                // 32768 with integer 0 gives (0.5 + 0) * 100 = 50.
                stop.Position = (BitConverter.ToUInt16(imageArray, index) / 65536.0F + imageArray[index + 2]) * 100;
                index += 4;
                // Reversing mirrors each position to 100 - p and inserts at the front, so stops
                // come out in reverse order. Stops are added to the given collection without
                // clearing it, and that same collection is returned.
                if (isReverse)
                {
                    stop.Position = 100 - stop.Position;
                    stops.Insert(0, stop);
                }
                else
                {
                    stops.Add(stop);
                }
            }

            return stops;
        }


        /// <summary>
        /// Convert GradientPresetType(FillEffects in BIFF8) to a color array.
        /// </summary>
        internal static GradientStopCollection ToColorStops(GradientFill  fill, GradientPresetType type, bool isReverse, bool isDouble)
        {
            byte[] imageArray = MsoFillFormatHelper.GetPresetArray(type);
            return ToColorStops(fill, imageArray, isReverse, isDouble);
        }

        internal static GradientStopCollection ToColorStops(GradientFill fill, byte[] imageArray, bool isReverse, bool isDouble)
        {
            int count = BitConverter.ToUInt16(imageArray, 0);
            int size = BitConverter.ToUInt16(imageArray, 4);
            if (size != 8 && count * size != imageArray.Length - 6)
            {
                return null;
            }
            int index = 6;
            GradientStopCollection stops = new GradientStopCollection(fill);
            for (int i = 0; i < count; i++)
            {
                GradientStop stop = new GradientStop(stops);
                stop.InternalColor.SetInnerColor(ColorType.RGB, (imageArray[index] << 16) + (imageArray[index + 1] << 8) + imageArray[index + 2]);
                index += 4;
                stop.Position = (BitConverter.ToUInt16(imageArray, index) / 65536.0F + imageArray[index + 2]) * 100;
                index += 4;
                if (isReverse)
                {
                    stop.Position = 100 - stop.Position;
                    stops.Insert(0, stop);
                }
                else
                {
                    stops.Add(stop);
                }
            }
            // Squeezes the first count stops into 0..50 and mirrors each into 50..100 with the
            // same color. Inserting every mirror at index count keeps stops[i] pointing at the
            // originals and leaves the mirrors in ascending order. Stops 0, 40 and 100 become 0,
            // 20 and 50, then gain 80 and 100; a stop that lands on 50 gets no copy.
            if (isDouble)
            {
                for (int i = 0; i < count; i++)
                {
                    GradientStop stop = stops[i];
                    stop.Position /= 2;
                    if (100 - stop.Position != stop.Position)
                    {
                        GradientStop newStop = new GradientStop(stops);
                        newStop.Position = 100 - stop.Position;
                        newStop.InternalColor.InnerCopy(stop.InternalColor);
                        stops.Insert(count, newStop);
                    }
                }
            }
            return stops;
        }

        /// <summary>
        /// Convert TextureType to a image array.
        /// </summary>
        internal static byte[] ToTextureByteArray(TextureType type)
        {
            switch (type)
            {
                case TextureType.Newsprint:
                    return MsoFillFormatHelper.Texture_Newsprint();
                case TextureType.RecycledPaper:
                    return MsoFillFormatHelper.Texture_RecycledPaper();
                case TextureType.Parchment:
                    return MsoFillFormatHelper.Texture_Parchment();
                case TextureType.Stationery:
                    return MsoFillFormatHelper.Texture_Stationery();
                case TextureType.GreenMarble:
                    return MsoFillFormatHelper.Texture_GreenMarble();
                case TextureType.WhiteMarble:
                    return MsoFillFormatHelper.Texture_WhiteMarble();
                case TextureType.BrownMarble:
                    return MsoFillFormatHelper.Texture_BrownMarble();
                case TextureType.Granite:
                    return MsoFillFormatHelper.Texture_Granite();
                case TextureType.BlueTissuePaper:
                    return MsoFillFormatHelper.Texture_BlueTissuePaper();
                case TextureType.PinkTissuePaper:
                    return MsoFillFormatHelper.Texture_PinkTissuePaper();
                case TextureType.PurpleMesh:
                    return MsoFillFormatHelper.Texture_PurpleMesh();
                case TextureType.Bouquet:
                    return MsoFillFormatHelper.Texture_Bouquet();
                case TextureType.Papyrus:
                    return MsoFillFormatHelper.Texture_Papyrus();
                case TextureType.Canvas:
                    return MsoFillFormatHelper.Texture_Canvas();
                case TextureType.Denim:
                    return MsoFillFormatHelper.Texture_Denim();
                case TextureType.WovenMat:
                    return MsoFillFormatHelper.Texture_WovenMat();
                case TextureType.WaterDroplets:
                    return MsoFillFormatHelper.Texture_WaterDroplets();
                case TextureType.PaperBag:
                    return MsoFillFormatHelper.Texture_PaperBag();
                case TextureType.FishFossil:
                    return MsoFillFormatHelper.Texture_FishFossil();
                case TextureType.Sand:
                    return MsoFillFormatHelper.Texture_Sand();
                case TextureType.Cork:
                    return MsoFillFormatHelper.Texture_Cork();
                case TextureType.Walnut:
                    return MsoFillFormatHelper.Texture_Walnut();
                case TextureType.Oak:
                    return MsoFillFormatHelper.Texture_Oak();
                case TextureType.MediumWood:
                    return MsoFillFormatHelper.Texture_MediumWood();
                // Texture types without a case return null.
                default:
                    return null;
            }
        }


    }
}
