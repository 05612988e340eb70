/*
 * COM-visible, disposable buffer with get and set pairs for IStrokeStyle samples and for the left
 * and right float level arrays.
 */
using System;
[System.Runtime.InteropServices.ComVisible(true)]
[pmt(kar.All)]
internal interface IDataBuffer : mf, IFillSource, System.IDisposable
{
    IStrokeStyle[] GetSamples();
    void SetSamples(IStrokeStyle[] p0);
    float[] GetLeftLevels();
    void SetLeftLevels(float[] p0);
    float[] GetRightLevels();
    void SetRightLevels(float[] p0);
}
