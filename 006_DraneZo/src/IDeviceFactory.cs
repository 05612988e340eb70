/// <summary>
/// Factory that creates shaders from symbol handles and buffers from elements and descriptors. It
/// also reads an element's buffer layout and builds views from a data source and a font.
/// </summary>
internal interface IDeviceFactory {
    IPathBuilder4 CreateShader(SymbolHandle symbol);
    IProviderSource CreateBuffer(ElementBase5 element, BufferDescriptor descriptor);
    ITextSource GetBufferLayout(ElementBase5 element);
    ICounterSource CreateView(IDataSource2 source, FontFile2 font);
}
