/// <summary>
/// Extends cmi with a method that returns an array of int indices.
/// </summary>
internal 
    interface IIntArrayProvider 
        :cmi {
        int[] GetIndices() ;
    }
