/*
 * Holds four integer viewport fields and stores them as four 32-bit values through BinaryReader
 * and BinaryWriter. ReadState and WriteState use the same order, height, offsetY, offsetX, width,
 * which differs from the declaration order; changing one method without the other misreads stored
 * records.
 */
using System.IO;

internal sealed class ViewportState : RecordBase
    {
        private int _width;
        private int _height;
        private int _offsetX;
        private int _offsetY;
        
        internal int GetWidth(){
            return this._width;
        }
        internal void SetWidth(int width){
            this._width = width;
        }
        internal int GetHeight(){
            return this._height;
        }
        internal void SetHeight(int height){
            this._height = height;
        }
        internal int GetOffsetX(){
            return this._offsetX;
        }
        internal void SetOffsetX(int offsetX){
            this._offsetX = offsetX;
        }
        internal int GetOffsetY(){
            return this._offsetY;
        }
        internal void SetOffsetY(int offsetY){
            this._offsetY = offsetY;
        }

/// <summary>
/// Reads 16 bytes, each value little-endian as BinaryReader always reads them.
/// </summary>
protected override void ReadState(BinaryReader input)
        {
            SetHeight(input.ReadInt32());
            SetOffsetY(input.ReadInt32());
            SetOffsetX(input.ReadInt32());
            SetWidth(input.ReadInt32());
        }

protected override void WriteState(
        BinaryWriter output)
        {
            output.Write(GetHeight());
            output.Write(GetOffsetY());
            output.Write(GetOffsetX());
            output.Write(GetWidth());
        }
    }
