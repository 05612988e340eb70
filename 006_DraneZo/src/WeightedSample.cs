/// <summary>
/// Holds an image source and a double array. Dispose disposes the source and nulls both fields, so
/// afterwards the getters return null and a repeated Dispose does nothing.
/// </summary>
internal sealed class WeightedSample:DisposableBase,IVectorSource,ComponentBase,System.IDisposable{private IImageSource2 source;private double[]values;public WeightedSample(IImageSource2 stream,double[]data){source=stream;values=data;}public IImageSource2 GetSource(){return source;}public double[]GetValues(){return values;}public override void Dispose(){if(source!=null){source.Dispose();source=null;}if(values!=null){values=null;}}}
