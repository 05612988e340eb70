/// <summary>
/// Add returns a ModelElement; Transform takes a source, a matrix and a result, and returns
/// nothing.
/// </summary>
internal 
    interface IVectorMath2 {
        ModelElement Add(ModelElement  first,ModelElement  second) ;
        void  Transform(ModelElement  source,ModelElement  matrix,ModelElement  result) ;
    }
