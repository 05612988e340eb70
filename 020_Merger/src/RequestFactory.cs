using GalnoRas.Merger.Domain.Options;

internal static class RequestFactory
{
    public static MergeOptions BuildPageSplitRequest(IPageSplitOptions options, ILoadOptions loadOptions)
    {
        return new MergeOptions(PasswordParameterFactory.ToFileFormat(loadOptions.Type), loadOptions.Password, ModeConverter.Convert(options.Mode), options.Pages);
    }

    public static AdvancedOptions BuildTextSplitRequest(ITextSplitOptions options, ILoadOptions loadOptions)
    {
        return new AdvancedOptions(PasswordParameterFactory.ToFileFormat(loadOptions.Type), loadOptions.Password, options.LineNumbers, ModeConverter.Convert(options.Mode));
    }

    public static RangedDocumentSource BuildOrientationRequest(IOrientationOptions options, ILoadOptions loadOptions)
    {
        return new RangedDocumentSource(ModeConverter.Convert(options.Mode), PasswordParameterFactory.ToFileFormat(loadOptions.Type), loadOptions.Password, options.Pages);
    }

    public static IRotateOptions BuildRotateRequest(GalnoRas.Merger.Domain.Options.IRotateOptions options, ILoadOptions loadOptions)
    {
        return new IRotateOptions(PasswordParameterFactory.ToFileFormat(loadOptions.Type), loadOptions.Password, ModeConverter.Convert(options.Mode), options.Pages);
    }

    public static PageRange BuildSwapRequest(ISwapOptions options, ILoadOptions loadOptions)
    {
        return new PageRange(options.FirstPageNumber, options.SecondPageNumber, PasswordParameterFactory.ToFileFormat(loadOptions.Type), loadOptions.Password);
    }

    public static RangeOptions BuildMoveRequest(IMoveOptions options, ILoadOptions loadOptions)
    {
        return new RangeOptions(PasswordParameterFactory.ToFileFormat(loadOptions.Type), loadOptions.Password, options.PageNumberToMove, options.NewPageNumber);
    }

    public static ExtractParameters BuildPageRequest(IPageOptions options, ILoadOptions loadOptions)
    {
        return new ExtractParameters(PasswordParameterFactory.ToFileFormat(loadOptions.Type), loadOptions.Password, options.Pages);
    }

    public static RenderOptions2 BuildPreviewRequest(IPreviewOptions options, ILoadOptions loadOptions)
    {
        RenderOptions2 renderOptions = new RenderOptions2(options.Pages, PasswordParameterFactory.ToFileFormat(loadOptions.Type), loadOptions.Password);
        renderOptions.SetLeading(options.Width);
        renderOptions.SetTrailing(options.Height);
        renderOptions.SetStyle(ModeConverter.Convert(options.Mode));
        return renderOptions;
    }

    public static ClonedSource BuildRemoveRequest(IRemoveOptions options, ILoadOptions loadOptions)
    {
        return new ClonedSource(PasswordParameterFactory.ToFileFormat(loadOptions.Type), loadOptions.Password, options.Pages);
    }

    public static AddPasswordParameters BuildAddPasswordRequest(IAddPasswordOptions options, ILoadOptions loadOptions)
    {
        return new AddPasswordParameters(PasswordParameterFactory.ToFileFormat(loadOptions.Type), options.Password);
    }

    public static LabeledSource BuildUpdatePasswordRequest(IUpdatePasswordOptions options, ILoadOptions loadOptions)
    {
        return new LabeledSource(PasswordParameterFactory.ToFileFormat(loadOptions.Type), loadOptions.Password, options.NewPassword);
    }

    public static IDecryptOptions BuildLoadRequest(ILoadOptions loadOptions)
    {
        return new IDecryptOptions(PasswordParameterFactory.ToFileFormat(loadOptions.Type), loadOptions.Password);
    }
}
