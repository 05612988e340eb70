using System;
using System.Diagnostics.CodeAnalysis;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion.FileTypes
{
    /// <summary>
    /// Represents 3d file formats.
    /// </summary>
    [Serializable]
    public sealed class ThreeDFileType : FileType
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public ThreeDFileType() { }

        /// <summary>
        /// 3D types can be both loaded and converted. Nothing is excluded as a source, while Ase,
        /// Jt, Vrml, X, Ma and Mb are excluded as targets. That array reads the entries above it,
        /// so it must stay after them.
        /// </summary>
        private ThreeDFileType(string extension, string mimeType) : base(extension, Resources._3D_FormatFamily, mimeType)
        {
        }

        /// <summary>
        /// FBX - the Autodesk format for 3D interchange.
        /// </summary>
        public static readonly ThreeDFileType Fbx = new ThreeDFileType(Resources.Fbx_Extension, Resources.Fbx_MimeType);

        /// <summary>
        /// 3DS - the standard format for storing 3D scene and model files.
        /// </summary>
        public static readonly ThreeDFileType ThreeDS = new ThreeDFileType(Resources._3Ds_Extension, Resources._3Ds_MimeType);

        /// <summary>
        /// 3MF - the standard file format to be exported from CAD software and sent to 3D printers.
        /// </summary>
        public static readonly ThreeDFileType ThreeMF = new ThreeDFileType(Resources._3Mf_Extension, Resources._3Mf_MimeType);

        /// <summary>
        /// AMF -  the standard file format to be exported from CAD software and sent to 3D printers.
        /// </summary>
        public static readonly ThreeDFileType Amf = new ThreeDFileType(Resources.Amf_Extension, Resources.Amf_MimeType);

        /// <summary>
        /// ASE - ASCII scene export format.
        /// </summary>
        public static readonly ThreeDFileType Ase = new ThreeDFileType(Resources.Ase_Extension, Resources.Ase_MimeType);

        /// <summary>
        /// RVM - represents a 3D model of scene, containing each element of the plant as a set of primitives.
        /// </summary>
        public static readonly ThreeDFileType Rvm = new ThreeDFileType(Resources.Rvm_Extension, Resources.Rvm_MimeType);

        /// <summary>
        /// DAE - a 3D assets exchange format.
        /// </summary>
        public static readonly ThreeDFileType Dae = new ThreeDFileType(Resources.Dae_Extension, Resources.Dae_MimeType);

        /// <summary>
        /// DRC - Draco - a library for compressing and decompressing 3D geometric meshes and point clouds.
        /// </summary>
        public static readonly ThreeDFileType Drc = new ThreeDFileType(Resources.Drc_Extension, Resources.Drc_MimeType);

        /// <summary>
        /// GLTF - GL Transmission Format is a specification for efficient transmission of 3D content.
        /// </summary>
        public static readonly ThreeDFileType Gltf = new ThreeDFileType(Resources.Gltf_Extension, Resources.Gltf_MimeType);

        /// <summary>
        /// OBJ - the Wavefront OBJ is an open file format for 3d models.
        /// </summary>
        public static readonly ThreeDFileType Obj = new ThreeDFileType(Resources.Obj_Extension, Resources.Obj_MimeType);

        /// <summary>
        /// PLY - a computer file format known as the Stanford Triangle format.
        /// </summary>
        public static readonly ThreeDFileType Ply = new ThreeDFileType(Resources.Ply_Extension, Resources.Ply_MimeType);

        /// <summary>
        /// JT - the native visualization format for CAD data, represented by Siemens.
        /// </summary>
        public static readonly ThreeDFileType Jt = new ThreeDFileType(Resources.Jt_Extension, Resources.Jt_MimeType);

        /// <summary>
        /// U3D - Universal 3D file format for embedding 3D data in a PDF file.
        /// </summary>
        public static readonly ThreeDFileType U3d = new ThreeDFileType(Resources.U3d_Extension, Resources.U3d_MimeType);

        /// <summary>
        /// USD - Universal Scene Description file format for 3D computer graphics data.
        /// </summary>
        public static readonly ThreeDFileType Usd = new ThreeDFileType(Resources.Usd_Extension, Resources.Usd_MimeType);

        /// <summary>
        /// USDZ - the Apple and Pixar augmented reality file format.
        /// </summary>
        public static readonly ThreeDFileType Usdz = new ThreeDFileType(Resources.Usdz_Extension, Resources.Usdz_MimeType);

        /// <summary>
        /// VRML - Virtual Reality Modeling Language is a standard file format for representing 3D interactive vector graphics.
        /// </summary>
        public static readonly ThreeDFileType Vrml = new ThreeDFileType(Resources.Vrml_Extension, Resources.Vrml_MimeType);

        /// <summary>
        /// X - the DirectX file format.
        /// </summary>
        public static readonly ThreeDFileType X = new ThreeDFileType(Resources.X_Extension, Resources.X_MimeType);

        /// <summary>
        /// GLB - Binary glTF.
        /// </summary>
        public static readonly ThreeDFileType Glb = new ThreeDFileType(Resources.Glb_Extension, Resources.Glb_MimeType);

        /// <summary>
        /// MA - a Maya ASCII format.
        /// </summary>
        public static readonly ThreeDFileType Ma = new ThreeDFileType(Resources.Ma_Extension, Resources.Ma_MimeType);

        /// <summary>
        /// MB - a Maya Binary format.
        /// </summary>
        public static readonly ThreeDFileType Mb = new ThreeDFileType(Resources.Mb_Extension, Resources.Mb_MimeType);

        /// <summary>
        /// Represents the file types, which is not supported as source.
        /// </summary>
        internal static readonly FileType[] ExcludedSourceTypes = Array.Empty<FileType>();

        /// <summary>
        /// Represents the file types, which is not supported as target.
        /// </summary>
        internal static readonly FileType[] ExcludedTargetTypes = new[] { Ase, Jt, Vrml, X, Ma, Mb };

        /// <summary>
        /// Gets load options based on the current file type.
        /// </summary>
        /// <returns>Load options.</returns>
        internal override LoadOptions CreateLoadOptions() => new ThreeDLoadOptions() { Format = this };

        /// <summary>
        /// Gets convert options based on the current file type.
        /// </summary>
        /// <returns>Convert options.</returns>
        internal override ConvertOptions CreateConvertOptions() => new ThreeDConvertOptions() { Format = this };
    }
}
