/*
 * Builds a Cr2Package from a TIFF-structured raw file by walking its directories. It starts with
 * the main IFD at byte 16, follows the next-IFD pointer after each directory to three further
 * IFDs, then reads the Exif and GPS directories named by pointer entries in the main IFD, and
 * inside Exif the maker-note and interoperability directories. Every directory is read by
 * ReadIfdEntries from the one stream returned by GetStream, and each read moves its Position, so
 * every step seeks before it reads. Raw entries pass through CollectTags and the tag table's btp
 * to become RawTag objects, which the Create*Package methods unpack with GetTagValue. Maker-note
 * entries are dispatched by id to Read* methods that decode fixed-layout records from each entry's
 * OverflowValue bytes in enum order, and all results are nested under one RawTiffTagPackage that
 * Cr2Package wraps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Metadata.Formats.Raw;
using GalnoRas.Metadata.Formats.Raw.Cr2;
using GalnoRas.Metadata.Formats.Raw.Tag;
using ImageTags = GalnoRas.Metadata.Formats.Image;

/// <summary>
/// All decoding starts in CreateRawPackage. The private helpers share the stream and reader that
/// the base class supplies through GetStream and GetReader, and the class declares no fields of its
/// own, so everything a helper needs arrives through its arguments or the stream's current
/// Position.
/// </summary>
internal sealed class Cr2PackageLoader : RawPackageReaderBase
{
    /// <summary>
    /// Returns true without reading anything; every byte of the file is parsed in CreateRawPackage.
    /// </summary>
    public override bool ReadPackage()
    {
        return true;
    }

    /// <summary>
    /// Walks the directories in a fixed order: main IFD, then its next pointer to IFD1, IFD1's next
    /// pointer to IFD2, IFD2's next pointer to IFD3, and last the sub-directories named by entries
    /// of the main IFD. The order matters because each pointer is read from a Position computed
    /// from the directory just read, and every ReadIfdEntries call seeks the shared stream
    /// somewhere else before returning.
    /// </summary>
    protected override RawPackage CreateRawPackage()
    {
        // The main IFD is read at the fixed byte 16 instead of at an offset taken from a header
        // field. The same constant is the base of the next-pointer computation a few steps below,
        // so both must change together.
        long tiffHeaderEnd = 16L;
        // The TiffStream wraps the same stream with base 0 and the file's byte order. In this
        // method it is only handed to CollectTags and asked for its tag table; the direct reads of
        // counts, entries and pointers go through GetReader instead.
        TiffStream tiffStream = new TiffStream(GetStream(), 0L, GetByteOrder());
        // tiffEntries keeps the raw entries with their four inline bytes intact. The loop after
        // the IFD chain needs these raw entries, not the converted tags, to follow the Exif and
        // GPS pointers.
        RawTiffTag[] tiffEntries = ReadIfdEntries((int)tiffHeaderEnd);
        RawTiffTag[] collected = CollectTags(tiffEntries, tiffStream);
        // The tag table's btp turns the collected RawTiffTag entries into RawTag objects, the form
        // CreateTiffTagPackage and GetTagValue work with.
        RawTag[] tags = tiffStream.GetTagTable().btp(collected);
        RawTiffTagPackage tiffPackage = CreateTiffTagPackage(tags);
        // A directory is a 2-byte count followed by 12-byte entries (2+2+4+4, the widths
        // ReadIfdEntry reads), and the 4-byte next-IFD pointer follows the last entry. With 14
        // tags the pointer sits at 16 + 2 + 168 = 186. Here the multiplier is tags.Length, the
        // number of converted tags.
        long firstIfdPointerPosition = tiffHeaderEnd + 2L + tags.Length * 12;

        // The explicit seek is required because ReadIfdEntries, and possibly CollectTags, have
        // left Position elsewhere, and the 4-byte read below takes its bytes from wherever
        // Position currently is.
        GetStream().Position = firstIfdPointerPosition;
        // The TIFF package records where the pointer is stored, not the offset it holds; the
        // offset goes to the IFD1 package a few steps later.
        tiffPackage.SetFirstIfdPointer(firstIfdPointerPosition);
        // The four bytes at the pointer position hold the offset of the next directory in the
        // chain, which this method calls the first IFD.
        uint firstIfdOffset = GetReader().ljd(GetStream(), 4);
        // The uint offset is cast to int for ReadIfdEntries, so a value above int.MaxValue wraps
        // to a negative int before the seek.
        RawTiffTag[] ifd1Entries = ReadIfdEntries((int)firstIfdOffset);
        collected = CollectTags(ifd1Entries, tiffStream);
        RawTag[] ifdTags = tiffStream.GetTagTable().btp(collected);
        // IFD1 keeps only the thumbnail offset and length as typed values; all of its converted
        // tags go into the package's constructor as well.
        RawIFD1Package ifd1Package = CreateIFD1Package(ifdTags);
        ifd1Package.SetFirstIfdOffset((long)firstIfdOffset);
        // The layout rule is the same as for the main IFD, but counted from the raw entries
        // ReadIfdEntries returned: an IFD at 5000 with 8 entries has its next pointer at 5000 + 2
        // + 96 = 5098. Adding an int to a uint makes the sum a long, so the result fits the
        // declared type.
        long secondIfdPointerPosition = firstIfdOffset + 2u + ifd1Entries.Length * 12;

        // This is the seek-then-read step again for the second link. The pointer's position is
        // stored on the TIFF package, and the offset read from it is stored on the IFD2 package.
        GetStream().Position = secondIfdPointerPosition;
        tiffPackage.SetSecondIfdPointer(secondIfdPointerPosition);
        uint secondIfdOffset = GetReader().ljd(GetStream(), 4);
        // IFD2 is read, collected and converted exactly as IFD1; CreateIFD2Package picks the image
        // geometry, strip and three extra ids from it.
        RawTiffTag[] ifd2Entries = ReadIfdEntries((int)secondIfdOffset);
        collected = CollectTags(ifd2Entries, tiffStream);
        ifdTags = tiffStream.GetTagTable().btp(collected);
        RawIFD2Package ifd2Package = CreateIFD2Package(ifdTags);
        ifd2Package.SetSecondIfdOffset((long)secondIfdOffset);
        // The third pointer's position is derived from IFD2's raw entry count, following the same
        // 2 + 12 × entries rule.
        long thirdIfdPointerPosition = secondIfdOffset + 2u + ifd2Entries.Length * 12;

        // IFD3 is the last directory followed in the chain; its own next-IFD pointer is never
        // read.
        GetStream().Position = thirdIfdPointerPosition;
        tiffPackage.SetThirdIfdPointer(thirdIfdPointerPosition);
        uint thirdIfdOffset = GetReader().ljd(GetStream(), 4);
        RawTiffTag[] ifd3Entries = ReadIfdEntries((int)thirdIfdOffset);
        collected = CollectTags(ifd3Entries, tiffStream);
        ifdTags = tiffStream.GetTagTable().btp(collected);
        RawIFD3Package ifd3Package = CreateIFD3Package(ifdTags);
        // After this step no later code depends on the stream Position left by the chain; every
        // sub-directory read below seeks to its own offset.
        ifd3Package.SetThirdIfdOffset((long)thirdIfdOffset);

        // Every maker-note record starts as null and is set only if the maker note holds an entry
        // with the matching id. A record that never appears stays null and is handed on as null in
        // the assignments after the loop.
        Cr2ExifTagPackage exifPackage = null;
        Cr2MakerNotePackage makerNotePackage = null;
        Cr2CameraSettingsPackage cameraSettings = null;
        Cr2FocalLengthPackage focalLength = null;
        Cr2ShotInfoPackage shotInfo = null;
        Cr2PanoramaPackage panorama = null;
        Cr2MovieInfoPackage movieInfo = null;
        Cr2AFInfoPackage afInfo = null;
        Cr2AFInfo2Package afInfo2 = null;
        Cr2WBInfoPackage wbInfo = null;
        Cr2TimeInfoPackage timeInfo = null;
        // afInfo3 has the same type as afInfo2 because the same reader decodes both record ids.
        Cr2AFInfo2Package afInfo3 = null;
        Cr2Functions1DPackage functions1D = null;
        Cr2PersonalFuncsPackage personalFuncs = null;
        Cr2PersonalFuncValuesPackage personalFuncValues = null;
        Cr2FileInfoPackage fileInfo = null;
        Cr2CropInfoPackage cropInfo = null;
        // functions2 is a RawCursorSet rather than a Cr2-specific package; it reaches the maker
        // note through SetCr2TagPackage.
        RawCursorSet functions2 = null;
        Cr2AspectInfoPackage aspectInfo = null;
        Cr2ProcessingPackage processing = null;
        Cr2ColorBalancePackage colorBalance = null;
        Cr2ModifiedInfoPackage modifiedInfo = null;
        Cr2SensorInfoPackage sensorInfo = null;
        Cr2ColorInfoPackage colorInfo = null;
        Cr2AFMicroAdjPackage afMicroAdj = null;
        Cr2VignettingCorr2Package vignettingCorr2 = null;
        Cr2LightingOptPackage lightingOpt = null;
        Cr2MultiExpPackage multiExp = null;
        Cr2LogInfoPackage logInfo = null;
        Cr2AFConfigPackage afConfig = null;
        // The interoperability and GPS packages also stay null unless their pointer entries are
        // present.
        InteroperabilityIFDPointerPackage interoperability = null;
        GpsIfdPackage gpsPackage = null;

        // The loop scans the main IFD's raw entries for two pointer ids and ignores every other
        // id. These are the same ids that CreateTiffTagPackage stores through SetExif and
        // SetGpsIfd.
        foreach (RawTiffTag entry in tiffEntries)
        {
            // The id is compared as ushort, which loses nothing because ReadIfdEntry filled it
            // from a 2-byte read.
            if ((ushort)entry.Id == 34665)
            {
                // The pointer's four inline bytes are read as an Int32 by BitConverter, which uses
                // the machine's byte order, and the result is the Exif directory's offset.
                int offset = BitConverter.ToInt32(entry.InlineValue, 0);
                // The Exif directory is read with the same entry layout as the main IFDs;
                // ReadIfdEntries seeks there, so the earlier Position does not matter.
                RawTiffTag[] exifEntries = ReadIfdEntries(offset);
                collected = CollectTags(exifEntries, tiffStream);
                tags = tiffStream.GetTagTable().btp(collected);
                // The cast holds because CreateExifTagPackage always constructs a
                // Cr2ExifTagPackage. The raw exifEntries are passed along so the maker-note offset
                // can be taken from inline bytes rather than from the converted tag.
                exifPackage = (Cr2ExifTagPackage)CreateExifTagPackage(tags, exifEntries);

                // Inside Exif only two entries lead further: the maker-note entry, which
                // CreateExifTagPackage stores through SetMakerNote, and the interoperability
                // pointer, which it stores through SetInteroperabilityIFDPointer.
                foreach (RawTiffTag exifEntry in exifEntries)
                {
                    // The switch compares the full 32-bit id; ReadIfdEntry filled it from 2 bytes,
                    // so its upper half is zero.
                    uint exifTagId = exifEntry.Id;

                    switch (exifTagId)
                    {
                        // The maker-note case reads a nested directory and then decodes the
                        // records it names.
                        case 37500:
                            {
                                // The maker-note offset is treated as the start of an ordinary
                                // count-plus-entries directory and read by the same ReadIfdEntries
                                // as the main IFDs.
                                offset = BitConverter.ToInt32(exifEntry.InlineValue, 0);
                                RawTiffTag[] makerNoteEntries = ReadIfdEntries(offset);
                                collected = CollectTags(makerNoteEntries, tiffStream);
                                tags = tiffStream.GetTagTable().btp(collected);
                                // The cast holds because CreateMakerNotePackage always constructs
                                // a Cr2MakerNotePackage; that method also keeps the inline offsets
                                // of the makerNoteEntries.
                                makerNotePackage = (Cr2MakerNotePackage)CreateMakerNotePackage(tags, makerNoteEntries);

                                // Each maker-note entry id chooses one record reader. Ids with no
                                // case are skipped here but may still be stored as offsets by
                                // CreateMakerNotePackage. If an id appears twice, the later
                                // entry's result replaces the earlier one.
                                foreach (RawTiffTag makerNoteEntry in makerNoteEntries)
                                {
                                    // A failure in any record reader is thrown on out of
                                    // CreateRawPackage, so one bad record stops the whole load
                                    // instead of being skipped.
                                    try
                                    {
                                        // The readers decode the entry's OverflowValue through
                                        // their own MemoryStream, not the file stream, so none of
                                        // them moves the shared Position.
                                        switch (makerNoteEntry.Id)
                                        {
                                            // Id 1 is read with a limit of entry.Count values; see
                                            // ReadCameraSettings.
                                            case 1:
                                                cameraSettings = ReadCameraSettings(makerNoteEntry);
                                                break;
                                            case 2:
                                                focalLength = ReadFocalLength(makerNoteEntry);
                                                break;
                                            // Id 4 is also limited by entry.Count; see
                                            // ReadShotInfo.
                                            case 4:
                                                shotInfo = ReadShotInfo(makerNoteEntry);
                                                break;
                                            case 5:
                                                panorama = ReadPanorama(makerNoteEntry);
                                                break;
                                            // Id 17 mixes 2-byte, 4-byte and raw-byte fields; see
                                            // ReadMovieInfo.
                                            case 17:
                                                movieInfo = ReadMovieInfo(makerNoteEntry);
                                                break;
                                            case 18:
                                                afInfo = ReadAFInfo(makerNoteEntry);
                                                break;
                                            // Ids 38 and 60 share ReadAFInfo2 and therefore the
                                            // Cr2AFInfo2Index layout; only the slot the result
                                            // lands in differs.
                                            case 38:
                                                afInfo2 = ReadAFInfo2(makerNoteEntry);
                                                break;
                                            // Id 41 starts with an 8-byte header before groups of
                                            // four values; see ReadWBInfo.
                                            case 41:
                                                wbInfo = ReadWBInfo(makerNoteEntry);
                                                break;
                                            case 53:
                                                timeInfo = ReadTimeInfo(makerNoteEntry);
                                                break;
                                            // The result for id 60 is stored as the AFInfo3 slot
                                            // on the maker note after the loop.
                                            case 60:
                                                afInfo3 = ReadAFInfo2(makerNoteEntry);
                                                break;
                                            case 144:
                                                functions1D = ReadFunctions1D(makerNoteEntry);
                                                break;
                                            case 145:
                                                personalFuncs = ReadPersonalFuncs(makerNoteEntry);
                                                break;
                                            case 146:
                                                personalFuncValues = ReadPersonalFuncValues(makerNoteEntry);
                                                break;
                                            case 147:
                                                fileInfo = ReadFileInfo(makerNoteEntry);
                                                break;
                                            case 152:
                                                cropInfo = ReadCropInfo(makerNoteEntry);
                                                break;
                                            // Id 153 is decoded into the RawCursorSet, while
                                            // CreateMakerNotePackage stores the same id's inline
                                            // offset through SetAspectOffset.
                                            case 153:
                                                functions2 = ReadFunctions2(makerNoteEntry);
                                                break;
                                            // Id 154 is the record that carries aspect ratio and
                                            // cropped-image geometry as 4-byte values.
                                            case 154:
                                                aspectInfo = ReadAspectInfo(makerNoteEntry);
                                                break;
                                            case 160:
                                                processing = ReadProcessing(makerNoteEntry);
                                                break;
                                            case 169:
                                                colorBalance = ReadColorBalance(makerNoteEntry);
                                                break;
                                            case 177:
                                                modifiedInfo = ReadModifiedInfo(makerNoteEntry);
                                                break;
                                            case 224:
                                                sensorInfo = ReadSensorInfo(makerNoteEntry);
                                                break;
                                            // The larger ids, from 16387 up, all use the same
                                            // dispatch; their readers differ only in field width
                                            // and in whether they bound their reads.
                                            case 16387:
                                                colorInfo = ReadColorInfo(makerNoteEntry);
                                                break;
                                            case 16403:
                                                afMicroAdj = ReadAFMicroAdj(makerNoteEntry);
                                                break;
                                            case 16406:
                                                vignettingCorr2 = ReadVignettingCorr2(makerNoteEntry);
                                                break;
                                            case 16408:
                                                lightingOpt = ReadLightingOpt(makerNoteEntry);
                                                break;
                                            case 16417:
                                                multiExp = ReadMultiExp(makerNoteEntry);
                                                break;
                                            case 16422:
                                                logInfo = ReadLogInfo(makerNoteEntry);
                                                break;
                                            // Id 16424 is read with a limit of entry.Count values,
                                            // like ids 1 and 4.
                                            case 16424:
                                                afConfig = ReadAFConfig(makerNoteEntry);
                                                break;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        throw ex;
                                    }
                                }

                                // This break leaves the Exif switch for the maker-note case; the
                                // outer loop then looks at the next Exif entry.
                                break;
                            }

                        // The interoperability directory is read like the others and converted by
                        // CreateInteroperabilityPackage, which keeps only ids 1 and 2.
                        case 40965:
                            {
                                try
                                {
                                    // As with the Exif pointer, the four inline bytes are read as
                                    // a machine-order Int32 and used as the directory's offset.
                                    offset = BitConverter.ToInt32(exifEntry.InlineValue, 0);
                                    RawTiffTag[] interopEntries = ReadIfdEntries(offset);
                                    collected = CollectTags(interopEntries, tiffStream);
                                    tags = tiffStream.GetTagTable().btp(collected);
                                    interoperability = CreateInteroperabilityPackage(tags);
                                }
                                catch (Exception ex)
                                {
                                    throw ex;
                                }

                                break;
                            }
                    }
                }
            }

            // The GPS test is a separate if, not an else; since an entry has one id, at most one
            // of the two branches runs for it.
            if ((ushort)entry.Id == 34853)
            {
                try
                {
                    // The GPS directory offset comes from the inline bytes in the same way as the
                    // Exif offset.
                    int gpsOffset = BitConverter.ToInt32(entry.InlineValue, 0);
                    RawTiffTag[] gpsEntries = ReadIfdEntries(gpsOffset);
                    collected = CollectTags(gpsEntries, tiffStream);
                    tags = tiffStream.GetTagTable().btp(collected);
                    // Every GPS tag is converted by CreateGpsIfdPackage, which wraps any failed
                    // cast in an Exception that names the tag id.
                    gpsPackage = CreateGpsIfdPackage(tags);
                    // gpsDataSize sums DataSize over the collected GPS entries. With DataSize
                    // values 4, 8 and 24 it becomes 36, and that total is what SetTiffHeaderOffset
                    // receives.
                    uint gpsDataSize = 0u;

                    // The loop runs over collected, the RawTiffTag array returned by CollectTags,
                    // not over the converted tags.
                    foreach (RawTiffTag gpsEntry in collected)
                    {
                        gpsDataSize += gpsEntry.DataSize;
                    }

                    tiffPackage.SetTiffHeaderOffset(gpsDataSize);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        // These assignments dereference makerNotePackage, and the later ones dereference
        // exifPackage. Those two are set only when the main IFD has the Exif pointer and the Exif
        // IFD has the maker-note entry, so the method depends on both being present; the
        // individual records may still be null.
        makerNotePackage.Cr2AFConfigPackage = afConfig;
        makerNotePackage.Cr2AFInfo2Package = afInfo2;
        makerNotePackage.Cr2AFInfo3Package = afInfo3;
        // The AFInfo record is attached through a setter method, while most others use properties;
        // either way the value may be null.
        makerNotePackage.SetAfInfoPackage(afInfo);
        makerNotePackage.Cr2AFMicroAdjPackage = afMicroAdj;
        makerNotePackage.Cr2AspectInfoPackage = aspectInfo;
        makerNotePackage.Cr2CameraSettingsPackage = cameraSettings;
        makerNotePackage.Cr2ColorBalancePackage = colorBalance;
        makerNotePackage.Cr2ColorInfoPackage = colorInfo;
        makerNotePackage.Cr2CropInfoPackage = cropInfo;
        makerNotePackage.Cr2FileInfoPackage = fileInfo;
        makerNotePackage.Cr2FocalLengthPackage = focalLength;
        makerNotePackage.Cr2Functions1DPackage = functions1D;
        // The RawCursorSet decoded from id 153 is attached through SetCr2TagPackage.
        makerNotePackage.SetCr2TagPackage(functions2);
        makerNotePackage.Cr2LightingOptPackage = lightingOpt;
        makerNotePackage.Cr2LogInfoPackage = logInfo;
        makerNotePackage.Cr2ModifiedInfoPackage = modifiedInfo;
        makerNotePackage.Cr2MovieInfoPackage = movieInfo;
        makerNotePackage.Cr2MultiExpPackage = multiExp;
        makerNotePackage.Cr2PanoramaPackage = panorama;
        makerNotePackage.Cr2PersonalFuncValuesPackage = personalFuncValues;
        makerNotePackage.Cr2PersonalFuncsPackage = personalFuncs;
        makerNotePackage.Cr2ProcessingPackage = processing;
        makerNotePackage.Cr2SensorInfoPackage = sensorInfo;
        makerNotePackage.Cr2ShotInfoPackage = shotInfo;
        makerNotePackage.Cr2TimeInfoPackage = timeInfo;
        // The vignetting record is attached through a setter method, like the AFInfo record above.
        makerNotePackage.SetVignettingCorr2Package(vignettingCorr2);
        makerNotePackage.Cr2WBInfoPackage = wbInfo;
        // This is the nesting order: the maker note and the interoperability package go into the
        // Exif package, and the Exif, GPS and IFD packages go into the TIFF package.
        exifPackage.SetMakerNotePackage(makerNotePackage);
        exifPackage.SetInteroperabilityIFDPointerPackage(interoperability);
        // gpsPackage is null when the main IFD has no GPS pointer entry.
        tiffPackage.SetGpsIfdPackage(gpsPackage);
        tiffPackage.SetRawExifTagPackage(exifPackage);
        tiffPackage.SetRawIFD1Package(ifd1Package);
        tiffPackage.SetRawIFD2Package(ifd2Package);
        tiffPackage.SetRawIFD3Package(ifd3Package);
        // The returned Cr2Package holds only the TIFF package; everything else is reached through
        // it.
        return new Cr2Package(tiffPackage);
    }

    /// <summary>
    /// Builds the GPS package. The constructor receives the whole tag array, then ids 0 to 31 each
    /// feed a typed setter and other ids are ignored. Each cast must match what GetTagValue
    /// returns: id 2 expects double[], which only a Rational or SRational tag with more than one
    /// value produces, while a single rational comes back as float.
    /// </summary>
    private GpsIfdPackage CreateGpsIfdPackage(RawTag[] tags)
    {
        GpsIfdPackage package = new GpsIfdPackage(tags);

        foreach (RawTag tag in tags)
        {
            // The try covers one tag at a time, so the first tag whose value fails to convert ends
            // the whole method.
            try
            {
                switch (tag.TagID)
                {
                    // Id 0 expects byte[]. A Byte tag with exactly one value comes back as a
                    // single byte, so this cast needs at least two bytes, or zero.
                    case 0:
                        package.SetGpsVersionId((byte[])GetTagValue(tag));
                        break;
                    // The reference ids expect string, which GetTagValue returns only for Ascii
                    // tags.
                    case 1:
                        package.SetGpsLatitudeRef((string)GetTagValue(tag));
                        break;
                    case 2:
                        package.SetGpsLatitude((double[])GetTagValue(tag));
                        break;
                    case 3:
                        package.SetGpsLongitudeRef((string)GetTagValue(tag));
                        break;
                    case 4:
                        package.SetGpsLongitude((double[])GetTagValue(tag));
                        break;
                    // Id 5 unboxes a byte, which needs a Byte tag with exactly one value; any
                    // other type or count fails the cast.
                    case 5:
                        package.SetGpsAltitudeRef((byte)GetTagValue(tag));
                        break;
                    // Id 6 unboxes a float. A single Rational or SRational gives one, and so does
                    // a Float tag, which returns its first element.
                    case 6:
                        package.SetGpsAltitude((float)GetTagValue(tag));
                        break;
                    // Id 7 expects double[], so it needs a rational tag with more than one value.
                    case 7:
                        package.SetGpsTimeStamp((double[])GetTagValue(tag));
                        break;
                    case 8:
                        package.SetGpsSatellites((string)GetTagValue(tag));
                        break;
                    case 9:
                        package.SetGpsStatus((string)GetTagValue(tag));
                        break;
                    case 10:
                        package.SetGpsMeasureMode((string)GetTagValue(tag));
                        break;
                    case 11:
                        package.SetGpsDOP((float)GetTagValue(tag));
                        break;
                    case 12:
                        package.SetGpsSpeedRef((string)GetTagValue(tag));
                        break;
                    case 13:
                        package.SetGpsSpeed((float)GetTagValue(tag));
                        break;
                    case 14:
                        package.SetGpsTrackRef((string)GetTagValue(tag));
                        break;
                    case 15:
                        package.SetGpsTrack((float)GetTagValue(tag));
                        break;
                    case 16:
                        package.SetGpsImgDirectionRef((string)GetTagValue(tag));
                        break;
                    case 17:
                        package.SetGpsImgDirection((float)GetTagValue(tag));
                        break;
                    case 18:
                        package.SetGpsMapDatum((string)GetTagValue(tag));
                        break;
                    case 19:
                        package.SetGpsDestLatitudeRef((string)GetTagValue(tag));
                        break;
                    case 20:
                        package.SetGpsDestLatitude((double[])GetTagValue(tag));
                        break;
                    case 21:
                        package.SetGpsDestLongitudeRef((string)GetTagValue(tag));
                        break;
                    case 22:
                        package.SetGpsDestLongitude((double[])GetTagValue(tag));
                        break;
                    case 23:
                        package.SetGpsDestBearingRef((string)GetTagValue(tag));
                        break;
                    case 24:
                        package.SetGpsDestBearing((float)GetTagValue(tag));
                        break;
                    case 25:
                        package.SetGpsDestDistanceRef((string)GetTagValue(tag));
                        break;
                    case 26:
                        package.SetGpsDestDistance((float)GetTagValue(tag));
                        break;
                    case 27:
                        package.SetGpsProcessingMethod((string)GetTagValue(tag));
                        break;
                    // Id 28 unboxes a ushort, which needs a single-value Short tag.
                    case 28:
                        package.SetGpsAreaInformation((ushort)GetTagValue(tag));
                        break;
                    case 29:
                        package.SetGpsDateStamp((string)GetTagValue(tag));
                        break;
                    // Id 30 also needs a single-value Short tag.
                    case 30:
                        package.SetGpsDifferential((ushort)GetTagValue(tag));
                        break;
                    // Id 31 unboxes a float, as for altitude.
                    case 31:
                        package.SetGpsHPositioningError((float)GetTagValue(tag));
                        break;
                }
            }
            catch (Exception)
            {
                // Catching Exception here also catches the ArgumentOutOfRangeException that
                // GetTagValue throws for an unknown type, as well as cast failures.
                uint tagId = tag.TagID;
                // The new message is a StringTable text followed by the decimal tag id, for
                // example that text plus "6" for a failed altitude. The caught exception is not
                // attached to the new one.
                throw new Exception(StringTable.GetTagName(-510305622) + tagId.ToString());
            }
        }

        return package;
    }

    /// <summary>
    /// Builds the interoperability package with a parameterless constructor, so unlike the other
    /// builders it does not receive the tag array. There is no try/catch here, so a failed cast
    /// propagates as it is.
    /// </summary>
    private InteroperabilityIFDPointerPackage CreateInteroperabilityPackage(RawTag[] tags)
    {
        InteroperabilityIFDPointerPackage package = new InteroperabilityIFDPointerPackage();

        foreach (RawTag tag in tags)
        {
            switch (tag.TagID)
            {
                // Id 1 expects an Ascii tag.
                case 1:
                    package.SetTagInteropIndex((string)GetTagValue(tag));
                    break;
                // Id 2 expects byte[], so a one-byte Byte tag would fail the cast, as in the GPS
                // version id.
                case 2:
                    package.SetTagInteropVersion((byte[])GetTagValue(tag));
                    break;
            }
        }

        return package;
    }

    /// <summary>
    /// Seeks to offset, reads the entry count, then reads that many 12-byte entries one after
    /// another. This leaves Position right after the last entry, where a next-IFD pointer would
    /// start. Entries whose type reads as 0 are dropped, so the returned array can be shorter than
    /// the count: with count 10 and one type-0 entry, 9 come back, yet all 10 were consumed.
    /// </summary>
    private RawTiffTag[] ReadIfdEntries(int offset)
    {
        // The seek is what lets callers call this method in any order; it does not depend on where
        // earlier reads left the stream.
        GetStream().Position = (long)offset;
        // The count is read with width 2; a count of 0 gives an empty array and moves Position
        // only past the count.
        int count = GetReader().ljh(GetStream(), 2);
        List<RawTiffTag> entries = new List<RawTiffTag>();

        for (int i = 0; i < count; i++)
        {
            // ReadIfdEntry reads from the current Position, so the entries must be read strictly
            // in sequence.
            RawTiffTag entry = ReadIfdEntry();

            // A type-0 entry is still read in full before being skipped, so the stream stays
            // aligned on the next 12-byte entry.
            if ((ushort)entry.Type != 0)
            {
                entries.Add(entry);
            }
        }

        return entries.ToArray();
    }

    /// <summary>
    /// Reads one entry field by field from the current Position: a 2-byte id, a 2-byte type, a
    /// 4-byte count and the 4 value bytes, which are kept raw in InlineValue. The value bytes are
    /// not interpreted here; callers turn them into offsets with BitConverter.
    /// </summary>
    private RawTiffTag ReadIfdEntry()
    {
        ushort id = GetReader().ljh(GetStream(), 2);
        ushort type = GetReader().ljh(GetStream(), 2);
        uint count = GetReader().ljd(GetStream(), 4);
        // The four value bytes are copied as they are, whatever the type and count, so a value
        // that fits inline and an offset to data elsewhere look alike at this point.
        byte[] value = GetReader().heb(GetStream(), 4);
        RawTiffTag entry = new RawTiffTag();
        entry.Id = (uint)id;
        // The type number is cast to RawTagType without a range check, so a number the enum does
        // not name is kept as it is.
        entry.Type = (RawTagType)type;
        entry.Count = count;
        entry.InlineValue = value;
        return entry;
    }

    /// <summary>
    /// Decodes the record as consecutive 4-byte signed values, one per Cr2VignettingCorr2Index
    /// value in ascending numeric order, the order Enum.GetValues returns. A value's byte offset
    /// depends on its place in that order, not on its number: with enum values 1, 2 and 5, the
    /// third read covers bytes 8 to 11. Four indices also reach typed setters.
    /// </summary>
    private Cr2VignettingCorr2Package ReadVignettingCorr2(RawTiffTag entry)
    {
        Cr2VignettingCorr2Package package = new Cr2VignettingCorr2Package();
        int value;
        List<RawTag> tags = new List<RawTag>();

        // The using disposes the MemoryStream after the loop. Nothing checks the length, so the
        // method assumes OverflowValue holds 4 bytes for every enum value.
        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            foreach (Cr2VignettingCorr2Index index in (Cr2VignettingCorr2Index[])Enum.GetValues(typeof(Cr2VignettingCorr2Index)))
            {
                // The read happens before the switch, so every index consumes its 4 bytes whether
                // or not it has a setter.
                value = GetReader().lje(stream, 4);

                switch (index)
                {
                    case Cr2VignettingCorr2Index.PeripheralLightingSetting:
                        package.SetPeripheralLightingSetting(value);
                        break;
                    case Cr2VignettingCorr2Index.ChromaticAberrationSetting:
                        package.SetChromaticAberrationSetting(value);
                        break;
                    case Cr2VignettingCorr2Index.DistortionCorrectionSetting:
                        package.SetDistortionCorrectionSetting(value);
                        break;
                    case Cr2VignettingCorr2Index.DigitalLensOptimizerSetting:
                        package.SetDigitalLensOptimizerSetting(value);
                        break;
                }

                // Every index becomes an SLong tag whose id is the index value, not a file tag id.
                // Ids can therefore repeat across records, but each record's tags go into its own
                // package.
                tags.Add(new ImageTags.RawSLongTag((uint)index, new int[] { value }));
            }
        }

        package.AddTagArray(tags.ToArray());
        // The package carries both the typed setter values and the full tag array added just
        // before this return.
        return package;
    }

    /// <summary>
    /// Decodes a record of 4-byte fields in enum order. AFMicroAdjMode is read as an int,
    /// AFMicroAdjValue as 4 raw bytes converted by kvz, and every other index as an int that is
    /// only stored as a tag. Each index consumes exactly 4 bytes, so the offsets stay the same
    /// whatever the field types.
    /// </summary>
    private Cr2AFMicroAdjPackage ReadAFMicroAdj(RawTiffTag entry)
    {
        Cr2AFMicroAdjPackage package = new Cr2AFMicroAdjPackage();
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            int intValue;

            foreach (Cr2AFMicroAdjIndex index in (Cr2AFMicroAdjIndex[])Enum.GetValues(typeof(Cr2AFMicroAdjIndex)))
            {
                switch (index)
                {
                    // The mode case reads its own value and uses continue, which skips the generic
                    // read at the bottom so the same 4 bytes are not read twice.
                    case Cr2AFMicroAdjIndex.AFMicroAdjMode:
                        intValue = GetReader().lje(stream, 4);
                        tags.Add(new ImageTags.RawSLongTag((uint)index, new int[] { intValue }));
                        package.SetAFMicroAdjMode(intValue);
                        continue;
                    case Cr2AFMicroAdjIndex.AFMicroAdjValue:
                        // The 4 bytes pass through heb and kvz and are narrowed to float, then
                        // stored as a RawDoubleTag, so the tag holds the float widened back to
                        // double.
                        float floatValue = (float)GetReader().kvz(GetReader().heb(stream, 4));
                        tags.Add(new ImageTags.RawDoubleTag((uint)index, new double[] { floatValue }));
                        package.SetAFMicroAdjValue(floatValue);
                        // continue again skips the generic read below.
                        continue;
                }

                // Only indices that no case handles get here, and they are kept as SLong tags
                // without a typed setter.
                intValue = GetReader().lje(stream, 4);
                tags.Add(new ImageTags.RawSLongTag((uint)index, new int[] { intValue }));
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Decodes consecutive 2-byte values, one per Cr2ColorInfoIndex in ascending order. Three
    /// indices feed setters and all of them become Short tags. A record with n indices needs 2n
    /// bytes, so 3 indices take 6 bytes, and nothing checks the length against that.
    /// </summary>
    private Cr2ColorInfoPackage ReadColorInfo(RawTiffTag entry)
    {
        Cr2ColorInfoPackage package = new Cr2ColorInfoPackage();
        ushort value;
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            foreach (Cr2ColorInfoIndex index in (Cr2ColorInfoIndex[])Enum.GetValues(typeof(Cr2ColorInfoIndex)))
            {
                // The read comes before the switch, so indices without a setter still advance the
                // stream by 2 bytes and keep later fields aligned.
                value = (ushort)GetReader().ljg(stream, 2);

                switch (index)
                {
                    case Cr2ColorInfoIndex.Saturation:
                        package.SetSaturation(value);
                        break;
                    case Cr2ColorInfoIndex.ColorTone:
                        package.SetColorTone(value);
                        break;
                    case Cr2ColorInfoIndex.ColorSpace:
                        package.SetColorSpace(value);
                        break;
                }

                // The tag list keeps every value read, including those with no setter.
                tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Same 2-byte pattern as ReadColorInfo, with ten indices named in the switch. The fifth index
    /// in enum order starts at byte 8 of OverflowValue, whatever its numeric value.
    /// </summary>
    private Cr2SensorInfoPackage ReadSensorInfo(RawTiffTag entry)
    {
        Cr2SensorInfoPackage package = new Cr2SensorInfoPackage();
        ushort value;
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            foreach (Cr2SensorInfoIndex index in (Cr2SensorInfoIndex[])Enum.GetValues(typeof(Cr2SensorInfoIndex)))
            {
                // Each value is read before the switch, so every enum member, named below or not,
                // takes one 2-byte slot.
                value = (ushort)GetReader().ljg(stream, 2);

                switch (index)
                {
                    case Cr2SensorInfoIndex.SensorWidth:
                        package.SetSensorWidth(value);
                        break;
                    case Cr2SensorInfoIndex.SensorHeight:
                        package.SetSensorHeight(value);
                        break;
                    case Cr2SensorInfoIndex.SensorLeftBorder:
                        package.SetSensorLeftBorder(value);
                        break;
                    case Cr2SensorInfoIndex.SensorTopBorder:
                        package.SetSensorTopBorder(value);
                        break;
                    case Cr2SensorInfoIndex.SensorRightBorder:
                        package.SetSensorRightBorder(value);
                        break;
                    case Cr2SensorInfoIndex.SensorBottomBorder:
                        package.SetSensorBottomBorder(value);
                        break;
                    case Cr2SensorInfoIndex.BlackMaskLeftBorder:
                        package.SetBlackMaskLeftBorder(value);
                        break;
                    case Cr2SensorInfoIndex.BlackMaskTopBorder:
                        package.SetBlackMaskTopBorder(value);
                        break;
                    case Cr2SensorInfoIndex.BlackMaskRightBorder:
                        package.SetBlackMaskRightBorder(value);
                        break;
                    case Cr2SensorInfoIndex.BlackMaskBottomBorder:
                        package.SetBlackMaskBottomBorder(value);
                        break;
                }

                // Every index becomes a Short tag whose id is the index value.
                tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Same 2-byte layout as ReadProcessing: one value per Cr2ModifiedInfoIndex in ascending enum
    /// order, with eleven indices feeding setters and all indices stored as Short tags.
    /// </summary>
    private Cr2ModifiedInfoPackage ReadModifiedInfo(RawTiffTag entry)
    {
        Cr2ModifiedInfoPackage package = new Cr2ModifiedInfoPackage();
        ushort value;
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            foreach (Cr2ModifiedInfoIndex index in (Cr2ModifiedInfoIndex[])Enum.GetValues(typeof(Cr2ModifiedInfoIndex)))
            {
                // The unconditional read keeps the record aligned for indices that have no case.
                value = (ushort)GetReader().ljg(stream, 2);

                switch (index)
                {
                    case Cr2ModifiedInfoIndex.ModifiedToneCurve:
                        package.SetModifiedToneCurve(value);
                        break;
                    case Cr2ModifiedInfoIndex.ModifiedSharpness:
                        package.SetModifiedSharpness(value);
                        break;
                    case Cr2ModifiedInfoIndex.ModifiedSharpnessFreq:
                        package.SetModifiedSharpnessFreq(value);
                        break;
                    case Cr2ModifiedInfoIndex.ModifiedSensorRedLevel:
                        package.SetModifiedSensorRedLevel(value);
                        break;
                    case Cr2ModifiedInfoIndex.ModifiedSensorBlueLevel:
                        package.SetModifiedSensorBlueLevel(value);
                        break;
                    case Cr2ModifiedInfoIndex.ModifiedWhiteBalanceRed:
                        package.SetModifiedWhiteBalanceRed(value);
                        break;
                    case Cr2ModifiedInfoIndex.ModifiedWhiteBalanceBlue:
                        package.SetModifiedWhiteBalanceBlue(value);
                        break;
                    case Cr2ModifiedInfoIndex.ModifiedWhiteBalance:
                        package.SetModifiedWhiteBalance(value);
                        break;
                    case Cr2ModifiedInfoIndex.ModifiedColorTemp:
                        package.SetModifiedColorTemp(value);
                        break;
                    case Cr2ModifiedInfoIndex.ModifiedPictureStyle:
                        package.SetModifiedPictureStyle(value);
                        break;
                    case Cr2ModifiedInfoIndex.ModifiedDigitalGain:
                        package.SetModifiedDigitalGain(value);
                        break;
                }

                // The tag is added after the switch, so the tag list and the setter calls stay in
                // step index by index.
                tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Decodes one 2-byte value per Cr2ColorBalanceIndex in enum order. Each WB_RGGB index gets a
    /// single value here, not a group of four; the grouped form appears only in ReadWBInfo.
    /// </summary>
    private Cr2ColorBalancePackage ReadColorBalance(RawTiffTag entry)
    {
        Cr2ColorBalancePackage package = new Cr2ColorBalancePackage();
        ushort value;
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            foreach (Cr2ColorBalanceIndex index in (Cr2ColorBalanceIndex[])Enum.GetValues(typeof(Cr2ColorBalanceIndex)))
            {
                // Each value is read before the switch, so indices without a setter still advance
                // the stream by 2 bytes.
                value = (ushort)GetReader().ljg(stream, 2);

                switch (index)
                {
                    case Cr2ColorBalanceIndex.WB_RGGBLevelsAuto:
                        package.SetWBRGGBLevelsAuto(value);
                        break;
                    case Cr2ColorBalanceIndex.WB_RGGBLevelsDaylight:
                        package.SetWBRGGBLevelsDaylight(value);
                        break;
                    case Cr2ColorBalanceIndex.WB_RGGBLevelsShade:
                        package.SetWBRGGBLevelsShade(value);
                        break;
                    case Cr2ColorBalanceIndex.WB_RGGBLevelsCloudy:
                        package.SetWBRGGBLevelsCloudy(value);
                        break;
                    case Cr2ColorBalanceIndex.WB_RGGBLevelsTungsten:
                        package.SetWBRGGBLevelsTungsten(value);
                        break;
                    case Cr2ColorBalanceIndex.WB_RGGBLevelsFluorescent:
                        package.SetWBRGGBLevelsFluorescent(value);
                        break;
                    case Cr2ColorBalanceIndex.WB_RGGBLevelsFlash:
                        package.SetWBRGGBLevelsFlash(value);
                        break;
                    case Cr2ColorBalanceIndex.WB_RGGBLevelsKelvin:
                        package.SetWBRGGBLevelsKelvin(value);
                        break;
                    case Cr2ColorBalanceIndex.WB_RGGBBlackLevels:
                        package.SetWBRGGBBlackLevels(value);
                        break;
                }

                // Every index value becomes the id of a Short tag.
                tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Decodes one 2-byte value per Cr2ProcessingIndex in ascending enum order; thirteen indices
    /// feed setters. With exactly those thirteen the record needs 26 bytes, and no length check is
    /// made.
    /// </summary>
    private Cr2ProcessingPackage ReadProcessing(RawTiffTag entry)
    {
        Cr2ProcessingPackage package = new Cr2ProcessingPackage();
        ushort value;
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            foreach (Cr2ProcessingIndex index in (Cr2ProcessingIndex[])Enum.GetValues(typeof(Cr2ProcessingIndex)))
            {
                // Each value is read before the switch, so indices without a setter still advance
                // the stream by 2 bytes.
                value = (ushort)GetReader().ljg(stream, 2);

                switch (index)
                {
                    case Cr2ProcessingIndex.ToneCurve:
                        package.SetToneCurve(value);
                        break;
                    case Cr2ProcessingIndex.Sharpness:
                        package.SetSharpness(value);
                        break;
                    case Cr2ProcessingIndex.SharpnessFrequency:
                        package.SetSharpnessFrequency(value);
                        break;
                    case Cr2ProcessingIndex.SensorRedLevel:
                        package.SetSensorRedLevel(value);
                        break;
                    case Cr2ProcessingIndex.SensorBlueLevel:
                        package.SetSensorBlueLevel(value);
                        break;
                    case Cr2ProcessingIndex.WhiteBalanceRed:
                        package.SetWhiteBalanceRed(value);
                        break;
                    case Cr2ProcessingIndex.WhiteBalanceBlue:
                        package.SetWhiteBalanceBlue(value);
                        break;
                    case Cr2ProcessingIndex.WhiteBalance:
                        package.SetWhiteBalance(value);
                        break;
                    case Cr2ProcessingIndex.ColorTemperature:
                        package.SetColorTemperature(value);
                        break;
                    case Cr2ProcessingIndex.PictureStyle:
                        package.SetPictureStyle(value);
                        break;
                    case Cr2ProcessingIndex.DigitalGain:
                        package.SetDigitalGain(value);
                        break;
                    case Cr2ProcessingIndex.WBShiftAB:
                        package.SetWBShiftAB(value);
                        break;
                    case Cr2ProcessingIndex.WBShiftGM:
                        package.SetWBShiftGM(value);
                        break;
                }

                // Each value is kept as a Short tag whether or not it had a setter.
                tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Decodes consecutive 4-byte signed values, one per Cr2AspectInfoIndex in enum order, and
    /// stores all of them as SLong tags. With only the five named indices the record takes 20
    /// bytes, and a cropped width would come from the second 4-byte slot if CroppedImageWidth were
    /// second in enum order.
    /// </summary>
    private Cr2AspectInfoPackage ReadAspectInfo(RawTiffTag entry)
    {
        Cr2AspectInfoPackage package = new Cr2AspectInfoPackage();
        int value;
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            foreach (Cr2AspectInfoIndex index in (Cr2AspectInfoIndex[])Enum.GetValues(typeof(Cr2AspectInfoIndex)))
            {
                // Each 4-byte value is read before the switch, so every index advances the stream.
                value = GetReader().lje(stream, 4);

                switch (index)
                {
                    case Cr2AspectInfoIndex.AspectRatio:
                        package.SetAspectRatio(value);
                        break;
                    case Cr2AspectInfoIndex.CroppedImageWidth:
                        package.SetCroppedImageWidth(value);
                        break;
                    case Cr2AspectInfoIndex.CroppedImageHeight:
                        package.SetCroppedImageHeight(value);
                        break;
                    case Cr2AspectInfoIndex.CroppedImageLeft:
                        package.SetCroppedImageLeft(value);
                        break;
                    case Cr2AspectInfoIndex.CroppedImageTop:
                        package.SetCroppedImageTop(value);
                        break;
                }

                // Every value becomes an SLong tag whose id is the index value.
                tags.Add(new ImageTags.RawSLongTag((uint)index, new int[] { value }));
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Decodes the record into the numbered settings of a RawCursorSet, 4 bytes per index in enum
    /// order. Reading stops as soon as Position reaches the end of OverflowValue, so a 12-byte
    /// record fills only the first three indices in enum order, and the settings paired with later
    /// indices are never assigned here.
    /// </summary>
    private RawCursorSet ReadFunctions2(RawTiffTag entry)
    {
        RawCursorSet package = new RawCursorSet();
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            package.Position = stream.Length;

            // The stored Position is the record's byte length, which is set before any value is
            // read.
            foreach (Cr2Functions2Index index in (Cr2Functions2Index[])Enum.GetValues(typeof(Cr2Functions2Index)))
            {
                // The check runs once before each 4-byte read and compares Position with Length;
                // it does not check that 4 full bytes remain.
                if (stream.Position >= stream.Length)
                {
                    break;
                }

                // The value is read before the switch, so indices without a case would still
                // consume 4 bytes.
                int value = GetReader().lje(stream, 4);

                switch (index)
                {
                    // This switch is the only place that pairs an index name with a numbered
                    // field; each SettingNN follows the case order, Setting01 to Setting99.
                    // Reordering cases or renumbering fields changes which index lands where.
                    case Cr2Functions2Index.ExposureLevelIncrements:
                        package.Setting01 = value;
                        break;
                    case Cr2Functions2Index.ISOSpeedIncrements:
                        package.Setting02 = value;
                        break;
                    case Cr2Functions2Index.ISOSpeedRange:
                        package.Setting03 = value;
                        break;
                    case Cr2Functions2Index.AEBAutoCancel:
                        package.Setting04 = value;
                        break;
                    case Cr2Functions2Index.AEBSequence:
                        package.Setting05 = value;
                        break;
                    case Cr2Functions2Index.AEBShotCount:
                        package.Setting06 = value;
                        break;
                    case Cr2Functions2Index.SpotMeterLinkToAFPoint:
                        package.Setting07 = value;
                        break;
                    case Cr2Functions2Index.SafetyShift:
                        package.Setting08 = value;
                        break;
                    case Cr2Functions2Index.UsableShootingModes:
                        package.Setting09 = value;
                        break;
                    case Cr2Functions2Index.UsableMeteringModes:
                        package.Setting10 = value;
                        break;
                    case Cr2Functions2Index.ExposureModeInManual:
                        package.Setting11 = value;
                        break;
                    case Cr2Functions2Index.ShutterSpeedRange:
                        package.Setting12 = value;
                        break;
                    case Cr2Functions2Index.ApertureRange:
                        package.Setting13 = value;
                        break;
                    case Cr2Functions2Index.ApplyShootingMeteringMode:
                        package.Setting14 = value;
                        break;
                    case Cr2Functions2Index.FlashSyncSpeedAv:
                        package.Setting15 = value;
                        break;
                    case Cr2Functions2Index.AEMicroadjustment:
                        package.Setting16 = value;
                        break;
                    case Cr2Functions2Index.FEMicroadjustment:
                        package.Setting17 = value;
                        break;
                    case Cr2Functions2Index.SameExposureForNewAperture:
                        package.Setting18 = value;
                        break;
                    case Cr2Functions2Index.ExposureCompAutoCancel:
                        package.Setting19 = value;
                        break;
                    case Cr2Functions2Index.AELockMeterModeAfterFocus:
                        package.Setting20 = value;
                        break;
                    case Cr2Functions2Index.LongExposureNoiseReduction:
                        package.Setting21 = value;
                        break;
                    case Cr2Functions2Index.HighISONoiseReduction:
                        package.Setting22 = value;
                        break;
                    case Cr2Functions2Index.HighlightTonePriority:
                        package.Setting23 = value;
                        break;
                    case Cr2Functions2Index.AutoLightingOptimizer:
                        package.Setting24 = value;
                        break;
                    // The mapping stays one-to-one in the middle of the list, so ETTLII goes to
                    // Setting25 and the next case to Setting26.
                    case Cr2Functions2Index.ETTLII:
                        package.Setting25 = value;
                        break;
                    case Cr2Functions2Index.ShutterCurtainSync:
                        package.Setting26 = value;
                        break;
                    case Cr2Functions2Index.FlashFiring:
                        package.Setting27 = value;
                        break;
                    case Cr2Functions2Index.ViewInfoDuringExposure:
                        package.Setting28 = value;
                        break;
                    case Cr2Functions2Index.LCDIlluminationDuringBulb:
                        package.Setting29 = value;
                        break;
                    case Cr2Functions2Index.InfoButtonWhenShooting:
                        package.Setting30 = value;
                        break;
                    case Cr2Functions2Index.ViewfinderWarnings:
                        package.Setting31 = value;
                        break;
                    case Cr2Functions2Index.LVShootingAreaDisplay:
                        package.Setting32 = value;
                        break;
                    case Cr2Functions2Index.LVShootingAreaDisplay2:
                        package.Setting33 = value;
                        break;
                    case Cr2Functions2Index.USMLensElectronicMF:
                        package.Setting34 = value;
                        break;
                    case Cr2Functions2Index.AIServoTrackingSensitivity:
                        package.Setting35 = value;
                        break;
                    case Cr2Functions2Index.AIServoImagePriority:
                        package.Setting36 = value;
                        break;
                    case Cr2Functions2Index.AIServoTrackingMethod:
                        package.Setting37 = value;
                        break;
                    case Cr2Functions2Index.LensDriveNoAF:
                        package.Setting38 = value;
                        break;
                    case Cr2Functions2Index.LensAFStopButton:
                        package.Setting39 = value;
                        break;
                    case Cr2Functions2Index.AFMicroadjustment:
                        package.Setting40 = value;
                        break;
                    case Cr2Functions2Index.AFPointAreaExpansion:
                        package.Setting41 = value;
                        break;
                    case Cr2Functions2Index.SelectableAFPoint:
                        package.Setting42 = value;
                        break;
                    case Cr2Functions2Index.SwitchToRegisteredAFPoint:
                        package.Setting43 = value;
                        break;
                    case Cr2Functions2Index.AFPointAutoSelection:
                        package.Setting44 = value;
                        break;
                    case Cr2Functions2Index.AFPointDisplayDuringFocus:
                        package.Setting45 = value;
                        break;
                    case Cr2Functions2Index.AFPointBrightness:
                        package.Setting46 = value;
                        break;
                    case Cr2Functions2Index.AFAssistBeam:
                        package.Setting47 = value;
                        break;
                    case Cr2Functions2Index.AFPointSelectionMethod:
                        package.Setting48 = value;
                        break;
                    case Cr2Functions2Index.AFDuringLiveView:
                        package.Setting49 = value;
                        break;
                    case Cr2Functions2Index.SelectAFAreaSelectMode:
                        package.Setting50 = value;
                        break;
                    case Cr2Functions2Index.ManualAFPointSelectPattern:
                        package.Setting51 = value;
                        break;
                    case Cr2Functions2Index.DisplayAllAFPoints:
                        package.Setting52 = value;
                        break;
                    case Cr2Functions2Index.FocusDisplayAIServoAndMF:
                        package.Setting53 = value;
                        break;
                    case Cr2Functions2Index.OrientationLinkedAFPoint:
                        package.Setting54 = value;
                        break;
                    case Cr2Functions2Index.MultiControllerWhileMetering:
                        package.Setting55 = value;
                        break;
                    case Cr2Functions2Index.AccelerationTracking:
                        package.Setting56 = value;
                        break;
                    case Cr2Functions2Index.AIServoFirstImagePriority:
                        package.Setting57 = value;
                        break;
                    case Cr2Functions2Index.AIServoSecondImagePriority:
                        package.Setting58 = value;
                        break;
                    case Cr2Functions2Index.AFAreaSelectMethod:
                        package.Setting59 = value;
                        break;
                    case Cr2Functions2Index.AutoAFPointColorTracking:
                        package.Setting60 = value;
                        break;
                    case Cr2Functions2Index.VFDisplayIllumination:
                        package.Setting61 = value;
                        break;
                    case Cr2Functions2Index.InitialAFPointAIServoAF:
                        package.Setting62 = value;
                        break;
                    case Cr2Functions2Index.MirrorLockup:
                        package.Setting63 = value;
                        break;
                    // ContinuousShootingSpeed maps to Setting64; the numbering continues in step
                    // with the case order.
                    case Cr2Functions2Index.ContinuousShootingSpeed:
                        package.Setting64 = value;
                        break;
                    case Cr2Functions2Index.ContinuousShotLimit:
                        package.Setting65 = value;
                        break;
                    case Cr2Functions2Index.RestrictDriveModes:
                        package.Setting66 = value;
                        break;
                    case Cr2Functions2Index.ShutterAELock:
                        package.Setting67 = value;
                        break;
                    case Cr2Functions2Index.AFOnAELockButtonSwitch:
                        package.Setting68 = value;
                        break;
                    case Cr2Functions2Index.QuickControlDialInMeter:
                        package.Setting69 = value;
                        break;
                    case Cr2Functions2Index.SetButtonWhenShooting:
                        package.Setting70 = value;
                        break;
                    case Cr2Functions2Index.ManualTv:
                        package.Setting71 = value;
                        break;
                    case Cr2Functions2Index.DialDirectionTvAv:
                        package.Setting72 = value;
                        break;
                    case Cr2Functions2Index.AvSettingWithoutLens:
                        package.Setting73 = value;
                        break;
                    case Cr2Functions2Index.WBMediaImageSizeSetting:
                        package.Setting74 = value;
                        break;
                    case Cr2Functions2Index.LockMicrophoneButton:
                        package.Setting75 = value;
                        break;
                    case Cr2Functions2Index.ButtonFunctionControlOff:
                        package.Setting76 = value;
                        break;
                    case Cr2Functions2Index.AssignFuncButton:
                        package.Setting77 = value;
                        break;
                    case Cr2Functions2Index.CustomControls:
                        package.Setting78 = value;
                        break;
                    case Cr2Functions2Index.StartMovieShooting:
                        package.Setting79 = value;
                        break;
                    case Cr2Functions2Index.FlashButtonFunction:
                        package.Setting80 = value;
                        break;
                    case Cr2Functions2Index.MultiFunctionLock:
                        package.Setting81 = value;
                        break;
                    case Cr2Functions2Index.TrashButtonFunction:
                        package.Setting82 = value;
                        break;
                    case Cr2Functions2Index.ShutterReleaseWithoutLens:
                        package.Setting83 = value;
                        break;
                    case Cr2Functions2Index.ControlRingRotation:
                        package.Setting84 = value;
                        break;
                    case Cr2Functions2Index.FocusRingRotation:
                        package.Setting85 = value;
                        break;
                    case Cr2Functions2Index.RFLensMFFocusRingSensitivity:
                        package.Setting86 = value;
                        break;
                    case Cr2Functions2Index.CustomizeDials:
                        package.Setting87 = value;
                        break;
                    case Cr2Functions2Index.FocusingScreen:
                        package.Setting88 = value;
                        break;
                    case Cr2Functions2Index.TimerLength:
                        package.Setting89 = value;
                        break;
                    case Cr2Functions2Index.ShortReleaseTimeLag:
                        package.Setting90 = value;
                        break;
                    case Cr2Functions2Index.AddAspectRatioInfo:
                        package.Setting91 = value;
                        break;
                    case Cr2Functions2Index.AddOriginalDecisionData:
                        package.Setting92 = value;
                        break;
                    case Cr2Functions2Index.LiveViewExposureSimulation:
                        package.Setting93 = value;
                        break;
                    case Cr2Functions2Index.LCDDisplayAtPowerOn:
                        package.Setting94 = value;
                        break;
                    case Cr2Functions2Index.MemoAudioQuality:
                        package.Setting95 = value;
                        break;
                    case Cr2Functions2Index.DefaultEraseOption:
                        package.Setting96 = value;
                        break;
                    case Cr2Functions2Index.RetractLensOnPowerOff:
                        package.Setting97 = value;
                        break;
                    case Cr2Functions2Index.AddIPTCInformation:
                        package.Setting98 = value;
                        break;
                    // AudioCompression is the last case and fills Setting99.
                    case Cr2Functions2Index.AudioCompression:
                        package.Setting99 = value;
                        break;
                }

                // A tag is added for every index actually read, so the tag count equals the number
                // of 4-byte reads, Length / 4 rounded up.
                tags.Add(new ImageTags.RawSLongTag((uint)index, new int[] { value }));
            }
        }

        package.AddTagArray(tags.ToArray());
        // A RawCursorSet is returned instead of a dedicated package type, and the caller attaches
        // it through SetCr2TagPackage.
        return package;
    }

    /// <summary>
    /// Decodes four or more 2-byte margins in enum order. Four indices feed setters and every index
    /// is kept as a Short tag, with no bound on the record length.
    /// </summary>
    private Cr2CropInfoPackage ReadCropInfo(RawTiffTag entry)
    {
        Cr2CropInfoPackage package = new Cr2CropInfoPackage();
        ushort value;
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            foreach (Cr2CropInfoIndex index in (Cr2CropInfoIndex[])Enum.GetValues(typeof(Cr2CropInfoIndex)))
            {
                // Each value is read before the switch, so every index consumes 2 bytes.
                value = (ushort)GetReader().ljg(stream, 2);

                switch (index)
                {
                    case Cr2CropInfoIndex.CropLeftMargin:
                        package.SetCropLeftMargin(value);
                        break;
                    case Cr2CropInfoIndex.CropRightMargin:
                        package.SetCropRightMargin(value);
                        break;
                    case Cr2CropInfoIndex.CropTopMargin:
                        package.SetCropTopMargin(value);
                        break;
                    case Cr2CropInfoIndex.CropBottomMargin:
                        package.SetCropBottomMargin(value);
                        break;
                }

                // Every margin value becomes a Short tag whose id is the index value.
                tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Decodes a mixed-width record in enum order. FileNumberOrShutterCount takes 4 bytes and every
    /// other index takes 2, so each field's byte offset depends on where that 4-byte index falls in
    /// the enum order. Reading stops once Position reaches the end of OverflowValue, so a short
    /// record sets only its leading fields.
    /// </summary>
    private Cr2FileInfoPackage ReadFileInfo(RawTiffTag entry)
    {
        Cr2FileInfoPackage package = new Cr2FileInfoPackage();
        ushort value;
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            package.Size = stream.Length;

            // Size is recorded before any read, so it always reflects the full record even when
            // reading stops early.
            foreach (Cr2FileInfoIndex index in (Cr2FileInfoIndex[])Enum.GetValues(typeof(Cr2FileInfoIndex)))
            {
                // The end check runs before each field, whatever its width, and compares Position
                // with Length; it does not check that a full field remains.
                if (stream.Position >= stream.Length)
                {
                    break;
                }

                switch (index)
                {
                    // This is the only 4-byte field; the case declares its own local and reads a
                    // signed value, which is stored as an SLong tag.
                    case Cr2FileInfoIndex.FileNumberOrShutterCount:
                        int count = GetReader().lje(stream, 4);
                        tags.Add(new ImageTags.RawSLongTag((uint)index, new int[] { count }));
                        package.SetFileNumberOrShutterCount(count);
                        break;
                    // From here on every case reads 2 bytes, stores a Short tag and calls its
                    // setter, in the same three steps.
                    case Cr2FileInfoIndex.BracketMode:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        package.SetBracketMode(value);
                        break;
                    case Cr2FileInfoIndex.BracketValue:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        package.SetBracketValue(value);
                        break;
                    case Cr2FileInfoIndex.BracketShotNumber:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        package.SetBracketShotNumber(value);
                        break;
                    case Cr2FileInfoIndex.RawJpgQuality:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        package.SetRawJpgQuality(value);
                        break;
                    case Cr2FileInfoIndex.RawJpgSize:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        package.SetRawJpgSize(value);
                        break;
                    case Cr2FileInfoIndex.LongExposureNoiseReduction2:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        package.SetLongExposureNoiseReduction2(value);
                        break;
                    case Cr2FileInfoIndex.WBBracketMode:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        package.SetWBBracketMode(value);
                        break;
                    case Cr2FileInfoIndex.WBBracketValueAB:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        package.SetWBBracketValueAB(value);
                        break;
                    case Cr2FileInfoIndex.WBBracketValueGM:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        package.SetWBBracketValueGM(value);
                        break;
                    case Cr2FileInfoIndex.FilterEffect:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        package.SetFilterEffect(value);
                        break;
                    case Cr2FileInfoIndex.ToningEffect:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        package.SetToningEffect(value);
                        break;
                    case Cr2FileInfoIndex.MacroMagnification:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        package.SetMacroMagnification(value);
                        break;
                    case Cr2FileInfoIndex.LiveViewShooting:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        package.SetLiveViewShooting(value);
                        break;
                    // The focus-distance fields here are separate from the ones of the same name
                    // decoded by ReadShotInfo.
                    case Cr2FileInfoIndex.FocusDistanceUpper:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        package.SetFocusDistanceUpper(value);
                        break;
                    case Cr2FileInfoIndex.FocusDistanceLower:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        package.SetFocusDistanceLower(value);
                        break;
                    case Cr2FileInfoIndex.ShutterMode:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        package.SetShutterMode(value);
                        break;
                    case Cr2FileInfoIndex.FlashExposureLock:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        package.SetFlashExposureLock(value);
                        break;
                    // RFLensType is the last named field; indices after it fall to the default
                    // case.
                    case Cr2FileInfoIndex.RFLensType:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        package.SetRFLensType(value);
                        break;
                    // Indices without a setter still read 2 bytes and add a tag, which keeps the
                    // following fields at their byte offsets.
                    default:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        break;
                }
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Decodes one 2-byte value per Cr2PersonalFuncValuesIndex in ascending enum order, with no
    /// length check. Several functions contribute more than one index (PF4, PF5, PF19, PF23, PF25),
    /// and each index is still one 2-byte slot.
    /// </summary>
    private Cr2PersonalFuncValuesPackage ReadPersonalFuncValues(RawTiffTag entry)
    {
        Cr2PersonalFuncValuesPackage package = new Cr2PersonalFuncValuesPackage();
        ushort value;
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            foreach (Cr2PersonalFuncValuesIndex index in (Cr2PersonalFuncValuesIndex[])Enum.GetValues(typeof(Cr2PersonalFuncValuesIndex)))
            {
                // The read comes before the switch, so each index advances the stream by 2 bytes
                // even without a setter.
                value = (ushort)GetReader().ljg(stream, 2);

                switch (index)
                {
                    case Cr2PersonalFuncValuesIndex.PF1Value:
                        package.SetPF1Value(value);
                        break;
                    case Cr2PersonalFuncValuesIndex.PF2Value:
                        package.SetPF2Value(value);
                        break;
                    case Cr2PersonalFuncValuesIndex.PF3Value:
                        package.SetPF3Value(value);
                        break;
                    case Cr2PersonalFuncValuesIndex.PF4ExposureTimeMin:
                        package.SetPF4ExposureTimeMin(value);
                        break;
                    case Cr2PersonalFuncValuesIndex.PF4ExposureTimeMax:
                        package.SetPF4ExposureTimeMax(value);
                        break;
                    case Cr2PersonalFuncValuesIndex.PF5ApertureMin:
                        package.SetPF5ApertureMin(value);
                        break;
                    case Cr2PersonalFuncValuesIndex.PF5ApertureMax:
                        package.SetPF5ApertureMax(value);
                        break;
                    case Cr2PersonalFuncValuesIndex.PF8BracketShots:
                        package.SetPF8BracketShots(value);
                        break;
                    case Cr2PersonalFuncValuesIndex.PF19ShootingSpeedLow:
                        package.SetPF19ShootingSpeedLow(value);
                        break;
                    case Cr2PersonalFuncValuesIndex.PF19ShootingSpeedHigh:
                        package.SetPF19ShootingSpeedHigh(value);
                        break;
                    case Cr2PersonalFuncValuesIndex.PF20MaxContinousShots:
                        package.SetPF20MaxContinousShots(value);
                        break;
                    case Cr2PersonalFuncValuesIndex.PF23ShutterButtonTime:
                        package.SetPF23ShutterButtonTime(value);
                        break;
                    case Cr2PersonalFuncValuesIndex.PF23FELockTime:
                        package.SetPF23FELockTime(value);
                        break;
                    case Cr2PersonalFuncValuesIndex.PF23PostReleaseTime:
                        package.SetPF23PostReleaseTime(value);
                        break;
                    // The PF25 group spans nine consecutive cases, each reading its own 2-byte
                    // slot.
                    case Cr2PersonalFuncValuesIndex.PF25AEMode:
                        package.SetPF25AEMode(value);
                        break;
                    case Cr2PersonalFuncValuesIndex.PF25MeteringMode:
                        package.SetPF25MeteringMode(value);
                        break;
                    case Cr2PersonalFuncValuesIndex.PF25DriveMode:
                        package.SetPF25DriveMode(value);
                        break;
                    case Cr2PersonalFuncValuesIndex.PF25AFMode:
                        package.SetPF25AFMode(value);
                        break;
                    case Cr2PersonalFuncValuesIndex.PF25AFPointSel:
                        package.SetPF25AFPointSel(value);
                        break;
                    case Cr2PersonalFuncValuesIndex.PF25ImageSize:
                        package.SetPF25ImageSize(value);
                        break;
                    case Cr2PersonalFuncValuesIndex.PF25WBMode:
                        package.SetPF25WBMode(value);
                        break;
                    case Cr2PersonalFuncValuesIndex.PF25Parameters:
                        package.SetPF25Parameters(value);
                        break;
                    case Cr2PersonalFuncValuesIndex.PF25ColorMatrix:
                        package.SetPF25ColorMatrix(value);
                        break;
                    case Cr2PersonalFuncValuesIndex.PF27Value:
                        package.SetPF27Value(value);
                        break;
                }

                // Every value is kept as a Short tag whose id is the index value.
                tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Decodes one 2-byte value per Cr2PersonalFuncsIndex in enum order, with no length check.
    /// Indices such as PF11, PF12 and PF22 have no case here, so if the enum defines them they
    /// still consume their 2 bytes and appear only as tags.
    /// </summary>
    private Cr2PersonalFuncsPackage ReadPersonalFuncs(RawTiffTag entry)
    {
        Cr2PersonalFuncsPackage package = new Cr2PersonalFuncsPackage();
        ushort value;
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            foreach (Cr2PersonalFuncsIndex index in (Cr2PersonalFuncsIndex[])Enum.GetValues(typeof(Cr2PersonalFuncsIndex)))
            {
                // The read is unconditional, so the switch never changes the byte position.
                value = (ushort)GetReader().ljg(stream, 2);

                switch (index)
                {
                    case Cr2PersonalFuncsIndex.PF0CustomFuncRegistration:
                        package.SetPF0CustomFuncRegistration(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF1DisableShootingModes:
                        package.SetPF1DisableShootingModes(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF2DisableMeteringModes:
                        package.SetPF2DisableMeteringModes(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF3ManualExposureMetering:
                        package.SetPF3ManualExposureMetering(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF4ExposureTimeLimits:
                        package.SetPF4ExposureTimeLimits(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF5ApertureLimits:
                        package.SetPF5ApertureLimits(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF6PresetShootingModes:
                        package.SetPF6PresetShootingModes(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF7BracketContinuousShoot:
                        package.SetPF7BracketContinuousShoot(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF8SetBracketShots:
                        package.SetPF8SetBracketShots(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF9ChangeBracketSequence:
                        package.SetPF9ChangeBracketSequence(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF10RetainProgramShift:
                        package.SetPF10RetainProgramShift(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF13DrivePriority:
                        package.SetPF13DrivePriority(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF14DisableFocusSearch:
                        package.SetPF14DisableFocusSearch(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF15DisableAFAssistBeam:
                        package.SetPF15DisableAFAssistBeam(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF16AutoFocusPointShoot:
                        package.SetPF16AutoFocusPointShoot(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF17DisableAFPointSel:
                        package.SetPF17DisableAFPointSel(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF18EnableAutoAFPointSel:
                        package.SetPF18EnableAutoAFPointSel(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF19ContinuousShootSpeed:
                        package.SetPF19ContinuousShootSpeed(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF20LimitContinousShots:
                        package.SetPF20LimitContinousShots(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF21EnableQuietOperation:
                        package.SetPF21EnableQuietOperation(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF23SetTimerLengths:
                        package.SetPF23SetTimerLengths(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF24LightLCDDuringBulb:
                        package.SetPF24LightLCDDuringBulb(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF25DefaultClearSettings:
                        package.SetPF25DefaultClearSettings(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF26ShortenReleaseLag:
                        package.SetPF26ShortenReleaseLag(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF27ReverseDialRotation:
                        package.SetPF27ReverseDialRotation(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF28NoQuickDialExpComp:
                        package.SetPF28NoQuickDialExpComp(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF29QuickDialSwitchOff:
                        package.SetPF29QuickDialSwitchOff(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF30EnlargementMode:
                        package.SetPF30EnlargementMode(value);
                        break;
                    case Cr2PersonalFuncsIndex.PF31OriginalDecisionData:
                        package.SetPF31OriginalDecisionData(value);
                        break;
                }

                // Every value becomes a Short tag, including those for indices without a setter.
                tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Decodes three or more 4-byte signed values in enum order, with no bound check. With the
    /// three named indices alone the record takes 12 bytes.
    /// </summary>
    private Cr2MultiExpPackage ReadMultiExp(RawTiffTag entry)
    {
        Cr2MultiExpPackage package = new Cr2MultiExpPackage();
        int value;
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            foreach (Cr2MultiExpIndex index in (Cr2MultiExpIndex[])Enum.GetValues(typeof(Cr2MultiExpIndex)))
            {
                // Each value is read before the switch, so every index consumes 4 bytes.
                value = GetReader().lje(stream, 4);

                switch (index)
                {
                    case Cr2MultiExpIndex.MultiExposure:
                        package.SetMultiExposure(value);
                        break;
                    case Cr2MultiExpIndex.MultiExposureControl:
                        package.SetMultiExposureControl(value);
                        break;
                    case Cr2MultiExpIndex.MultiExposureShots:
                        package.SetMultiExposureShots(value);
                        break;
                }

                // Every value becomes an SLong tag.
                tags.Add(new ImageTags.RawSLongTag((uint)index, new int[] { value }));
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Decodes 4-byte signed values in enum order until OverflowValue is exhausted. Size stores the
    /// full record length before reading, so a 16-byte record sets Size to 16 and fills only the
    /// first four indices in enum order.
    /// </summary>
    private Cr2LightingOptPackage ReadLightingOpt(RawTiffTag entry)
    {
        Cr2LightingOptPackage package = new Cr2LightingOptPackage();
        int value;
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            package.Size = stream.Length;

            foreach (Cr2LightingOptIndex index in (Cr2LightingOptIndex[])Enum.GetValues(typeof(Cr2LightingOptIndex)))
            {
                // The bound compares Position with Length before each read, as in ReadFunctions2.
                if (stream.Position >= stream.Length)
                {
                    break;
                }

                // The value is read before the switch, so indices without a setter still advance
                // the stream by 4 bytes.
                value = GetReader().lje(stream, 4);

                switch (index)
                {
                    case Cr2LightingOptIndex.PeripheralIlluminationCorr:
                        package.SetPeripheralIlluminationCorr(value);
                        break;
                    case Cr2LightingOptIndex.AutoLightingOptimizer:
                        package.SetAutoLightingOptimizer(value);
                        break;
                    case Cr2LightingOptIndex.HighlightTonePriority:
                        package.SetHighlightTonePriority(value);
                        break;
                    case Cr2LightingOptIndex.LongExposureNoiseReduction:
                        package.SetLongExposureNoiseReduction(value);
                        break;
                    case Cr2LightingOptIndex.HighISONoiseReduction:
                        package.SetHighISONoiseReduction(value);
                        break;
                    case Cr2LightingOptIndex.DigitalLensOptimizer:
                        package.SetDigitalLensOptimizer(value);
                        break;
                }

                // A tag is added for each value read, so the tag count follows the record length,
                // not the enum size.
                tags.Add(new ImageTags.RawSLongTag((uint)index, new int[] { value }));
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Decodes consecutive 4-byte signed values in enum order with no length check; seven indices
    /// feed setters and every value becomes an SLong tag.
    /// </summary>
    private Cr2LogInfoPackage ReadLogInfo(RawTiffTag entry)
    {
        Cr2LogInfoPackage package = new Cr2LogInfoPackage();
        int value;
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            foreach (Cr2LogInfoIndex index in (Cr2LogInfoIndex[])Enum.GetValues(typeof(Cr2LogInfoIndex)))
            {
                // The unconditional read ties each index to a fixed 4-byte slot.
                value = GetReader().lje(stream, 4);

                switch (index)
                {
                    case Cr2LogInfoIndex.CompressionFormat:
                        package.SetCompressionFormat(value);
                        break;
                    case Cr2LogInfoIndex.Sharpness:
                        package.SetSharpness(value);
                        break;
                    case Cr2LogInfoIndex.Saturation:
                        package.SetSaturation(value);
                        break;
                    case Cr2LogInfoIndex.ColorTone:
                        package.SetColorTone(value);
                        break;
                    case Cr2LogInfoIndex.ColorSpace2:
                        package.SetColorSpace2(value);
                        break;
                    case Cr2LogInfoIndex.ColorMatrix:
                        package.SetColorMatrix(value);
                        break;
                    case Cr2LogInfoIndex.CanonLogVersion:
                        package.SetCanonLogVersion(value);
                        break;
                }

                // Every value becomes an SLong tag whose id is the index value.
                tags.Add(new ImageTags.RawSLongTag((uint)index, new int[] { value }));
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Decodes 4-byte signed values in enum order, but reads at most entry.Count of them. Once the
    /// limit is reached the loop still visits the remaining indices and does nothing for them. With
    /// Count 5, only the first five indices get setters and tags, and OverflowValue must cover the
    /// 20 bytes those reads take.
    /// </summary>
    private Cr2AFConfigPackage ReadAFConfig(RawTiffTag entry)
    {
        Cr2AFConfigPackage package = new Cr2AFConfigPackage();
        int value;
        // readCount counts values read, not bytes, and is compared with the entry's TIFF count.
        int readCount = 0;
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            foreach (Cr2AFConfigIndex index in (Cr2AFConfigIndex[])Enum.GetValues(typeof(Cr2AFConfigIndex)))
            {
                // Indices beyond Count read nothing and keep their package defaults.
                if (readCount < entry.Count)
                {
                    readCount++;
                    // The value is read before the switch, so indices without a setter still
                    // advance the stream by 4 bytes.
                    value = GetReader().lje(stream, 4);

                    switch (index)
                    {
                        case Cr2AFConfigIndex.AFConfigTool:
                            package.SetAFConfigTool(value);
                            break;
                        case Cr2AFConfigIndex.AFTrackingSensitivity:
                            package.SetAFTrackingSensitivity(value);
                            break;
                        case Cr2AFConfigIndex.AFAccelDecelTracking:
                            package.SetAFAccelDecelTracking(value);
                            break;
                        case Cr2AFConfigIndex.AFPointSwitching:
                            package.SetAFPointSwitching(value);
                            break;
                        case Cr2AFConfigIndex.AIServoFirstImage:
                            package.SetAIServoFirstImage(value);
                            break;
                        case Cr2AFConfigIndex.AIServoSecondImage:
                            package.SetAIServoSecondImage(value);
                            break;
                        case Cr2AFConfigIndex.USMLensElectronicMF:
                            package.SetUSMLensElectronicMF(value);
                            break;
                        case Cr2AFConfigIndex.AFAssistBeam:
                            package.SetAFAssistBeam(value);
                            break;
                        case Cr2AFConfigIndex.OneShotAFRelease:
                            package.SetOneShotAFRelease(value);
                            break;
                        case Cr2AFConfigIndex.AutoAFPointSelEOSiTRAF:
                            package.SetAutoAFPointSelEOSiTRAF(value);
                            break;
                        case Cr2AFConfigIndex.LensDriveWhenAFImpossible:
                            package.SetLensDriveWhenAFImpossible(value);
                            break;
                        case Cr2AFConfigIndex.SelectAFAreaSelectionMode:
                            package.SetSelectAFAreaSelectionMode(value);
                            break;
                        case Cr2AFConfigIndex.AFAreaSelectionMethod:
                            package.SetAFAreaSelectionMethod(value);
                            break;
                        case Cr2AFConfigIndex.OrientationLinkedAF:
                            package.SetOrientationLinkedAF(value);
                            break;
                        case Cr2AFConfigIndex.ManualAFPointSelPattern:
                            package.SetManualAFPointSelPattern(value);
                            break;
                        case Cr2AFConfigIndex.AFPointDisplayDuringFocus:
                            package.SetAFPointDisplayDuringFocus(value);
                            break;
                        case Cr2AFConfigIndex.VFDisplayIllumination:
                            package.SetVFDisplayIllumination(value);
                            break;
                        case Cr2AFConfigIndex.AFStatusViewfinder:
                            package.SetAFStatusViewfinder(value);
                            break;
                        case Cr2AFConfigIndex.InitialAFPointInServo:
                            package.SetInitialAFPointInServo(value);
                            break;
                    }

                    // The tag is added inside the Count check, so the tag list has min(Count,
                    // number of indices) entries.
                    tags.Add(new ImageTags.RawSLongTag((uint)index, new int[] { value }));
                }
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Decodes one 2-byte value per Cr2Functions1DIndex in ascending enum order, with no length
    /// check; twenty-two indices feed setters and every value becomes a Short tag.
    /// </summary>
    private Cr2Functions1DPackage ReadFunctions1D(RawTiffTag entry)
    {
        Cr2Functions1DPackage package = new Cr2Functions1DPackage();
        ushort value;
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            foreach (Cr2Functions1DIndex index in (Cr2Functions1DIndex[])Enum.GetValues(typeof(Cr2Functions1DIndex)))
            {
                // The read is unconditional, so each index consumes 2 bytes.
                value = (ushort)GetReader().ljg(stream, 2);

                switch (index)
                {
                    case Cr2Functions1DIndex.FocusingScreen:
                        package.SetFocusingScreen(value);
                        break;
                    case Cr2Functions1DIndex.FinderDisplayDuringExposure:
                        package.SetFinderDisplayDuringExposure(value);
                        break;
                    case Cr2Functions1DIndex.ShutterReleaseNoCFCard:
                        package.SetShutterReleaseNoCFCard(value);
                        break;
                    case Cr2Functions1DIndex.ISOSpeedExpansion:
                        package.SetISOSpeedExpansion(value);
                        break;
                    case Cr2Functions1DIndex.ShutterAELButton:
                        package.SetShutterAELButton(value);
                        break;
                    case Cr2Functions1DIndex.ManualTv:
                        package.SetManualTv(value);
                        break;
                    case Cr2Functions1DIndex.ExposureLevelIncrements:
                        package.SetExposureLevelIncrements(value);
                        break;
                    case Cr2Functions1DIndex.USMLensElectronicMF:
                        package.SetUSMLensElectronicMF(value);
                        break;
                    case Cr2Functions1DIndex.LCDPanels:
                        package.SetLCDPanels(value);
                        break;
                    case Cr2Functions1DIndex.AEBSequenceAutoCancel:
                        package.SetAEBSequenceAutoCancel(value);
                        break;
                    case Cr2Functions1DIndex.AFPointIllumination:
                        package.SetAFPointIllumination(value);
                        break;
                    case Cr2Functions1DIndex.AFPointSelection:
                        package.SetAFPointSelection(value);
                        break;
                    case Cr2Functions1DIndex.MirrorLockup:
                        package.SetMirrorLockup(value);
                        break;
                    case Cr2Functions1DIndex.AFPointSpotMetering:
                        package.SetAFPointSpotMetering(value);
                        break;
                    case Cr2Functions1DIndex.FillFlashAutoReduction:
                        package.SetFillFlashAutoReduction(value);
                        break;
                    case Cr2Functions1DIndex.ShutterCurtainSync:
                        package.SetShutterCurtainSync(value);
                        break;
                    case Cr2Functions1DIndex.SafetyShiftInAvOrTv:
                        package.SetSafetyShiftInAvOrTv(value);
                        break;
                    case Cr2Functions1DIndex.AFPointActivationArea:
                        package.SetAFPointActivationArea(value);
                        break;
                    case Cr2Functions1DIndex.SwitchToRegisteredAFPoint:
                        package.SetSwitchToRegisteredAFPoint(value);
                        break;
                    case Cr2Functions1DIndex.LensAFStopButton:
                        package.SetLensAFStopButton(value);
                        break;
                    case Cr2Functions1DIndex.AIServoTrackingSensitivity:
                        package.SetAIServoTrackingSensitivity(value);
                        break;
                    case Cr2Functions1DIndex.AIServoContinuousShooting:
                        package.SetAIServoContinuousShooting(value);
                        break;
                }

                // Every value is kept as a Short tag whose id is the index value.
                tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Decodes consecutive 4-byte signed values in enum order; three named indices feed setters.
    /// With only those three the record takes 12 bytes, and no bound check is made.
    /// </summary>
    private Cr2TimeInfoPackage ReadTimeInfo(RawTiffTag entry)
    {
        Cr2TimeInfoPackage package = new Cr2TimeInfoPackage();
        int value;
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            foreach (Cr2TimeInfoIndex index in (Cr2TimeInfoIndex[])Enum.GetValues(typeof(Cr2TimeInfoIndex)))
            {
                // Each 4-byte value is read before the switch, so every index advances the stream.
                value = GetReader().lje(stream, 4);

                switch (index)
                {
                    case Cr2TimeInfoIndex.TimeZone:
                        package.SetTimeZone(value);
                        break;
                    case Cr2TimeInfoIndex.TimeZoneCity:
                        package.SetTimeZoneCity(value);
                        break;
                    case Cr2TimeInfoIndex.DaylightSavings:
                        package.SetDaylightSavings(value);
                        break;
                }

                // Every value becomes an SLong tag whose id is the index value.
                tags.Add(new ImageTags.RawSLongTag((uint)index, new int[] { value }));
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Decodes a record that opens with two 4-byte values, stored together as an SLong tag with id
    /// 0, followed by four 4-byte values per Cr2WBInfoIndex. If the enum held only the ten members
    /// named below, the record would take 8 + 10 × 16 = 168 bytes; no bound check is made.
    /// </summary>
    private Cr2WBInfoPackage ReadWBInfo(RawTiffTag entry)
    {
        Cr2WBInfoPackage package = new Cr2WBInfoPackage();
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            // The header is read before the loop, so the first group starts at byte 8.
            int[] header = new int[2];
            header[0] = GetReader().lje(stream, 4);
            header[1] = GetReader().lje(stream, 4);
            // Tag id 0 is used for the header; if an index also had value 0, two tags in this
            // record would share that id.
            tags.Add(new ImageTags.RawSLongTag(0u, header));

            foreach (Cr2WBInfoIndex index in (Cr2WBInfoIndex[])Enum.GetValues(typeof(Cr2WBInfoIndex)))
            {
                // Each index gets a new array, so the setter and the tag receive their own four
                // values and no array is shared between indices.
                int[] levels = new int[4];
                levels[0] = GetReader().lje(stream, 4);
                levels[1] = GetReader().lje(stream, 4);
                levels[2] = GetReader().lje(stream, 4);
                levels[3] = GetReader().lje(stream, 4);

                switch (index)
                {
                    case Cr2WBInfoIndex.WB_GRBGLevelsAuto:
                        package.SetWB_GRBGLevelsAuto(levels);
                        break;
                    case Cr2WBInfoIndex.WB_GRBGLevelsDaylight:
                        package.SetWB_GRBGLevelsDaylight(levels);
                        break;
                    case Cr2WBInfoIndex.WB_GRBGLevelsCloudy:
                        package.SetWB_GRBGLevelsCloudy(levels);
                        break;
                    case Cr2WBInfoIndex.WB_GRBGLevelsTungsten:
                        package.SetWB_GRBGLevelsTungsten(levels);
                        break;
                    case Cr2WBInfoIndex.WB_GRBGLevelsFluorescent:
                        package.SetWB_GRBGLevelsFluorescent(levels);
                        break;
                    case Cr2WBInfoIndex.WB_GRBGLevelsFluorHigh:
                        package.SetWB_GRBGLevelsFluorHigh(levels);
                        break;
                    case Cr2WBInfoIndex.WB_GRBGLevelsFlash:
                        package.SetWB_GRBGLevelsFlash(levels);
                        break;
                    case Cr2WBInfoIndex.WB_GRBGLevelsUnderwater:
                        package.SetWB_GRBGLevelsUnderwater(levels);
                        break;
                    case Cr2WBInfoIndex.WB_GRBGLevelsCustom1:
                        package.SetWB_GRBGLevelsCustom1(levels);
                        break;
                    case Cr2WBInfoIndex.WB_GRBGLevelsCustom2:
                        package.SetWB_GRBGLevelsCustom2(levels);
                        break;
                }

                // The tag carries all four values of the group, not one element.
                tags.Add(new ImageTags.RawSLongTag((uint)index, levels));
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Decodes one 2-byte value per Cr2AFInfo2Index in enum order, with no length check.
    /// CreateRawPackage uses it for both maker-note ids 38 and 60, so the two records share this
    /// layout. Fields such as AFAreaWidths get a single value here.
    /// </summary>
    private Cr2AFInfo2Package ReadAFInfo2(RawTiffTag entry)
    {
        Cr2AFInfo2Package package = new Cr2AFInfo2Package();
        ushort value;
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            foreach (Cr2AFInfo2Index index in (Cr2AFInfo2Index[])Enum.GetValues(typeof(Cr2AFInfo2Index)))
            {
                // The read comes before the switch, so each index consumes 2 bytes.
                value = (ushort)GetReader().ljg(stream, 2);

                switch (index)
                {
                    case Cr2AFInfo2Index.AFInfoSize:
                        package.SetAFInfoSize(value);
                        break;
                    case Cr2AFInfo2Index.AFAreaMode:
                        package.SetAFAreaMode(value);
                        break;
                    case Cr2AFInfo2Index.NumAFPoints:
                        package.SetNumAFPoints(value);
                        break;
                    case Cr2AFInfo2Index.ValidAFPoints:
                        package.SetValidAFPoints(value);
                        break;
                    case Cr2AFInfo2Index.CanonImageWidth:
                        package.SetCanonImageWidth(value);
                        break;
                    case Cr2AFInfo2Index.CanonImageHeight:
                        package.SetCanonImageHeight(value);
                        break;
                    case Cr2AFInfo2Index.AFImageWidth:
                        package.SetAFImageWidth(value);
                        break;
                    case Cr2AFInfo2Index.AFImageHeight:
                        package.SetAFImageHeight(value);
                        break;
                    case Cr2AFInfo2Index.AFAreaWidths:
                        package.SetAFAreaWidths(value);
                        break;
                    case Cr2AFInfo2Index.AFAreaHeights:
                        package.SetAFAreaHeights(value);
                        break;
                    case Cr2AFInfo2Index.AFAreaXPositions:
                        package.SetAFAreaXPositions(value);
                        break;
                    case Cr2AFInfo2Index.AFAreaYPositions:
                        package.SetAFAreaYPositions(value);
                        break;
                    case Cr2AFInfo2Index.AFPointsInFocus:
                        package.SetAFPointsInFocus(value);
                        break;
                    case Cr2AFInfo2Index.AFPointsSelected:
                        package.SetAFPointsSelected(value);
                        break;
                    case Cr2AFInfo2Index.PrimaryAFPoint:
                        package.SetPrimaryAFPoint(value);
                        break;
                }

                // Every value becomes a Short tag whose id is the index value.
                tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Same 2-byte layout as ReadAFInfo2, but over Cr2AFInfoIndex, which names single-value area
    /// width and height and an extra PrimaryAFPointAFInfo field. No bound check is made.
    /// </summary>
    private Cr2AFInfoPackage ReadAFInfo(RawTiffTag entry)
    {
        Cr2AFInfoPackage package = new Cr2AFInfoPackage();
        ushort value;
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            foreach (Cr2AFInfoIndex index in (Cr2AFInfoIndex[])Enum.GetValues(typeof(Cr2AFInfoIndex)))
            {
                // Each value is read before the switch, so every index advances the stream by 2
                // bytes.
                value = (ushort)GetReader().ljg(stream, 2);

                switch (index)
                {
                    case Cr2AFInfoIndex.NumAFPoints:
                        package.SetNumAFPoints(value);
                        break;
                    case Cr2AFInfoIndex.ValidAFPoints:
                        package.SetValidAFPoints(value);
                        break;
                    case Cr2AFInfoIndex.CanonImageWidth:
                        package.SetCanonImageWidth(value);
                        break;
                    case Cr2AFInfoIndex.CanonImageHeight:
                        package.SetCanonImageHeight(value);
                        break;
                    case Cr2AFInfoIndex.AFImageWidth:
                        package.SetAFImageWidth(value);
                        break;
                    case Cr2AFInfoIndex.AFImageHeight:
                        package.SetAFImageHeight(value);
                        break;
                    case Cr2AFInfoIndex.AFAreaWidth:
                        package.SetAFAreaWidth(value);
                        break;
                    case Cr2AFInfoIndex.AFAreaHeight:
                        package.SetAFAreaHeight(value);
                        break;
                    case Cr2AFInfoIndex.AFAreaXPositions:
                        package.SetAFAreaXPositions(value);
                        break;
                    case Cr2AFInfoIndex.AFAreaYPositions:
                        package.SetAFAreaYPositions(value);
                        break;
                    case Cr2AFInfoIndex.AFPointsInFocus:
                        package.SetAFPointsInFocus(value);
                        break;
                    case Cr2AFInfoIndex.PrimaryAFPointAFInfo:
                        package.SetPrimaryAFPointAFInfo(value);
                        break;
                    case Cr2AFInfoIndex.PrimaryAFPoint:
                        package.SetPrimaryAFPoint(value);
                        break;
                }

                // Every value becomes a Short tag whose id is the index value.
                tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Decodes a mixed-width record in enum order: 2-byte values for most fields, a 4-byte signed
    /// FrameCount2, a 4-byte FrameRate2 converted by kvz, and 4 raw bytes for VideoCodec. Unlike
    /// ReadFileInfo there is no default case, so an enum member without a case reads no bytes and
    /// adds no tag, and the next named field continues from where the previous one stopped.
    /// </summary>
    private Cr2MovieInfoPackage ReadMovieInfo(RawTiffTag entry)
    {
        Cr2MovieInfoPackage package = new Cr2MovieInfoPackage();
        ushort value;
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            foreach (Cr2MovieInfoIndex index in (Cr2MovieInfoIndex[])Enum.GetValues(typeof(Cr2MovieInfoIndex)))
            {
                // Reads happen inside each case, so the widths listed there alone decide where
                // every field starts.
                switch (index)
                {
                    case Cr2MovieInfoIndex.FrameRate:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        package.SetFrameRate(value);
                        break;
                    case Cr2MovieInfoIndex.FrameCount:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        package.SetFrameCount(value);
                        break;
                    // FrameCount2 is the 4-byte counterpart of FrameCount and is stored as an
                    // SLong tag.
                    case Cr2MovieInfoIndex.FrameCount2:
                        int frameCount = GetReader().lje(stream, 4);
                        tags.Add(new ImageTags.RawSLongTag((uint)index, new int[] { frameCount }));
                        package.SetFrameCount2(frameCount);
                        break;
                    case Cr2MovieInfoIndex.FrameRate2:
                        // The 4 raw bytes pass through heb and kvz and are narrowed to float; the
                        // tag then stores that float widened to double.
                        float frameRate = (float)GetReader().kvz(GetReader().heb(stream, 4));
                        tags.Add(new ImageTags.RawDoubleTag((uint)index, new double[] { frameRate }));
                        package.SetFrameRate2(frameRate);
                        break;
                    case Cr2MovieInfoIndex.Duration:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        package.SetDuration(value);
                        break;
                    case Cr2MovieInfoIndex.AudioBitrate:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        package.SetAudioBitrate(value);
                        break;
                    case Cr2MovieInfoIndex.AudioSampleRate:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        package.SetAudioSampleRate(value);
                        break;
                    case Cr2MovieInfoIndex.AudioChannels:
                        value = (ushort)GetReader().ljg(stream, 2);
                        tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                        package.SetAudioChannels(value);
                        break;
                    case Cr2MovieInfoIndex.VideoCodec:
                        // The codec bytes are kept raw, and the same array instance goes to both
                        // the tag and the setter.
                        byte[] codec = GetReader().heb(stream, 4);
                        tags.Add(new RawByteTag((uint)index, codec));
                        package.SetVideoCodec(codec);
                        break;
                }
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Decodes one 2-byte value per Cr2PanoramaIndex in enum order; two named indices feed setters,
    /// and with only those two the record takes 4 bytes. No length check is made.
    /// </summary>
    private Cr2PanoramaPackage ReadPanorama(RawTiffTag entry)
    {
        Cr2PanoramaPackage package = new Cr2PanoramaPackage();
        ushort value;
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            foreach (Cr2PanoramaIndex index in (Cr2PanoramaIndex[])Enum.GetValues(typeof(Cr2PanoramaIndex)))
            {
                // The read is unconditional, so every index consumes 2 bytes.
                value = (ushort)GetReader().ljg(stream, 2);

                switch (index)
                {
                    case Cr2PanoramaIndex.PanoramaFrameNumber:
                        package.SetPanoramaFrameNumber(value);
                        break;
                    case Cr2PanoramaIndex.PanoramaDirection:
                        package.SetPanoramaDirection(value);
                        break;
                }

                // Every value becomes a Short tag whose id is the index value.
                tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Decodes 2-byte values in enum order but reads at most entry.Count of them, as ReadAFConfig
    /// does with 4-byte values. With Count 4, only the first four indices, AutoISO first if it has
    /// the lowest value, get setters and tags, and the record must hold 8 bytes.
    /// </summary>
    private Cr2ShotInfoPackage ReadShotInfo(RawTiffTag entry)
    {
        Cr2ShotInfoPackage package = new Cr2ShotInfoPackage();
        ushort value;
        int readCount = 0;
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            foreach (Cr2ShotInfoIndex index in (Cr2ShotInfoIndex[])Enum.GetValues(typeof(Cr2ShotInfoIndex)))
            {
                // Once readCount reaches the entry's count, the remaining indices are visited but
                // read nothing.
                if (readCount < entry.Count)
                {
                    readCount++;
                    // The read comes before the switch, so indices without a setter still advance
                    // the stream by 2 bytes.
                    value = (ushort)GetReader().ljg(stream, 2);

                    switch (index)
                    {
                        case Cr2ShotInfoIndex.AutoISO:
                            package.SetAutoISO(value);
                            break;
                        case Cr2ShotInfoIndex.BaseISO:
                            package.SetBaseISO(value);
                            break;
                        case Cr2ShotInfoIndex.MeasuredEV:
                            package.SetMeasuredEV(value);
                            break;
                        case Cr2ShotInfoIndex.TargetAperture:
                            package.SetTargetAperture(value);
                            break;
                        case Cr2ShotInfoIndex.TargetExposureTime:
                            package.SetTargetExposureTime(value);
                            break;
                        case Cr2ShotInfoIndex.ExposureCompensation:
                            package.SetExposureCompensation(value);
                            break;
                        case Cr2ShotInfoIndex.WhiteBalance:
                            package.SetWhiteBalance(value);
                            break;
                        case Cr2ShotInfoIndex.SlowShutter:
                            package.SetSlowShutter(value);
                            break;
                        case Cr2ShotInfoIndex.SequenceNumber:
                            package.SetSequenceNumber(value);
                            break;
                        case Cr2ShotInfoIndex.OpticalZoomCode:
                            package.SetOpticalZoomCode(value);
                            break;
                        case Cr2ShotInfoIndex.CameraTemperature:
                            package.SetCameraTemperature(value);
                            break;
                        case Cr2ShotInfoIndex.FlashGuideNumber:
                            package.SetFlashGuideNumber(value);
                            break;
                        case Cr2ShotInfoIndex.AFPointsInFocus:
                            package.SetAFPointsInFocus(value);
                            break;
                        case Cr2ShotInfoIndex.FlashExposureComp:
                            package.SetFlashExposureComp(value);
                            break;
                        case Cr2ShotInfoIndex.AutoExposureBracketing:
                            package.SetAutoExposureBracketing(value);
                            break;
                        case Cr2ShotInfoIndex.AEBBracketValue:
                            package.SetAEBBracketValue(value);
                            break;
                        case Cr2ShotInfoIndex.ControlMode:
                            package.SetControlMode(value);
                            break;
                        // These focus-distance values are decoded here separately from the ones in
                        // ReadFileInfo.
                        case Cr2ShotInfoIndex.FocusDistanceUpper:
                            package.SetFocusDistanceUpper(value);
                            break;
                        case Cr2ShotInfoIndex.FocusDistanceLower:
                            package.SetFocusDistanceLower(value);
                            break;
                        case Cr2ShotInfoIndex.FNumber:
                            package.SetFNumber(value);
                            break;
                        case Cr2ShotInfoIndex.ExposureTime:
                            package.SetExposureTime(value);
                            break;
                        case Cr2ShotInfoIndex.MeasuredEV2:
                            package.SetMeasuredEV2(value);
                            break;
                        case Cr2ShotInfoIndex.BulbDuration:
                            package.SetBulbDuration(value);
                            break;
                        case Cr2ShotInfoIndex.CameraType:
                            package.SetCameraType(value);
                            break;
                        case Cr2ShotInfoIndex.AutoRotate:
                            package.SetAutoRotate(value);
                            break;
                        case Cr2ShotInfoIndex.NDFilter:
                            package.SetNDFilter(value);
                            break;
                        case Cr2ShotInfoIndex.SelfTimer2:
                            package.SetSelfTimer2(value);
                            break;
                        case Cr2ShotInfoIndex.FlashOutput:
                            package.SetFlashOutput(value);
                            break;
                    }

                    // The tag is added inside the Count check, so the tag list and the setter
                    // calls cover the same indices.
                    tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                }
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Decodes one 2-byte value per Cr2FocalLengthIndex in enum order; four named indices feed
    /// setters, and with only those four the record takes 8 bytes. No length check is made.
    /// </summary>
    private Cr2FocalLengthPackage ReadFocalLength(RawTiffTag entry)
    {
        Cr2FocalLengthPackage package = new Cr2FocalLengthPackage();
        ushort value;
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            foreach (Cr2FocalLengthIndex index in (Cr2FocalLengthIndex[])Enum.GetValues(typeof(Cr2FocalLengthIndex)))
            {
                // The read is unconditional, so every index consumes 2 bytes.
                value = (ushort)GetReader().ljg(stream, 2);

                switch (index)
                {
                    case Cr2FocalLengthIndex.FocalLength:
                        package.SetFocalLength(value);
                        break;
                    case Cr2FocalLengthIndex.FocalType:
                        package.SetFocalType(value);
                        break;
                    case Cr2FocalLengthIndex.FocalPlaneXSize:
                        package.SetFocalPlaneXSize(value);
                        break;
                    case Cr2FocalLengthIndex.FocalPlaneYSize:
                        package.SetFocalPlaneYSize(value);
                        break;
                }

                // Every value becomes a Short tag whose id is the index value.
                tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Decodes 2-byte values in enum order, limited to entry.Count reads. With Count 3, only the
    /// three lowest indices are set and tagged, and the bytes after the sixth are not read.
    /// </summary>
    private Cr2CameraSettingsPackage ReadCameraSettings(RawTiffTag entry)
    {
        Cr2CameraSettingsPackage package = new Cr2CameraSettingsPackage();
        ushort value;
        int readCount = 0;
        List<RawTag> tags = new List<RawTag>();

        using (MemoryStream stream = new MemoryStream(entry.OverflowValue))
        {
            foreach (Cr2CameraSettingsIndex index in (Cr2CameraSettingsIndex[])Enum.GetValues(typeof(Cr2CameraSettingsIndex)))
            {
                // readCount caps the reads; once it reaches Count the loop finishes its remaining
                // iterations without reading.
                if (readCount < entry.Count)
                {
                    readCount++;
                    // The value is read before the switch, so every counted index consumes 2
                    // bytes.
                    value = (ushort)GetReader().ljg(stream, 2);

                    switch (index)
                    {
                        case Cr2CameraSettingsIndex.MacroMode:
                            package.SetMacroMode(value);
                            break;
                        case Cr2CameraSettingsIndex.SelfTimer:
                            package.SetSelfTimer(value);
                            break;
                        case Cr2CameraSettingsIndex.Quality:
                            package.SetQuality(value);
                            break;
                        case Cr2CameraSettingsIndex.CanonFlashMode:
                            package.SetCanonFlashMode(value);
                            break;
                        case Cr2CameraSettingsIndex.ContinuousDrive:
                            package.SetContinuousDrive(value);
                            break;
                        case Cr2CameraSettingsIndex.FocusMode:
                            package.SetFocusMode(value);
                            break;
                        case Cr2CameraSettingsIndex.RecordMode:
                            package.SetRecordMode(value);
                            break;
                        case Cr2CameraSettingsIndex.CanonImageSize:
                            package.SetCanonImageSize(value);
                            break;
                        case Cr2CameraSettingsIndex.EasyMode:
                            package.SetEasyMode(value);
                            break;
                        case Cr2CameraSettingsIndex.DigitalZoom:
                            package.SetDigitalZoom(value);
                            break;
                        case Cr2CameraSettingsIndex.Contrast:
                            package.SetContrast(value);
                            break;
                        case Cr2CameraSettingsIndex.Saturation:
                            package.SetSaturation(value);
                            break;
                        case Cr2CameraSettingsIndex.Sharpness:
                            package.SetSharpness(value);
                            break;
                        case Cr2CameraSettingsIndex.CameraIso:
                            package.SetCameraIso(value);
                            break;
                        case Cr2CameraSettingsIndex.MeteringMode:
                            package.SetMeteringMode(value);
                            break;
                        case Cr2CameraSettingsIndex.FocusRange:
                            package.SetFocusRange(value);
                            break;
                        case Cr2CameraSettingsIndex.AFPoint:
                            package.SetAFPoint(value);
                            break;
                        case Cr2CameraSettingsIndex.CanonExposureMode:
                            package.SetCanonExposureMode(value);
                            break;
                        case Cr2CameraSettingsIndex.LensType:
                            package.SetLensType(value);
                            break;
                        case Cr2CameraSettingsIndex.MaxFocalLength:
                            package.SetMaxFocalLength(value);
                            break;
                        case Cr2CameraSettingsIndex.MinFocalLength:
                            package.SetMinFocalLength(value);
                            break;
                        case Cr2CameraSettingsIndex.FocalUnits:
                            package.SetFocalUnits(value);
                            break;
                        case Cr2CameraSettingsIndex.MaxAperture:
                            package.SetMaxAperture(value);
                            break;
                        case Cr2CameraSettingsIndex.MinAperture:
                            package.SetMinAperture(value);
                            break;
                        case Cr2CameraSettingsIndex.FlashActivity:
                            package.SetFlashActivity(value);
                            break;
                        case Cr2CameraSettingsIndex.FlashBits:
                            package.SetFlashBits(value);
                            break;
                        case Cr2CameraSettingsIndex.FocusContinuous:
                            package.SetFocusContinuous(value);
                            break;
                        case Cr2CameraSettingsIndex.AESetting:
                            package.SetAESetting(value);
                            break;
                        case Cr2CameraSettingsIndex.ImageStabilization:
                            package.SetImageStabilization(value);
                            break;
                        case Cr2CameraSettingsIndex.DisplayAperture:
                            package.SetDisplayAperture(value);
                            break;
                        case Cr2CameraSettingsIndex.ZoomSourceWidth:
                            package.SetZoomSourceWidth(value);
                            break;
                        case Cr2CameraSettingsIndex.ZoomTargetWidth:
                            package.SetZoomTargetWidth(value);
                            break;
                        case Cr2CameraSettingsIndex.SpotMeteringMode:
                            package.SetSpotMeteringMode(value);
                            break;
                        case Cr2CameraSettingsIndex.PhotoEffect:
                            package.SetPhotoEffect(value);
                            break;
                        case Cr2CameraSettingsIndex.ManualFlashOutput:
                            package.SetManualFlashOutput(value);
                            break;
                        case Cr2CameraSettingsIndex.ColorTone:
                            package.SetColorTone(value);
                            break;
                        case Cr2CameraSettingsIndex.SRAWQuality:
                            package.SetSRAWQuality(value);
                            break;
                    }

                    // The tag is added only for indices that were actually read.
                    tags.Add(new RawShortTag((uint)index, new ushort[] { value }));
                }
            }
        }

        package.AddTagArray(tags.ToArray());
        return package;
    }

    /// <summary>
    /// Builds the maker-note package in two passes. The first pass takes typed values from the
    /// converted tags through GetTagValue. The second takes the four inline bytes of the raw
    /// entries as Int32 values, which covers the record ids that CreateRawPackage decodes and
    /// several it never decodes (13, 15, 36, 37, 47, 182, 16385, 16405, 16421, 16447). A failure in
    /// either pass is replaced by an Exception naming the tag id.
    /// </summary>
    private RawMakerNotePackage CreateMakerNotePackage(RawTag[] tags, RawTiffTag[] entries)
    {
        Cr2MakerNotePackage package = new Cr2MakerNotePackage();

        foreach (RawTag tag in tags)
        {
            try
            {
                switch (tag.TagID)
                {
                    // String-valued ids expect an Ascii tag; any other type fails the cast.
                    case 6:
                        package.ImageType = (string)GetTagValue(tag);
                        break;
                    case 7:
                        package.FirmwareVersion = (string)GetTagValue(tag);
                        break;
                    // A long cast here needs a single-value Long tag, the only case where
                    // GetTagValue boxes a long scalar; a Short tag would be boxed as ushort and
                    // fail.
                    case 8:
                        package.FileNumber = (long)GetTagValue(tag);
                        break;
                    case 9:
                        package.OwnerName = (string)GetTagValue(tag);
                        break;
                    case 12:
                        package.SerialNumber = (long)GetTagValue(tag);
                        break;
                    case 14:
                        package.FileLength = (long)GetTagValue(tag);
                        break;
                    case 16:
                        package.ModelID = (long)GetTagValue(tag);
                        break;
                    // A ushort[] cast needs a Short tag with more than one value; a single value
                    // comes back as ushort and fails.
                    case 19:
                        package.ThumbnailImageValidArea = (ushort[])GetTagValue(tag);
                        break;
                    case 21:
                        package.SerialNumberFormat = (long)GetTagValue(tag);
                        break;
                    case 26:
                        package.SuperMacro = (ushort)GetTagValue(tag);
                        break;
                    case 28:
                        package.DateStampMode = (ushort)GetTagValue(tag);
                        break;
                    case 29:
                        package.MyColors = (ushort[])GetTagValue(tag);
                        break;
                    // A long[] cast needs a Long tag with more than one value.
                    case 35:
                        package.Categories = (long[])GetTagValue(tag);
                        break;
                    case 39:
                        package.ContrastInfo = (ushort[])GetTagValue(tag);
                        break;
                    // A byte[] cast needs a Byte tag whose length is not 1, or an Undefined tag,
                    // which GetTagValue returns as an array.
                    case 40:
                        package.ImageUniqueID = (byte[])GetTagValue(tag);
                        break;
                    case 131:
                        package.OriginalDecisionDataOffset = (long)GetTagValue(tag);
                        break;
                    case 149:
                        package.LensModel = (string)GetTagValue(tag);
                        break;
                    case 150:
                        package.InternalSerialNumber = (string)GetTagValue(tag);
                        break;
                    case 170:
                        package.MeasuredColor = (ushort[])GetTagValue(tag);
                        break;
                    case 174:
                        package.ColorTemperature = (ushort)GetTagValue(tag);
                        break;
                    case 180:
                        package.ColorSpace = (ushort)GetTagValue(tag);
                        break;
                    // Case order inside the switch has no effect, so 176 after 180 changes
                    // nothing.
                    case 176:
                        package.CanonFlags = (ushort)GetTagValue(tag);
                        break;
                    case 208:
                        package.VRDOffset = (long)GetTagValue(tag);
                        break;
                    case 16392:
                        package.PictureStyleUserDef = (ushort[])GetTagValue(tag);
                        break;
                    case 16393:
                        package.PictureStylePC = (ushort[])GetTagValue(tag);
                        break;
                    case 16400:
                        package.CustomPictureStyleFileName = (string)GetTagValue(tag);
                        break;
                    case 16409:
                        package.LensInfo = (byte[])GetTagValue(tag);
                        break;
                    case 16416:
                        package.AmbienceInfo = (long[])GetTagValue(tag);
                        break;
                }
            }
            catch (Exception)
            {
                // The id in the message comes from the converted tag, so the first failing tag
                // decides which id is reported.
                uint tagId = tag.TagID;
                throw new Exception(StringTable.GetTagName(-510305622) + tagId.ToString());
            }
        }

        // The second pass reads the raw entries, not the converted tags, so these values are the
        // four inline bytes as stored, whatever the entry's type or count.
        foreach (RawTiffTag entry in entries)
        {
            try
            {
                switch (entry.Id)
                {
                    // BitConverter reads the inline bytes in the machine's byte order, and nothing
                    // here checks Type or Count before the value is stored.
                    case 1:
                        package.CameraSettings = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    // Id 18 and a few others use Set*Offset methods and widen the Int32 to long;
                    // the rest assign the Int32 directly to a property.
                    case 18:
                        package.SetAfInfoOffset((long)BitConverter.ToInt32(entry.InlineValue, 0));
                        break;
                    case 38:
                        package.Cr2AFInfo2 = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 41:
                        package.Cr2WBInfo = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 60:
                        package.Cr2AFInfo3 = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 16403:
                        package.Cr2AFMicroAdj = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 16424:
                        package.Cr2AFConfig = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 2:
                        package.Cr2FocalLength = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 4:
                        package.Cr2ShotInfo = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 5:
                        package.Cr2Panorama = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 17:
                        package.Cr2MovieInfo = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 53:
                        package.Cr2TimeInfo = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 144:
                        package.Cr2Functions1D = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 145:
                        package.Cr2PersonalFuncs = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 146:
                        package.Cr2PersonalFuncValues = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 147:
                        package.Cr2FileInfo = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 152:
                        package.Cr2CropInfo = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    // Id 153's inline value is stored through SetAspectOffset, while its record is
                    // decoded into the RawCursorSet by ReadFunctions2.
                    case 153:
                        package.SetAspectOffset((long)BitConverter.ToInt32(entry.InlineValue, 0));
                        break;
                    case 154:
                        package.Cr2AspectInfo = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 160:
                        package.Cr2Processing = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 169:
                        package.Cr2ColorBalance = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 177:
                        package.Cr2ModifiedInfo = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 224:
                        package.Cr2SensorInfo = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 16387:
                        package.Cr2ColorInfo = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 16406:
                        package.SetVignettingCorr2Offset((long)BitConverter.ToInt32(entry.InlineValue, 0));
                        break;
                    case 16408:
                        package.Cr2LightingOpt = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 16417:
                        package.Cr2MultiExp = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 16422:
                        package.Cr2LogInfo = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    // From here the ids have no record reader in CreateRawPackage; only their
                    // inline values are kept.
                    case 13:
                        package.CameraInfo = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 15:
                        package.CustomFunctions = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 36:
                        package.FaceDetect1 = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 37:
                        package.FaceDetect2 = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 47:
                        package.FaceDetect3 = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 182:
                        package.PreviewImageInfo = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 16385:
                        package.ColorData1 = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 16405:
                        package.VignettingCorr = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 16421:
                        package.HDRInfo = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                    case 16447:
                        package.RawBurstModeRoll = BitConverter.ToInt32(entry.InlineValue, 0);
                        break;
                }
            }
            catch (Exception)
            {
                // The raw entry's id takes the place of the tag id in the same message format as
                // the first pass.
                uint entryId = entry.Id;
                throw new Exception(StringTable.GetTagName(-510305622) + entryId.ToString());
            }
        }

        return package;
    }

    /// <summary>
    /// Takes the thumbnail offset and length from ids 513 and 514. Both casts need single-value
    /// Long tags, and this method has no try/catch, so a mismatched type surfaces as an
    /// InvalidCastException.
    /// </summary>
    private RawIFD1Package CreateIFD1Package(RawTag[] tags)
    {
        RawIFD1Package package = new RawIFD1Package(tags);

        foreach (RawTag tag in tags)
        {
            switch (tag.TagID)
            {
                // The offset is stored as given in the tag; nothing here checks it against the
                // file length.
                case 513:
                    package.SetThumbnailOffset((long)GetTagValue(tag));
                    break;
                case 514:
                    package.SetThumbnailLength((long)GetTagValue(tag));
                    break;
            }
        }

        return package;
    }

    /// <summary>
    /// Picks the main image geometry and strip fields. Width and height are unboxed as ushort, so
    /// they need single-value Short tags; a Long width would come back as long and the cast would
    /// throw, with no catch in this method.
    /// </summary>
    private RawIFD2Package CreateIFD2Package(RawTag[] tags)
    {
        RawIFD2Package package = new RawIFD2Package(tags);

        foreach (RawTag tag in tags)
        {
            switch (tag.TagID)
            {
                case 256:
                    package.SetImageWidth((ushort)GetTagValue(tag));
                    break;
                case 257:
                    package.SetImageHeight((ushort)GetTagValue(tag));
                    break;
                // BitsPerSample expects ushort[], so it needs a Short tag with more than one
                // value; a single sample value would fail.
                case 258:
                    package.SetBitsPerSample((ushort[])GetTagValue(tag));
                    break;
                case 259:
                    package.SetCompression((ushort)GetTagValue(tag));
                    break;
                case 262:
                    package.SetPhotometricInterpretation((ushort)GetTagValue(tag));
                    break;
                // StripOffset and StripByteCounts need single-value Long tags here.
                case 273:
                    package.SetStripOffset((long)GetTagValue(tag));
                    break;
                case 277:
                    package.SetSamplesPerPixel((ushort)GetTagValue(tag));
                    break;
                // RowsPerStrip is unboxed as ushort here, while CreateTiffTagPackage unboxes the
                // same id as long, so each accepts a different tag type.
                case 278:
                    package.SetRowPerStrip((ushort)GetTagValue(tag));
                    break;
                case 279:
                    package.SetStripByteCounts((long)GetTagValue(tag));
                    break;
                case 284:
                    package.SetPlanarConfiguration((ushort)GetTagValue(tag));
                    break;
                // Ids 50649, 50885 and 50908 reach setters named Unknown1 to Unknown3 with the
                // types given in the casts.
                case 50649:
                    package.SetUnknown1((long)GetTagValue(tag));
                    break;
                case 50885:
                    package.SetUnknown2((long)GetTagValue(tag));
                    break;
                case 50908:
                    package.SetUnknown3((long[])GetTagValue(tag));
                    break;
            }
        }

        return package;
    }

    /// <summary>
    /// Picks geometry, compression and strip fields plus four extra ids from IFD3, with the same
    /// cast rules as CreateIFD2Package: ushort needs one Short value, long needs one Long value,
    /// and ushort[] needs several Short values.
    /// </summary>
    private RawIFD3Package CreateIFD3Package(RawTag[] tags)
    {
        RawIFD3Package package = new RawIFD3Package(tags);

        foreach (RawTag tag in tags)
        {
            switch (tag.TagID)
            {
                case 256:
                    package.SetImageWidth((ushort)GetTagValue(tag));
                    break;
                case 257:
                    package.SetImageHeight((ushort)GetTagValue(tag));
                    break;
                case 259:
                    package.SetCompression((ushort)GetTagValue(tag));
                    break;
                case 273:
                    package.SetStripOffset((long)GetTagValue(tag));
                    break;
                case 279:
                    package.SetStripByteCounts((long)GetTagValue(tag));
                    break;
                // The Unknown setters here take ids 50648, 50656, 50752 and 50885; 50885 also
                // appears in IFD2 and goes to Unknown2 there.
                case 50648:
                    package.SetUnknown1((long)GetTagValue(tag));
                    break;
                case 50656:
                    package.SetUnknown2((long)GetTagValue(tag));
                    break;
                case 50752:
                    package.SetUnknown3((ushort[])GetTagValue(tag));
                    break;
                case 50885:
                    package.SetUnknown4((long)GetTagValue(tag));
                    break;
            }
        }

        return package;
    }

    /// <summary>
    /// Copies the main IFD's tags into typed setters. Each cast fixes the TIFF type it accepts, and
    /// there is no catch, so a mismatch ends CreateRawPackage with an InvalidCastException.
    /// </summary>
    private RawTiffTagPackage CreateTiffTagPackage(RawTag[] tags)
    {
        RawTiffTagPackage package = new RawTiffTagPackage(tags);

        foreach (RawTag tag in tags)
        {
            switch (tag.TagID)
            {
                // Width and height need single-value Short tags here, as in the IFD2 and IFD3
                // builders.
                case 256:
                    package.SetImageWidth((ushort)GetTagValue(tag));
                    break;
                case 257:
                    package.SetImageHeight((ushort)GetTagValue(tag));
                    break;
                case 258:
                    package.SetBitsPerSample((ushort[])GetTagValue(tag));
                    break;
                case 259:
                    package.SetCompression((ushort)GetTagValue(tag));
                    break;
                case 262:
                    package.SetPhotometricInterpretation((ushort)GetTagValue(tag));
                    break;
                case 270:
                    package.ImageDescription = (string)GetTagValue(tag);
                    break;
                case 271:
                    package.SetMake((string)GetTagValue(tag));
                    break;
                case 272:
                    package.SetModel((string)GetTagValue(tag));
                    break;
                case 273:
                    package.SetStripOffset((long)GetTagValue(tag));
                    break;
                case 274:
                    package.SetOrientation((ushort)GetTagValue(tag));
                    break;
                case 277:
                    package.SetSamplesPerPixel((ushort)GetTagValue(tag));
                    break;
                // RowsPerStrip is unboxed as long here, which needs a single-value Long tag.
                case 278:
                    package.SetRowsPerStrip((long)GetTagValue(tag));
                    break;
                case 279:
                    package.SetStripByteCounts((long)GetTagValue(tag));
                    break;
                // Resolutions expect float, which a single Rational or SRational provides.
                case 282:
                    package.SetXResolution((float)GetTagValue(tag));
                    break;
                case 283:
                    package.SetYResolution((float)GetTagValue(tag));
                    break;
                case 284:
                    package.SetPlanarConfiguration((ushort)GetTagValue(tag));
                    break;
                case 296:
                    package.SetResolutionUnit((ushort)GetTagValue(tag));
                    break;
                case 301:
                    package.SetTransferFunction((ushort[])GetTagValue(tag));
                    break;
                case 305:
                    package.SetSoftware((string)GetTagValue(tag));
                    break;
                case 306:
                    package.SetDateTime((string)GetTagValue(tag));
                    break;
                case 315:
                    package.SetArtist((string)GetTagValue(tag));
                    break;
                // WhitePoint and PrimaryChromaticities expect double[], so each needs a rational
                // tag with more than one value.
                case 318:
                    package.SetWhitePoint((double[])GetTagValue(tag));
                    break;
                case 319:
                    package.SetPrimaryChromaticities((double[])GetTagValue(tag));
                    break;
                case 33432:
                    package.SetCopyright((string)GetTagValue(tag));
                    break;
                case 513:
                    package.SetJpegInterchangeFormat((long)GetTagValue(tag));
                    break;
                case 514:
                    package.SetJpegInterchangeFormatLength((long)GetTagValue(tag));
                    break;
                case 529:
                    package.SetYCbCrCoefficients((double[])GetTagValue(tag));
                    break;
                case 530:
                    package.SetYCbCrSubSampling((ushort[])GetTagValue(tag));
                    break;
                case 531:
                    package.SetYCbCrPositioning((ushort)GetTagValue(tag));
                    break;
                case 532:
                    package.SetReferenceBlackWhite((double[])GetTagValue(tag));
                    break;
                // The Exif and GPS pointers are stored as the converted long values, while
                // CreateRawPackage follows the same pointers using the raw inline bytes.
                case 34665:
                    package.SetExif((long)GetTagValue(tag));
                    break;
                case 34853:
                    package.SetGpsIfd((long)GetTagValue(tag));
                    break;
            }
        }

        return package;
    }

    /// <summary>
    /// Copies Exif tags into typed setters and takes the maker-note offset from the raw entries.
    /// The casts follow GetTagValue's shapes: single rationals arrive as float, single Shorts as
    /// ushort, single Longs as long, and arrays only when a tag has more than one value. There is
    /// no try/catch, so any mismatch propagates.
    /// </summary>
    private RawExifTagPackage CreateExifTagPackage(RawTag[] tags, RawTiffTag[] entries)
    {
        Cr2ExifTagPackage package = new Cr2ExifTagPackage(tags);

        foreach (RawTag tag in tags)
        {
            switch (tag.TagID)
            {
                // Exposure time and f-number expect one rational value, which GetTagValue narrows
                // to float.
                case 33434:
                    package.SetExposureTime((float)GetTagValue(tag));
                    break;
                case 33437:
                    package.SetFNumber((float)GetTagValue(tag));
                    break;
                case 34850:
                    package.SetExposureProgram((ushort)GetTagValue(tag));
                    break;
                case 34852:
                    package.SetSpectralSensitivity((string)GetTagValue(tag));
                    break;
                case 34855:
                    package.SetPhotographicSensitivity((ushort)GetTagValue(tag));
                    break;
                case 34856:
                    package.SetOECF((byte[])GetTagValue(tag));
                    break;
                case 34864:
                    package.SetSensitivityType((ushort)GetTagValue(tag));
                    break;
                // These sensitivity values need single-value Long tags.
                case 34865:
                    package.SetStandardOutputSensitivity((long)GetTagValue(tag));
                    break;
                case 34866:
                    package.SetRecommendedExposureIndex((long)GetTagValue(tag));
                    break;
                // This unboxes a ushort and then widens it, so only a single-value Short tag works
                // here; a Long tag would fail the unbox.
                case 34867:
                    package.SetISOSpeed((long)(ushort)GetTagValue(tag));
                    break;
                case 34868:
                    package.SetISOSpeedLatitudeyyy((long)(ushort)GetTagValue(tag));
                    break;
                case 34869:
                    package.SetISOSpeedLatitudezzz((long)(ushort)GetTagValue(tag));
                    break;
                // Version-style ids expect byte[], which an Undefined tag supplies as its raw
                // array.
                case 36864:
                    package.SetExifVersion((byte[])GetTagValue(tag));
                    break;
                case 36867:
                    package.SetDateTimeOriginal((string)GetTagValue(tag));
                    break;
                case 36868:
                    package.SetDateTimeDigitized((string)GetTagValue(tag));
                    break;
                case 36880:
                    package.SetOffsetTime((string)GetTagValue(tag));
                    break;
                case 36881:
                    package.SetOffsetTimeOriginal((string)GetTagValue(tag));
                    break;
                case 36882:
                    package.SetOffsetTimeDigitized((string)GetTagValue(tag));
                    break;
                case 37121:
                    package.SetComponentsConfiguration((byte[])GetTagValue(tag));
                    break;
                case 37377:
                    package.SetShutterSpeedValue((float)GetTagValue(tag));
                    break;
                case 37378:
                    package.SetApertureValue((float)GetTagValue(tag));
                    break;
                case 37379:
                    package.SetBrightnessValue((float)GetTagValue(tag));
                    break;
                case 37380:
                    package.SetExposureBiasValue((float)GetTagValue(tag));
                    break;
                case 37381:
                    package.SetMaxApertureValue((float)GetTagValue(tag));
                    break;
                case 37382:
                    package.SetSubjectDistance((float)GetTagValue(tag));
                    break;
                case 37383:
                    package.SetMeteringMode((ushort)GetTagValue(tag));
                    break;
                case 37384:
                    package.SetLightSource((ushort)GetTagValue(tag));
                    break;
                case 37385:
                    package.SetFlash((ushort)GetTagValue(tag));
                    break;
                case 37386:
                    package.SetFocalLength((float)GetTagValue(tag));
                    break;
                case 37396:
                    package.SetSubjectArea((ushort)GetTagValue(tag));
                    break;
                // The maker-note value is taken from the raw entry's inline bytes as a
                // machine-order Int32. If several raw entries carry this id, the last one wins.
                case 37500:
                    foreach (RawTiffTag entry in entries)
                    {
                        // The scan runs over all raw entries each time this case is reached; the
                        // converted tag's own value is never used.
                        if (37500u == entry.Id)
                        {
                            package.SetMakerNote((long)BitConverter.ToInt32(entry.InlineValue, 0));
                        }
                    }

                    break;
                case 37510:
                    package.SetUserComment((byte[])GetTagValue(tag));
                    break;
                case 37520:
                    package.SetSubSecTime((string)GetTagValue(tag));
                    break;
                case 37521:
                    package.SetSubSecTimeOriginal((string)GetTagValue(tag));
                    break;
                case 37522:
                    package.SetSubSecTimeDigitized((string)GetTagValue(tag));
                    break;
                case 37888:
                    package.SetTemperature((float)GetTagValue(tag));
                    break;
                case 37889:
                    package.SetHumidity((float)GetTagValue(tag));
                    break;
                case 37890:
                    package.SetPressure((float)GetTagValue(tag));
                    break;
                case 37891:
                    package.SetWaterDepth((float)GetTagValue(tag));
                    break;
                case 37892:
                    package.SetAcceleration((float)GetTagValue(tag));
                    break;
                case 37893:
                    package.SetCameraElevationAngle((float)GetTagValue(tag));
                    break;
                case 40960:
                    package.SetFlashpixVersion((byte[])GetTagValue(tag));
                    break;
                case 40961:
                    package.SetColorSpace((ushort)GetTagValue(tag));
                    break;
                // Convert.ToInt64 accepts any boxed integer, so a single Short 6000 and a single
                // Long 6000 both give 6000L here, unlike the direct casts elsewhere.
                case 40962:
                    package.SetPixelXDimension(Convert.ToInt64(GetTagValue(tag)));
                    break;
                case 40963:
                    package.SetPixelYDimension(Convert.ToInt64(GetTagValue(tag)));
                    break;
                case 40964:
                    package.SetRelatedSoundFile((string)GetTagValue(tag));
                    break;
                // The interoperability pointer is stored as the converted long, while
                // CreateRawPackage reads it from the raw inline bytes.
                case 40965:
                    package.SetInteroperabilityIFDPointer((long)GetTagValue(tag));
                    break;
                case 41483:
                    package.SetFlashEnergy((float)GetTagValue(tag));
                    break;
                case 41484:
                    package.SetSpatialFrequencyResponse((byte[])GetTagValue(tag));
                    break;
                case 41486:
                    package.SetFocalPlaneXResolution((float)GetTagValue(tag));
                    break;
                case 41487:
                    package.SetFocalPlaneYResolution((float)GetTagValue(tag));
                    break;
                case 41488:
                    package.SetFocalPlaneResolutionUnit((ushort)GetTagValue(tag));
                    break;
                case 41492:
                    package.SetSubjectLocation((ushort)GetTagValue(tag));
                    break;
                case 41493:
                    package.SetExposureIndex((float)GetTagValue(tag));
                    break;
                case 41495:
                    package.SetSensingMethod((ushort)GetTagValue(tag));
                    break;
                case 41728:
                    package.SetFileSource((byte[])GetTagValue(tag));
                    break;
                case 41729:
                    package.SetSceneType((byte[])GetTagValue(tag));
                    break;
                case 41730:
                    package.SetCFAPattern((byte[])GetTagValue(tag));
                    break;
                case 41985:
                    package.SetCustomRendered((ushort)GetTagValue(tag));
                    break;
                case 41986:
                    package.SetExposureMode((ushort)GetTagValue(tag));
                    break;
                case 41987:
                    package.SetWhiteBalance((ushort)GetTagValue(tag));
                    break;
                case 41988:
                    package.SetDigitalZoomRatio((float)GetTagValue(tag));
                    break;
                case 41989:
                    package.SetFocalLengthIn35mmFilm((ushort)GetTagValue(tag));
                    break;
                case 41990:
                    package.SetSceneCaptureType((ushort)GetTagValue(tag));
                    break;
                // This unboxes a ushort and then converts it, so a Short value of 2 becomes 2f;
                // any other tag type fails the unbox.
                case 41991:
                    package.SetGainControl((float)(ushort)GetTagValue(tag));
                    break;
                case 41992:
                    package.SetContrast((ushort)GetTagValue(tag));
                    break;
                case 41993:
                    package.SetSaturation((ushort)GetTagValue(tag));
                    break;
                case 41994:
                    package.SetSharpness((ushort)GetTagValue(tag));
                    break;
                case 41995:
                    package.SetDeviceSettingDescription((byte[])GetTagValue(tag));
                    break;
                case 41996:
                    package.SetSubjectDistanceRange((ushort)GetTagValue(tag));
                    break;
                case 42016:
                    package.SetImageUniqueID((string)GetTagValue(tag));
                    break;
                case 42032:
                    package.SetCameraOwnerName((string)GetTagValue(tag));
                    break;
                case 42033:
                    package.SetBodySerialNumber((string)GetTagValue(tag));
                    break;
                // LensSpecification expects several rational values, returned as double[].
                case 42034:
                    package.SetLensSpecification((double[])GetTagValue(tag));
                    break;
                case 42035:
                    package.SetLensMake((string)GetTagValue(tag));
                    break;
                case 42036:
                    package.SetLensModel((string)GetTagValue(tag));
                    break;
                case 42037:
                    package.SetLensSerialNumber((string)GetTagValue(tag));
                    break;
                case 42080:
                    package.SetCompositeImage((ushort)GetTagValue(tag));
                    break;
                case 42081:
                    package.SetSourceImageNumberOfCompositeImage((ushort)GetTagValue(tag));
                    break;
                case 42082:
                    package.SetSourceExposureTimesOfCompositeImage((byte[])GetTagValue(tag));
                    break;
                case 42240:
                    package.SetGamma((float)GetTagValue(tag));
                    break;
            }
        }

        return package;
    }

    /// <summary>
    /// Converts a RawTag into the boxed form the builders cast. Byte, Short, Long, Rational and
    /// SRational return a scalar when there is exactly one value and an array otherwise. SByte,
    /// SShort, SLong, Float and Double always return element 0. Ascii returns the string and
    /// Undefined the raw array. Callers' casts must match these shapes exactly, because unboxing
    /// does not convert between types.
    /// </summary>
    private object GetTagValue(RawTag tag)
    {
        switch (tag.TagType)
        {
            // Ascii tags return their string as is.
            case RawTagType.Ascii:
                return ((RawAsciiTag)tag).TagValue;

            case RawTagType.Byte:
                {
                    RawByteTag byteTag = (RawByteTag)tag;

                    // One byte comes back as a boxed byte. Any other length, including zero, goes
                    // to the copy loop, so an empty tag returns an empty byte[].
                    if (byteTag.TagValue.Length == 1)
                    {
                        return byteTag.TagValue[0];
                    }

                    // The copy is a new array, so writes to the returned array do not reach the
                    // tag.
                    byte[] values = new byte[byteTag.TagValue.Length];

                    for (int i = 0; i < byteTag.TagValue.Length; i++)
                    {
                        values[i] = byteTag.TagValue[i];
                    }

                    return values;
                }

            case RawTagType.Short:
                {
                    RawShortTag shortTag = (RawShortTag)tag;

                    // Exactly one value comes back as a boxed ushort, which is what the (ushort)
                    // casts in the builders need.
                    if (shortTag.TagValue.Length == 1)
                    {
                        return shortTag.TagValue[0];
                    }

                    ushort[] values = new ushort[shortTag.TagValue.Length];

                    for (int i = 0; i < shortTag.TagValue.Length; i++)
                    {
                        values[i] = shortTag.TagValue[i];
                    }

                    return values;
                }

            case RawTagType.Long:
                {
                    RawLongTag longTag = (RawLongTag)tag;

                    // A single Long is widened and boxed as long, so the builders' (long) casts
                    // match only this path.
                    if (longTag.TagValue.Length == 1)
                    {
                        return (long)longTag.TagValue[0];
                    }

                    // Several Long values are copied element by element into a long[].
                    long[] values = new long[longTag.TagValue.Length];

                    for (int i = 0; i < longTag.TagValue.Length; i++)
                    {
                        values[i] = longTag.TagValue[i];
                    }

                    return values;
                }

            case RawTagType.Rational:
                {
                    ImageTags.RawRationalTag rationalTag = (ImageTags.RawRationalTag)tag;

                    if (rationalTag.TagValue.Length == 1)
                    {
                        // A single rational is returned as float, narrowed from Value; several
                        // come back as double[] below.
                        return (float)rationalTag.TagValue[0].Value;
                    }

                    double[] values = new double[rationalTag.TagValue.Length];

                    for (int i = 0; i < rationalTag.TagValue.Length; i++)
                    {
                        values[i] = (double)rationalTag.TagValue[i].Value;
                    }

                    return values;
                }

            // SByte returns only its first element; an empty value array would throw
            // IndexOutOfRangeException here.
            case RawTagType.SByte:
                return ((ImageTags.RawSByteTag)tag).TagValue[0];

            // Undefined returns TagValue directly, without the copy loop used for Byte.
            case RawTagType.Undefined:
                return ((ImageTags.RawUndefinedTag)tag).TagValue;

            // SShort, SLong, Float and Double likewise return element 0 only, whatever their
            // count.
            case RawTagType.SShort:
                return ((ImageTags.RawSShortTag)tag).TagValue[0];

            case RawTagType.SLong:
                return ((ImageTags.RawSLongTag)tag).TagValue[0];

            case RawTagType.SRational:
                {
                    ImageTags.RawSRationalTag rationalTag = (ImageTags.RawSRationalTag)tag;

                    // SRational follows the same scalar-or-array rule as Rational.
                    if (rationalTag.TagValue.Length == 1)
                    {
                        return (float)rationalTag.TagValue[0].Value;
                    }

                    double[] values = new double[rationalTag.TagValue.Length];

                    for (int i = 0; i < rationalTag.TagValue.Length; i++)
                    {
                        values[i] = (double)rationalTag.TagValue[i].Value;
                    }

                    return values;
                }

            case RawTagType.Float:
                return ((ImageTags.RawFloatTag)tag).TagValue[0];

            case RawTagType.Double:
                return ((ImageTags.RawDoubleTag)tag).TagValue[0];

            // SubIfd returns null; a caller that unboxes it into a value type gets a
            // NullReferenceException.
            case RawTagType.SubIfd:
                return null;
        }

        // Any other type ends here. In the GPS and maker-note builders the exception is caught and
        // replaced by one naming the tag id; elsewhere it propagates.
        throw new ArgumentOutOfRangeException();
    }
}
