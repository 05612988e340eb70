/*
 * Declares small internal contracts in the global namespace. They cover value providers and sinks,
 * the stream, flag and string holders built on them, event registration, watermarked URL building
 * and watermark application, viewing service creation, signature processing, and state holders
 * with their factory. The generic holders all combine IValueProvider<bool> with IValueSink<T,
 * bool>, so each exposes a single bool GetValue alongside its own accessors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Galnoras.Data;
using Galnoras.Data.Signature;
using Galnoras.Engine.Viewing;
using Galnoras.Web.UI;
using Galnoras.Web.UI.EventHandling;

internal interface IValueProvider<T>
{
    T GetValue();
}

/// <summary>
/// IValueSink extends IValueProvider&lt;TValue&gt;, so a sink also reports a value. It takes input
/// either as a TInput or as text.
/// </summary>
internal interface IValueSink<TInput, TValue> : IValueProvider<TValue>
{
    void Accept(TInput value);
    void AcceptText(string value);
}

/// <summary>
/// Stream() and Stream(Stream) are overloads of one name, acting as a getter and a setter for the
/// held System.IO.Stream.
/// </summary>
internal interface IStreamHolder<T> : IValueProvider<bool>, IValueSink<T, bool>
{
    Stream Stream();
    void Stream(Stream stream);
}

internal interface IFlagSetter<T> : IValueProvider<bool>, IValueSink<T, bool>
{
    void SetFlag(string value);
    void SetFlag(bool value);
}

internal interface IEventRegistrar
{
    /// <summary>
    /// T appears only in the constraint, so the compiler cannot infer it and callers must name it
    /// explicitly, as in Register&lt;SomeEvent&gt;(subscriber).
    /// </summary>
    void Register<T>(IEventSubscriber subscriber) where T : IEvent;
    void Register(IEvent raisedEvent);
}

internal interface IFlagToggle
{
    void Toggle(bool value);
}

internal interface IBoolProvider
{
    bool IsReady();
}

internal interface IWatermarkedUrlBuilder
{
    string BuildUrl(string path, IImageUrlCreator urlCreator, string watermarkText, string fileDisplayName, int? watermarkColor, WatermarkPosition watermarkPosition, float watermarkWidth);
    /// <summary>
    /// This overload takes a delegate from a string and two ints to a string array instead of an
    /// IImageUrlCreator.
    /// </summary>
    string BuildUrl(string path, Func<string, int, int, string[]> urlFactory, string fileDisplayName, string watermarkText);
    string BuildUrl(string path);
    string BuildUrl(string path, IImageUrlCreator urlCreator);
}

internal interface IStringProvider
{
    string GetName();
}

internal interface IViewingServiceFactory
{
    ViewingService CreateViewingService(string storagePath, string tempPath);
    /// <summary>
    /// The second overload adds a SupportedStorageProvider plus access key, secret key, bucket
    /// name, region and endpoint strings.
    /// </summary>
    ViewingService CreateViewingService(SupportedStorageProvider storageProvider, string storagePath, string tempPath, string accessKey, string secretKey, string bucketName, string region, string endpoint);
}

internal interface IWatermarkApplier
{
    /// <summary>
    /// The three ApplyWatermark overloads take the content as bytes, a path or a Stream, share the
    /// same watermark options and all return bytes; watermarkColor may be null.
    /// </summary>
    byte[] ApplyWatermark(byte[] content, string watermarkText, bool isPdf, int? watermarkColor, WatermarkPosition watermarkPosition, float watermarkWidth);
    byte[] ApplyWatermark(string path, string watermarkText, bool isPdf, int? watermarkColor, WatermarkPosition watermarkPosition, float watermarkWidth);
    byte[] ApplyWatermark(Stream content, string watermarkText, bool isPdf, int? watermarkColor, WatermarkPosition watermarkPosition, float watermarkWidth);
    Stream OpenStream(int pageIndex, string path);
}

internal interface IStringFlagSetter<T> : IValueProvider<bool>, IValueSink<T, bool>
{
    void SetOption(string value);
    void SetOption(bool value);
}

internal interface IStringProperty<T> : IValueProvider<bool>, IValueSink<T, bool>
{
    string ReadValue();
    void WriteValue(string value);
}

internal interface ISignatureService
{
    Stream ProcessSignature(SignatureSignSettings settings, bool isPreview);
    Stream ProcessSignature(string documentPath, Stream documentStream, List<SignatureSignRecipientSettings> recipients, bool isPreview);
    bool VerifySignature(string documentPath, string signerName, Dictionary<string, byte[]> signatures);
    List<SignatureSignRecipientSettings> GetSignatureRecipients(SignatureDocument document, string recipientGuid);
    void ClearSignatures(SignatureDocument document);
}

internal interface IStateFactory
{
    IStateHolder CreateState();
}

internal interface IResettable
{
    void Reset();
}

internal interface IStateHolder
{
    bool HasPayload();
    object GetPayload();
    void Release();
}
