/*
 * Render state that extends IImageProperties. It has an identifier and hsp.hss entries, plus
 * paired getters and setters for creator info, document info, version, border, padding, left, top,
 * bottom, width, height, x, y, z, index, count, depth, rank, size, offset, stride, scale, the gtf
 * mode, the enabled, visible and locked flags, an IStreamSource3 color, raw data bytes, a short,
 * two nullable shorts and a zvh style. GetValueAt reads a double by index; GetIdentifier,
 * GetEntries and GetValueAt have no setter.
 */
using System.Collections.Generic;

#pragma warning disable
// ReSharper disable All
internal interface IRenderState4: IImageProperties
{
    string GetIdentifier();
    IItemCollection3 GetCreatorInfo();
    void SetCreatorInfo(IItemCollection3 value);
    IEnumerable<hsp.hss> GetEntries();
    IDocumentInfo GetDocumentInfo();
    void SetDocumentInfo(IDocumentInfo value);
    int GetVersion();
    void SetVersion(int value);
    IBorderInfo GetBorder();
    void SetBorder(IBorderInfo value);
    IPaddingInfo GetPadding();
    void SetPadding(IPaddingInfo value);
    int GetLeft();
    void SetLeft(int value);
    int GetTop();
    void SetTop(int value);
    int GetBottom();
    void SetBottom(int value);
    int GetWidth();
    void SetWidth(int value);
    int GetHeight();
    void SetHeight(int value);
    int GetX();
    void SetX(int value);
    int GetY();
    void SetY(int value);
    int GetZ();
    void SetZ(int value);
    int GetIndex();
    void SetIndex(int value);
    int GetCount();
    void SetCount(int value);
    int GetDepth();
    void SetDepth(int value);
    int GetRank();
    void SetRank(int value);
    int GetSize();
    void SetSize(int value);
    int GetOffset();
    void SetOffset(int value);
    int GetStride();
    void SetStride(int value);
    float GetScale();
    void SetScale(float value);
    bool IsEnabled();
    void SetEnabled(bool value);
    gtf GetMode();
    void SetMode(gtf value);
    bool IsVisible();
    void SetVisible(bool value);
    bool IsLocked();
    void SetLocked(bool value);
    IStreamSource3 GetColor();
    void SetColor(IStreamSource3 value);
    byte[] GetData();
    void SetData(byte[] value);
    short GetShort();
    void SetShort(short value);
    short? GetNullableShort();
    void SetNullableShort(short? value);
    short? GetOptionalShort();
    void SetOptionalShort(short? value);
    zvh GetStyle();
    void SetStyle(zvh value);
    double GetValueAt(int index);
}
