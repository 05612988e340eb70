/*
 * Disposable saver with a BeforeSave step and a Save step, both given SaveOptions.
 */
using System;

internal interface IPdfSaveable : IDisposable
{
    void BeforeSave(DraneZo.SaveOptions options);

    void Save(DraneZo.SaveOptions options);
}
