/*
 * Converts gradient stops to and from a binary layout. A 6-byte header holds the stop count twice
 * and the entry size 8 at byte 4. Each stop then takes 8 bytes: RGB in bytes 0 to 2, the
 * position's fraction as a 16-bit value at bytes 4 and 5, and its whole part at bytes 6 and 7.
 * SerializeGradientStops writes this layout. ReadGradientStops appends parsed stops to an existing
 * collection, while ReadGradientFillStops builds a new collection for a fill and can also mirror
 * it. Preset gradients and textures come as byte arrays from MsoFillFormatHelper.
 */
using System;

namespace Aspose.Cells
{
    internal sealed class GradientStopSerializer
    {
        public GradientStopSerializer()
        {

        }
        /// <summary>
        /// Positions are percentages from 0 to 100, stored as a fixed-point fraction of 1; the
        /// readers multiply by 100 to get them back.
        /// </summary>
        internal static byte[] SerializeGradientStops(Aspose.Cells.Drawing.GradientStopCollection stops)
        {
            var workbook = stops.GetParent().Workbook;
            // For example, two stops need 2 × 8 + 6 = 22 bytes.
            var data = new byte[stops.Count * 8 + 6];
            Array.Copy(BitConverter.GetBytes((ushort) stops.Count), 0, data, 0, 2);
            Array.Copy(BitConverter.GetBytes((ushort) stops.Count), 0, data, 2, 2);
            // Byte 4 holds the entry size that the readers check; byte 5, and byte 3 of every
            // entry, stay zero.
            data[4] = (byte) 8;
            var offset = 6;
            for (var i = 0; i < stops.Count; i++)
            {
                var stop = stops[i];
                // The color is resolved through the collection's owning workbook, and only its R,
                // G and B bytes are stored; alpha is not written.
                var color = stop.InternalColor.GetColor(workbook);
                data[offset] = color.R;
                data[offset + 1] = color.G;
                data[offset + 2] = color.B;
                // Worked example: position 50 gives 0.5, so whole is 0 and the fraction is 0.5 ×
                // 65536 = 32768; position 100 gives whole 1 and fraction 0.
                var whole = (int) (stop.Position / 100.0);
                Array.Copy(BitConverter.GetBytes((ushort) ((stop.Position / 100.0 - whole) * 65536.0)), 0,
                    data, offset + 4, 2);
                Array.Copy(BitConverter.GetBytes((ushort) whole), 0, data, offset + 6, 2);
                offset += 8;
            }

            return data;
        }

        /// <summary>
        /// Parses stops from data, adds each one to the given collection and returns it; null means
        /// the header check failed.
        /// </summary>
        internal static Aspose.Cells.Drawing.GradientStopCollection ReadGradientStops(
            Aspose.Cells.Drawing.GradientStopCollection stops, byte[] data, bool reverse)
        {
            var count = BitConverter.ToUInt16(data, 0);
            var entrySize = BitConverter.ToUInt16(data, 4);
            // The data is rejected only when the entry size is not 8 and count times entry size
            // also differs from the bytes after the header. With entry size 8 no length check is
            // made, and every entry is read as 8 bytes either way.
            if (entrySize != 8 && count * entrySize != data.Length - 6) return null;
            var offset = 6;
            for (var i = 0; i < count; i++)
            {
                var stop = new Aspose.Cells.Drawing.GradientStop(stops);
                // The three color bytes are packed as R<<16 + G<<8 + B, so bytes 255, 0, 0 give
                // 0xFF0000.
                stop.InternalColor.SetColor(ColorType.RGB, (data[offset] << 16) + (data[offset + 1] << 8) + data[offset + 2]);
                offset += 4;
                // After the 4-byte advance, offset points at the fraction, and offset + 2 is the
                // low byte of the whole part; 32768 with 0 gives (0.5 + 0) × 100 = 50.
                stop.Position = (BitConverter.ToUInt16(data, offset) / 65536.0f + data[offset + 2]) * 100f;
                offset += 4;
                // Reversing flips each position around 100 and inserts it at the front, so input
                // 0, 30 yields the list 70, 100 and positions stay ascending.
                if (reverse)
                {
                    stop.Position = 100.0 - stop.Position;
                    stops.InsertStop(0, stop);
                }
                else
                {
                    stops.AddStop(stop);
                }
            }

            return stops;
        }

