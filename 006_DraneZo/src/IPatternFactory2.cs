/// <summary>
/// Creates an async runner from a state stack and a render context.
/// </summary>
internal 
    interface IPatternFactory2 {
        IAsyncRunner Create(IStateStack  states,IRenderContext  context) ;
    }
