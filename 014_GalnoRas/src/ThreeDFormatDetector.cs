/*
 * Maps the format the 3D library detects in a stream to this program's ThreeDFileType values.
 * DetectFileType rewinds the stream, asks FileFormat.Detect for the format, and looks it up in a
 * table rebuilt on every call. Formats outside the table fall back to a lookup by the format's
 * extension, and a stream with no detected format yields FileType.Unknown.
 */
using System.Collections.Generic;
using System.IO;
using Aspose.ThreeD;
using GalnoRas.Conversion.FileTypes;

internal sealed class ThreeDFormatDetector : FileTypeDetectorBase
{
    public ThreeDFormatDetector()
    {
    }

    public FileType DetectFileType(Stream stream)
    {
        // Detection reads from the start, so the stream must be seekable; setting Position on a
        // non-seekable stream throws.
        stream.Position = 0L;
        // Several library formats map to one type: all fourteen FBX variants become Fbx, both RVM
        // and both X encodings share one type each, and JT8 and JT9 both become Jt. glTF text and
        // binary stay apart as Gltf and Glb.
        Dictionary<FileFormat, FileType> dictionary = new Dictionary<FileFormat, FileType>();
        dictionary.Add(FileFormat.Discreet3DS, ThreeDFileType.ThreeDS);
        dictionary.Add(FileFormat.Microsoft3MF, ThreeDFileType.ThreeMF);
        dictionary.Add(FileFormat.AMF, ThreeDFileType.Amf);
        dictionary.Add(FileFormat.ASE, ThreeDFileType.Ase);
        dictionary.Add(FileFormat.RvmBinary, ThreeDFileType.Rvm);
        dictionary.Add(FileFormat.RvmText, ThreeDFileType.Rvm);
        dictionary.Add(FileFormat.Collada, ThreeDFileType.Dae);
        dictionary.Add(FileFormat.Draco, ThreeDFileType.Drc);
        dictionary.Add(FileFormat.FBX6100ASCII, ThreeDFileType.Fbx);
        dictionary.Add(FileFormat.FBX6100Binary, ThreeDFileType.Fbx);
        dictionary.Add(FileFormat.FBX7200ASCII, ThreeDFileType.Fbx);
        dictionary.Add(FileFormat.FBX7200Binary, ThreeDFileType.Fbx);
        dictionary.Add(FileFormat.FBX7300ASCII, ThreeDFileType.Fbx);
        dictionary.Add(FileFormat.FBX7300Binary, ThreeDFileType.Fbx);
        dictionary.Add(FileFormat.FBX7400ASCII, ThreeDFileType.Fbx);
        dictionary.Add(FileFormat.FBX7400Binary, ThreeDFileType.Fbx);
        dictionary.Add(FileFormat.FBX7500ASCII, ThreeDFileType.Fbx);
        dictionary.Add(FileFormat.FBX7500Binary, ThreeDFileType.Fbx);
        dictionary.Add(FileFormat.FBX7600ASCII, ThreeDFileType.Fbx);
        dictionary.Add(FileFormat.FBX7600Binary, ThreeDFileType.Fbx);
        dictionary.Add(FileFormat.FBX7700ASCII, ThreeDFileType.Fbx);
        dictionary.Add(FileFormat.FBX7700Binary, ThreeDFileType.Fbx);
        dictionary.Add(FileFormat.GLTF, ThreeDFileType.Gltf);
        dictionary.Add(FileFormat.GLTF2, ThreeDFileType.Gltf);
        dictionary.Add(FileFormat.GLTF2_Binary, ThreeDFileType.Glb);
        dictionary.Add(FileFormat.GLTF_Binary, ThreeDFileType.Glb);
        dictionary.Add(FileFormat.WavefrontOBJ, ThreeDFileType.Obj);
        dictionary.Add(FileFormat.PLY, ThreeDFileType.Ply);
        dictionary.Add(FileFormat.SiemensJT8, ThreeDFileType.Jt);
        dictionary.Add(FileFormat.SiemensJT9, ThreeDFileType.Jt);
        dictionary.Add(FileFormat.Universal3D, ThreeDFileType.U3d);
        dictionary.Add(FileFormat.USD, ThreeDFileType.Usd);
        dictionary.Add(FileFormat.USDZ, ThreeDFileType.Usdz);
        dictionary.Add(FileFormat.VRML, ThreeDFileType.Vrml);
        dictionary.Add(FileFormat.XBinary, ThreeDFileType.X);
        dictionary.Add(FileFormat.XText, ThreeDFileType.X);
        // Maya keeps ASCII and binary apart, as Ma and Mb.
        dictionary.Add(FileFormat.MayaASCII, ThreeDFileType.Ma);
        dictionary.Add(FileFormat.MayaBinary, ThreeDFileType.Mb);
        FileFormat fileFormat = FileFormat.Detect(stream, string.Empty);
        if ((object)fileFormat == null)
            return FileType.Unknown;
        if (dictionary.ContainsKey(fileFormat))
            return dictionary[fileFormat];
        // A format the library knows but the table lacks is resolved through its extension.
        return FileType.FromExtension(fileFormat.Extension);
    }
}