        /// <summary>
        /// Looks up the preset's stored bytes and parses them with ReadGradientFillStops, passing
        /// reverse and mirror through.
        /// </summary>
        internal static Aspose.Cells.Drawing.GradientStopCollection CreatePresetGradientStops(
            Aspose.Cells.Drawing.GradientFill fill, Aspose.Cells.Drawing.GradientPresetType preset, bool reverse, bool mirror)
        {
            var data = Aspose.Cells.Drawing.MsoFillFormatHelper.GetPresetGradientBytes(preset);
            return ReadGradientFillStops(fill, data, reverse, mirror);
        }

        /// <summary>
        /// Parses like ReadGradientStops, but into a new collection owned by fill, followed by
        /// optional mirroring.
        /// </summary>
        internal static Aspose.Cells.Drawing.GradientStopCollection ReadGradientFillStops(
            Aspose.Cells.Drawing.GradientFill fill, byte[] data, bool reverse, bool mirror)
        {
            var count = BitConverter.ToUInt16(data, 0);
            var entrySize = BitConverter.ToUInt16(data, 4);
            if (entrySize != 8 && count * entrySize != data.Length - 6) return null;
            var offset = 6;
            var stops = new Aspose.Cells.Drawing.GradientStopCollection(fill);
            for (var i = 0; i < count; i++)
            {
                var stop = new Aspose.Cells.Drawing.GradientStop(stops);
                stop.InternalColor.SetColor(ColorType.RGB, (data[offset] << 16) + (data[offset + 1] << 8) + data[offset + 2]);
                offset += 4;
                stop.Position = (BitConverter.ToUInt16(data, offset) / 65536.0f + data[offset + 2]) * 100f;
                offset += 4;
                if (reverse)
                {
                    stop.Position = 100.0 - stop.Position;
                    stops.InsertStop(0, stop);
                }
                else
                {
                    stops.AddStop(stop);
                }
            }

            // Mirroring squeezes the first count stops into 0 to 50 and adds a copy of each at 100
            // minus its new position. Stops 0 and 100 become 0, 50 and a mirrored 100, because a
            // stop landing exactly at 50 gets no copy.
            if (mirror)
                for (var i = 0; i < count; i++)
                {
                    var stop = stops[i];
                    stop.Position = stop.Position / 2.0;
                    if (100.0 - stop.Position != stop.Position)
                    {
                        var mirrored = new Aspose.Cells.Drawing.GradientStop(stops);
                        mirrored.Position = 100.0 - stop.Position;
                        mirrored.InternalColor.CopyFrom(stop.InternalColor);
                        // Each copy is inserted at index count, after the originals, so later
                        // copies push earlier ones back and the mirrored half comes out in
                        // ascending position.
                        stops.InsertStop(count, mirrored);
                    }
                }

            return stops;
        }

