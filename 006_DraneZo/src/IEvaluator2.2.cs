/// <summary>
/// Evaluates a function over arguments, or a fixed mix of numbers, strings, a flag and another
/// evaluator.
/// </summary>
internal 
    interface IEvaluator2 {
        object Evaluate(abez  function,object[]  arguments) ;
        object Evaluate(IEvaluator2  evaluator,float  firstValue,int  index,float  secondValue,string  firstText,string  secondText,string  thirdText,float  thirdValue,bool  flag) ;
    }
