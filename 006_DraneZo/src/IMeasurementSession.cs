/// <summary>
/// Disposable session that yields an IRasterSurface result and an array of doubles.
/// </summary>
internal interface IMeasurementSession:ISession,System.IDisposable{IRasterSurface GetResult();double[]GetValues();}
