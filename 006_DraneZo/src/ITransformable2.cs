/// <summary>
/// Disposable data reader with a settable transform matrix that returns its state as an object.
/// </summary>
internal interface ITransformable2 : IDataReader, System.IDisposable
{
	IDrawingContext2 TransformMatrix
	{
		get;
		set;
	}

	object GetState();
}