        /// <summary>
        /// Maps each listed texture kind to its stored image bytes from MsoFillFormatHelper.
        /// </summary>
        internal static byte[] GetTextureBytes(Aspose.Cells.Drawing.TextureType texture)
        {
            switch (texture)
            {
                case Aspose.Cells.Drawing.TextureType.Newsprint: return
                    Aspose.Cells.Drawing.MsoFillFormatHelper.GetNewsprintTexture();
                case Aspose.Cells.Drawing.TextureType.RecycledPaper: return
                    Aspose.Cells.Drawing.MsoFillFormatHelper.GetRecycledPaperTexture();
                case Aspose.Cells.Drawing.TextureType.Parchment: return
                    Aspose.Cells.Drawing.MsoFillFormatHelper.GetParchmentTexture();
                case Aspose.Cells.Drawing.TextureType.Stationery: return
                    Aspose.Cells.Drawing.MsoFillFormatHelper.GetStationeryTexture();
                case Aspose.Cells.Drawing.TextureType.GreenMarble: return
                    Aspose.Cells.Drawing.MsoFillFormatHelper.GetGreenMarbleTexture();
                case Aspose.Cells.Drawing.TextureType.WhiteMarble: return
                    Aspose.Cells.Drawing.MsoFillFormatHelper.GetWhiteMarbleTexture();
                case Aspose.Cells.Drawing.TextureType.BrownMarble: return
                    Aspose.Cells.Drawing.MsoFillFormatHelper.GetBrownMarbleTexture();
                case Aspose.Cells.Drawing.TextureType.Granite: return
                    Aspose.Cells.Drawing.MsoFillFormatHelper.GetGraniteTexture();
                case Aspose.Cells.Drawing.TextureType.BlueTissuePaper: return
                    Aspose.Cells.Drawing.MsoFillFormatHelper.GetBlueTissuePaperTexture();
                case Aspose.Cells.Drawing.TextureType.PinkTissuePaper: return
                    Aspose.Cells.Drawing.MsoFillFormatHelper.GetPinkTissuePaperTexture();
                case Aspose.Cells.Drawing.TextureType.PurpleMesh: return
                    Aspose.Cells.Drawing.MsoFillFormatHelper.GetPurpleMeshTexture();
                case Aspose.Cells.Drawing.TextureType.Bouquet: return
                    Aspose.Cells.Drawing.MsoFillFormatHelper.GetBouquetTexture();
                case Aspose.Cells.Drawing.TextureType.Papyrus: return
                    Aspose.Cells.Drawing.MsoFillFormatHelper.GetPapyrusTexture();
                case Aspose.Cells.Drawing.TextureType.Canvas: return
                    Aspose.Cells.Drawing.MsoFillFormatHelper.GetCanvasTexture();
                case Aspose.Cells.Drawing.TextureType.Denim: return
                    Aspose.Cells.Drawing.MsoFillFormatHelper.GetDenimTexture();
                case Aspose.Cells.Drawing.TextureType.WovenMat: return
                    Aspose.Cells.Drawing.MsoFillFormatHelper.GetWovenMatTexture();
                case Aspose.Cells.Drawing.TextureType.WaterDroplets: return
                    Aspose.Cells.Drawing.MsoFillFormatHelper.GetWaterDropletsTexture();
                case Aspose.Cells.Drawing.TextureType.PaperBag: return
                    Aspose.Cells.Drawing.MsoFillFormatHelper.GetPaperBagTexture();
                case Aspose.Cells.Drawing.TextureType.FishFossil: return
                    Aspose.Cells.Drawing.MsoFillFormatHelper.GetFishFossilTexture();
                case Aspose.Cells.Drawing.TextureType.Sand: return
                    Aspose.Cells.Drawing.MsoFillFormatHelper.GetSandTexture();
                case Aspose.Cells.Drawing.TextureType.Cork: return
                    Aspose.Cells.Drawing.MsoFillFormatHelper.GetCorkTexture();
                case Aspose.Cells.Drawing.TextureType.Walnut: return
                    Aspose.Cells.Drawing.MsoFillFormatHelper.GetWalnutTexture();
                case Aspose.Cells.Drawing.TextureType.Oak: return
                    Aspose.Cells.Drawing.MsoFillFormatHelper.GetOakTexture();
                case Aspose.Cells.Drawing.TextureType.MediumWood: return
                    Aspose.Cells.Drawing.MsoFillFormatHelper.GetMediumWoodTexture();
                // Any texture type not listed above returns null.
                default:
                    return null;
            }
        }
    }
}
