/// <summary>
/// Disposable item with a settable transform matrix that yields a drawing brush.
/// </summary>
internal 
    interface ITransformable 
        :ujt, IHasType, System.IDisposable {
        ITransformState  TransformMatrix { get;set; } 
        System.Drawing.Brush GetBrush() ;
    }
