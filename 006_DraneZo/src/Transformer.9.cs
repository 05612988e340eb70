/// <summary>
/// Generic delegate that takes a TransformInput of T and returns a T.
/// </summary>
internal delegate T Transformer<T>(TransformInput<T> input);
