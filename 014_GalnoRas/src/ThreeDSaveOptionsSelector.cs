/*
 * Picks the save options for a 3D scene from the requested output format. Each call builds a
 * lookup from fourteen 3D file types to parameterless factories, then runs only the factory that
 * matches the target format. The factory delegates live in static fields of a nested holder class
 * and are created the first time they are needed. Later calls reuse them, so only the dictionary
 * itself is rebuilt each time. Any format outside the table raises FileTypeNotSupportedException.
 */
using Aspose.ThreeD;

using Aspose.ThreeD.Formats;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using System;
using System.Collections.Generic;

internal sealed partial class ThreeDSaveOptionsSelector : ImageConverterBase<Aspose.ThreeD.Scene, Aspose.ThreeD.Formats.SaveOptions>
{
    /// <summary>
    /// Passes the load options straight to the image converter base.
    /// </summary>
    public ThreeDSaveOptionsSelector(GalnoRas.Conversion.Options.Load.LoadOptions loadOptions) : base(loadOptions)
    {
    }

    /// <summary>
    /// Builds the format table, looks up convertOptions.Format and returns the result of that one
    /// factory. For example, a Glb request runs only the Glb factory, and its result is returned
    /// directly.
    /// </summary>
    public override Aspose.ThreeD.Formats.SaveOptions CreateSaveOptions(Aspose.ThreeD.Scene scene, GalnoRas.Conversion.Options.Convert.ConvertOptions convertOptions)
    {
        // A new dictionary is created on every call. Dictionary.Add throws ArgumentException if
        // two keys compare equal, so each listed ThreeDFileType must be distinct under FileType
        // equality.
        System.Collections.Generic.Dictionary<GalnoRas.Conversion.FileTypes.FileType, System.Func<Aspose.ThreeD.Formats.SaveOptions>> factories = new System.Collections.Generic.Dictionary<GalnoRas.Conversion.FileTypes.FileType, System.Func<Aspose.ThreeD.Formats.SaveOptions>>();
        // Each entry uses the cached delegate when its field is set, or otherwise creates the
        // delegate, stores it and uses it. If two calls race, both may create one and the last
        // write remains, and either delegate points at the same method.
        factories.Add(GalnoRas.Conversion.FileTypes.ThreeDFileType.ThreeDS, ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.ThreeDSFactory ?? (ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.ThreeDSFactory = new global::System.Func<Aspose.ThreeD.Formats.SaveOptions>(ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.Instance.CreateThreeDSOptions)));
        factories.Add(GalnoRas.Conversion.FileTypes.ThreeDFileType.Amf, ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.AmfFactory ?? (ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.AmfFactory = new global::System.Func<Aspose.ThreeD.Formats.SaveOptions>(ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.Instance.CreateAmfOptions)));
        factories.Add(GalnoRas.Conversion.FileTypes.ThreeDFileType.Rvm, ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.RvmFactory ?? (ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.RvmFactory = new global::System.Func<Aspose.ThreeD.Formats.SaveOptions>(ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.Instance.CreateRvmOptions)));
        factories.Add(GalnoRas.Conversion.FileTypes.ThreeDFileType.Dae, ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.DaeFactory ?? (ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.DaeFactory = new global::System.Func<Aspose.ThreeD.Formats.SaveOptions>(ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.Instance.CreateDaeOptions)));
        factories.Add(GalnoRas.Conversion.FileTypes.ThreeDFileType.Drc, ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.DrcFactory ?? (ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.DrcFactory = new global::System.Func<Aspose.ThreeD.Formats.SaveOptions>(ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.Instance.CreateDrcOptions)));
        factories.Add(GalnoRas.Conversion.FileTypes.ThreeDFileType.Fbx, ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.FbxFactory ?? (ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.FbxFactory = new global::System.Func<Aspose.ThreeD.Formats.SaveOptions>(ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.Instance.CreateFbxOptions)));
        factories.Add(GalnoRas.Conversion.FileTypes.ThreeDFileType.Gltf, ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.GltfFactory ?? (ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.GltfFactory = new global::System.Func<Aspose.ThreeD.Formats.SaveOptions>(ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.Instance.CreateGltfOptions)));
        factories.Add(GalnoRas.Conversion.FileTypes.ThreeDFileType.Glb, ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.GlbFactory ?? (ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.GlbFactory = new global::System.Func<Aspose.ThreeD.Formats.SaveOptions>(ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.Instance.CreateGlbOptions)));
        factories.Add(GalnoRas.Conversion.FileTypes.ThreeDFileType.Obj, ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.ObjFactory ?? (ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.ObjFactory = new global::System.Func<Aspose.ThreeD.Formats.SaveOptions>(ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.Instance.CreateObjOptions)));
        factories.Add(GalnoRas.Conversion.FileTypes.ThreeDFileType.Ply, ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.PlyFactory ?? (ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.PlyFactory = new global::System.Func<Aspose.ThreeD.Formats.SaveOptions>(ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.Instance.CreatePlyOptions)));
        factories.Add(GalnoRas.Conversion.FileTypes.ThreeDFileType.U3d, ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.U3dFactory ?? (ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.U3dFactory = new global::System.Func<Aspose.ThreeD.Formats.SaveOptions>(ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.Instance.CreateU3dOptions)));
        factories.Add(GalnoRas.Conversion.FileTypes.ThreeDFileType.Usd, ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.UsdFactory ?? (ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.UsdFactory = new global::System.Func<Aspose.ThreeD.Formats.SaveOptions>(ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.Instance.CreateUsdOptions)));
        factories.Add(GalnoRas.Conversion.FileTypes.ThreeDFileType.Usdz, ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.UsdzFactory ?? (ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.UsdzFactory = new global::System.Func<Aspose.ThreeD.Formats.SaveOptions>(ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.Instance.CreateUsdzOptions)));
        // ThreeMF is the fourteenth and last entry; a new target needs its own Add line here and
        // its own cache field below.
        factories.Add(GalnoRas.Conversion.FileTypes.ThreeDFileType.ThreeMF, ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.ThreeMfFactory ?? (ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.ThreeMfFactory = new global::System.Func<Aspose.ThreeD.Formats.SaveOptions>(ThreeDSaveOptionsSelector.SaveOptionsFactoryCache.Instance.CreateThreeMfOptions)));
        // The lookup relies on FileType equality and hashing. Any format not in the table,
        // including a non-3D type, skips the factory call.
        if (factories.ContainsKey(convertOptions.Format))
        {
            // Only the matching factory runs, so no options object is built for the other thirteen
            // formats.
            return factories[convertOptions.Format]();
        }

        // Reached for every format without an entry in the table.
        throw new GalnoRas.Conversion.Exceptions.FileTypeNotSupportedException();
    }

