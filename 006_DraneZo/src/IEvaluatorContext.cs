/// <summary>
/// Evaluation context that yields a typed value, a truth test and a priority.
/// </summary>
internal 
    interface IEvaluatorContext 
        :IAccessor, IValueAccessor {
        object Evaluate<T>() ;
        bool IsTrue() ;
        int GetPriority() ;
    }
