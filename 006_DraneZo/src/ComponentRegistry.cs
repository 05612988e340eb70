/// <summary>
/// Groups sixteen argument handlers under one parent that cannot be processed itself. GetChildren
/// returns the array that ProviderFactory.CreateProviders builds, obtained through a
/// PerThreadCache. Process always throws.
/// </summary>
[global::System.Serializable]
internal class ComponentRegistry : global::ArgumentHandler
{
    /// <summary>
    /// The factory delegate is bound to the shared ProviderFactory instance. PerThreadCache decides
    /// when CreateProviders runs and whether an array is reused between calls.
    /// </summary>
    private static global::PerThreadCache<global::ArgumentHandler[]> handlersCache = new global::PerThreadCache<global::ArgumentHandler[]>(new global::PerThreadCache<global::ArgumentHandler[]>.ValueFactory(ProviderFactory.Instance.CreateProviders));

    public override global::ArgumentHandler[] GetChildren()
    {
        global::ArgumentHandler[] result = handlersCache.GetValue();
        return result;
    }

    public override bool Process(global::ExecutionContext context)
    {
        // Processing the group directly is an error. The message ends with the runtime type, so a
        // subclass that reaches here can be identified.
        throw new global::System.Exception(global::StringDecoder2.GetString(1580233120) + GetType());
    }

    [global::System.Serializable]
    private sealed class ProviderFactory
    {
        public static readonly ProviderFactory Instance = new ProviderFactory();

        internal global::ArgumentHandler[] CreateProviders()
        {
            // Each call creates new handler instances, and GetChildren returns them in this order.
            return new global::ArgumentHandler[] { new global::IdentityTransformOperator(), new global::MatrixInitOperator(), new global::IdentityMatrixOperator(), new global::TransformOperation(), new global::TransformOperator(), new global::MatrixTransform(), new global::PlotOperator(), new global::TypeRegistry6(), new global::RotateAction(), new global::MatrixOperator(), new global::MatrixMultiplySurrogate(), new global::SerializableMatrixTransform(), new global::TransformPointCodec(), new global::MatrixTransform2(), new global::InvertedPointConverter(), new global::TransformMatrixMemento() };
        }
    }
}