    [global::System.Serializable]
    private sealed partial class SaveOptionsFactoryCache
    {
        /// <summary>
        /// Lazily filled delegate fields, one per format, read and written without locking by
        /// CreateSaveOptions.
        /// </summary>
        public static global::System.Func<Aspose.ThreeD.Formats.SaveOptions> ThreeDSFactory;
        public static global::System.Func<Aspose.ThreeD.Formats.SaveOptions> AmfFactory;
        public static global::System.Func<Aspose.ThreeD.Formats.SaveOptions> RvmFactory;
        public static global::System.Func<Aspose.ThreeD.Formats.SaveOptions> DaeFactory;
        public static global::System.Func<Aspose.ThreeD.Formats.SaveOptions> DrcFactory;
        public static global::System.Func<Aspose.ThreeD.Formats.SaveOptions> FbxFactory;
        public static global::System.Func<Aspose.ThreeD.Formats.SaveOptions> GltfFactory;
        public static global::System.Func<Aspose.ThreeD.Formats.SaveOptions> GlbFactory;
        public static global::System.Func<Aspose.ThreeD.Formats.SaveOptions> ObjFactory;
        public static global::System.Func<Aspose.ThreeD.Formats.SaveOptions> PlyFactory;
        public static global::System.Func<Aspose.ThreeD.Formats.SaveOptions> U3dFactory;
        public static global::System.Func<Aspose.ThreeD.Formats.SaveOptions> UsdFactory;
        public static global::System.Func<Aspose.ThreeD.Formats.SaveOptions> UsdzFactory;
        public static global::System.Func<Aspose.ThreeD.Formats.SaveOptions> ThreeMfFactory;
        /// <summary>
        /// The single holder instance whose methods the cached delegates are bound to.
        /// </summary>
        public static readonly ThreeDSaveOptionsSelector.SaveOptionsFactoryCache Instance = new ThreeDSaveOptionsSelector.SaveOptionsFactoryCache();
        public SaveOptionsFactoryCache()
        {
        }
    }
}
