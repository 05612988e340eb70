internal sealed class Cr2OffsetWriter : TiffStreamReaderBase
{
    /// <summary>
    /// Length changes made to the output so far, keyed by the source position where each one
    /// happened, with the byte delta as the value (negative for removals, positive for growth).
    /// ShiftOffset and the Shifted helpers walk this map to turn a source position into an output
    /// position. Keys are unique: AddShift uses Dictionary.Add, so recording a second change at the
    /// same source position throws.
    /// </summary>
    private System.Collections.Generic.Dictionary<uint, long> shifts;

    /// <summary>
    /// The base receives newStart - oldStart, computed in uint arithmetic, in place of the two
    /// separate start values. The shift map starts empty, so before any edit every source position
    /// maps to the same output position.
    /// </summary>
    public Cr2OffsetWriter(
        bool mode,
        System.IO.Stream firstStream,
        System.IO.Stream secondStream,
        uint newStart,
        uint oldStart,
        GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Package package)
    : base(mode, firstStream, secondStream, newStart - oldStart, package)
    {
        shifts = new System.Collections.Generic.Dictionary<uint, long>();
    }

    public override bool GetBaseStream()
    {
        return true;
    }

    /// <summary>
    /// Builds the output in one pass and returns the edited primary stream. The order matters in
    /// three ways. The header copy leaves the secondary stream at byte 16, which
    /// RemoveEmptyGpsDirectory reads from. The GPS removal is recorded before anything else is
    /// written, so every later translation sees it. And each directory or block that holds an
    /// offset is translated only after the writes before it, so growth recorded by those writes is
    /// already counted.
    /// </summary>
    protected override System.IO.Stream CreateStream()
    {
        long offset; GalnoRas.Metadata.Formats.Raw.Cr2.Cr2MakerNotePackage makerNote; byte[] buffer; int start, length;
        // The first directory's entry count sits right after the 16 header bytes copied below. The
        // same value is used as the count position for the GPS removal and as the offset of the
        // TIFF directory.
        long headerOffset = 16L;

        new TiffStream(GetSecondaryStream(), 0L, GetByteOrder());
        // The first 16 bytes of the source replace the first 16 bytes of the output. No shift
        // exists yet, so positions 0 through 15 need no translation.
        start = 0; length = 16;
        // Reading through the secondary stream leaves its position at 16, where
        // RemoveEmptyGpsDirectory expects the first directory's entry count.
        GetSecondaryStream().Position = (long)start; buffer = GetStringReader().ReadBytes(GetSecondaryStream(), length); RemoveShifted(GetPrimaryStream(), (long)start, (long)length); InsertShifted(GetPrimaryStream(), (long)start, buffer);

        GetPrimaryStream().Position = (long)start; buffer = GetStringReader().ReadBytes(GetPrimaryStream(), length);

        // The empty GPS directory is dropped before the TIFF directory is written, because
        // WriteDirectory for that package reads the already lowered entry count from the output
        // and relies on the recorded shifts. The Exif offset is read from the package in source
        // coordinates; translation happens per entry inside the directory writer.
        RemoveEmptyGpsDirectory(headerOffset, GetPackage()); WriteDirectory((int)headerOffset, GetPackage().RawTiffTagPackage); offset = GetPackage().RawTiffTagPackage.EXIF;
        // The Exif directory is passed its source offset unchanged. Each entry writer translates
        // its own value and count positions through the shift map.
        WriteDirectory((int)offset, GetPackage().RawTiffTagPackage.RawExifTagPackage);

        // The maker-note pointer stays in source coordinates here. The maker-note directory writer
        // reads the source at this offset and translates each edit itself.
        offset = GetPackage().RawTiffTagPackage.RawExifTagPackage.MakerNote;
        // The cast requires the Exif package's maker note to be a Cr2MakerNotePackage; any other
        // type throws InvalidCastException here.
        makerNote = (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2MakerNotePackage)GetPackage().RawTiffTagPackage.RawExifTagPackage.RawMakerNotePackage;

        // The maker-note directory is written before its sub-blocks, so a string that grows inside
        // it is already in the shift map when the sub-block offsets are translated below.
        WriteDirectory((int)offset, makerNote);

        // Block writers position the output directly, and WriteFieldValue does not translate, so
        // each sub-block offset is passed through ShiftOffset first. A package left null makes its
        // writer return at once, except for camera settings, whose writer has no such check.
        offset = ShiftOffset(makerNote.CameraSettings); WriteBlock((int)offset, makerNote.Cr2CameraSettingsPackage);

        offset = ShiftOffset(makerNote.Cr2FocalLength); WriteBlock((int)offset, makerNote.Cr2FocalLengthPackage);

        offset = ShiftOffset(makerNote.Cr2ShotInfo); WriteBlock((int)offset, makerNote.Cr2ShotInfoPackage);

        offset = ShiftOffset(makerNote.Cr2Panorama); WriteBlock((int)offset, makerNote.Cr2PanoramaPackage);

        offset = ShiftOffset(makerNote.Cr2MovieInfo); WriteBlock((int)offset, makerNote.Cr2MovieInfoPackage);

        // The AF info offset and package come from accessor methods rather than properties. They
        // are still translated and written the same way as the other blocks.
        offset = ShiftOffset(makerNote.GetAfInfoOffset()); WriteBlock((int)offset, makerNote.GetAfInfoPackage());

        // The AF info 2 block goes through WriteAfInfo2Block. That method lays out the same 2-byte
        // slots as the matching WriteBlock overload.
        offset = ShiftOffset(makerNote.Cr2AFInfo2); WriteAfInfo2Block((int)offset, makerNote.Cr2AFInfo2Package);

        offset = ShiftOffset(makerNote.Cr2WBInfo); WriteBlock((int)offset, makerNote.Cr2WBInfoPackage);

        offset = ShiftOffset(makerNote.Cr2TimeInfo); WriteBlock((int)offset, makerNote.Cr2TimeInfoPackage);

        offset = ShiftOffset(makerNote.Cr2AFInfo3); WriteBlock((int)offset, makerNote.Cr2AFInfo3Package);

        offset = ShiftOffset(makerNote.Cr2Functions1D); WriteBlock((int)offset, makerNote.Cr2Functions1DPackage);

        offset = ShiftOffset(makerNote.Cr2PersonalFuncs); WriteBlock((int)offset, makerNote.Cr2PersonalFuncsPackage);

        offset = ShiftOffset(makerNote.Cr2PersonalFuncValues); WriteBlock((int)offset, makerNote.Cr2PersonalFuncValuesPackage);

        offset = ShiftOffset(makerNote.Cr2FileInfo); WriteBlock((int)offset, makerNote.Cr2FileInfoPackage);

        offset = ShiftOffset(makerNote.Cr2CropInfo); WriteBlock((int)offset, makerNote.Cr2CropInfoPackage);

        // The offset from GetAspectOffset and the package from GetCr2TagPackage go to whichever
        // WriteBlock overload matches the package's declared type.
        offset = ShiftOffset(makerNote.GetAspectOffset()); WriteBlock((int)offset, makerNote.GetCr2TagPackage());

        offset = ShiftOffset(makerNote.Cr2AspectInfo); WriteBlock((int)offset, makerNote.Cr2AspectInfoPackage);

        offset = ShiftOffset(makerNote.Cr2Processing); WriteBlock((int)offset, makerNote.Cr2ProcessingPackage);

        offset = ShiftOffset(makerNote.Cr2ColorBalance); WriteBlock((int)offset, makerNote.Cr2ColorBalancePackage);

        offset = ShiftOffset(makerNote.Cr2ModifiedInfo); WriteBlock((int)offset, makerNote.Cr2ModifiedInfoPackage);

        offset = ShiftOffset(makerNote.Cr2SensorInfo); WriteBlock((int)offset, makerNote.Cr2SensorInfoPackage);

        offset = ShiftOffset(makerNote.Cr2ColorInfo); WriteBlock((int)offset, makerNote.Cr2ColorInfoPackage);

        offset = ShiftOffset(makerNote.Cr2AFMicroAdj); WriteBlock((int)offset, makerNote.Cr2AFMicroAdjPackage);

        // The vignetting block, like the AF info block, is reached through accessor methods and is
        // translated before it is written.
        offset = ShiftOffset(makerNote.GetVignettingCorr2Offset()); WriteBlock((int)offset, makerNote.GetVignettingCorr2Package());

        offset = ShiftOffset(makerNote.Cr2LightingOpt); WriteBlock((int)offset, makerNote.Cr2LightingOptPackage);

        offset = ShiftOffset(makerNote.Cr2MultiExp); WriteBlock((int)offset, makerNote.Cr2MultiExpPackage);

        offset = ShiftOffset(makerNote.Cr2LogInfo); WriteBlock((int)offset, makerNote.Cr2LogInfoPackage);

        offset = ShiftOffset(makerNote.Cr2AFConfig); WriteBlock((int)offset, makerNote.Cr2AFConfigPackage);

        // These two directory writers translate the offset themselves, so the raw source offsets
        // are passed. Both return at once for a null package. A GPS directory dropped earlier
        // therefore has no package and is not visited again.
        WriteDirectory((int)GetPackage().RawTiffTagPackage.RawExifTagPackage.InteroperabilityIFDPointer, GetPackage().RawTiffTagPackage.RawExifTagPackage.InteroperabilityIFDPointerPackage);
        WriteDirectory((int)GetPackage().RawTiffTagPackage.GpsIfd, GetPackage().RawTiffTagPackage.GpsIfdPackage);
        // The pointer that leads to the first extra directory lives at GetFirstIfdPointer in the
        // source. Both that position and the target offset are translated, and the 4-byte field is
        // replaced with the low four bytes of the translated target in BitConverter's machine
        // order. RemoveBytes and InsertBytes are called directly, not the Shifted helpers, because
        // both positions are already output positions.
        long firstIfd = ShiftOffset(GetPackage().RawTiffTagPackage.RawIFD1Package.GetFirstIfdOffset()); long firstPointer = ShiftOffset(GetPackage().RawTiffTagPackage.GetFirstIfdPointer()); GetStringReader().RemoveBytes(GetPrimaryStream(), firstPointer, 4L); buffer = System.BitConverter.GetBytes(firstIfd); GetStringReader().InsertBytes(GetPrimaryStream(), firstPointer, new byte[] { buffer[0], buffer[1], buffer[2], buffer[3] });
        // The directory is written from its source offset; its entries do their own translation.
        WriteDirectory((int)GetPackage().RawTiffTagPackage.RawIFD1Package.GetFirstIfdOffset(), GetPackage().RawTiffTagPackage.RawIFD1Package);
        // The second pointer is computed only after the first extra directory has been written, so
        // any string growth recorded there already moves this target. The rewrite follows the same
        // steps as for the first pointer.
        long secondIfd = ShiftOffset(GetPackage().RawTiffTagPackage.RawIFD2Package.GetSecondIfdOffset()); long secondPointer = ShiftOffset(GetPackage().RawTiffTagPackage.GetSecondIfdPointer()); GetStringReader().RemoveBytes(GetPrimaryStream(), secondPointer, 4L); buffer = System.BitConverter.GetBytes(secondIfd); GetStringReader().InsertBytes(GetPrimaryStream(), secondPointer, new byte[] { buffer[0], buffer[1], buffer[2], buffer[3] });
        WriteDirectory((int)GetPackage().RawTiffTagPackage.RawIFD2Package.GetSecondIfdOffset(), GetPackage().RawTiffTagPackage.RawIFD2Package);
        // The same interleaving applies to the third directory: its offset and pointer position
        // include every shift recorded up to this point.
        long thirdIfd = ShiftOffset(GetPackage().RawTiffTagPackage.RawIFD3Package.GetThirdIfdOffset()); long thirdPointer = ShiftOffset(GetPackage().RawTiffTagPackage.GetThirdIfdPointer()); GetStringReader().RemoveBytes(GetPrimaryStream(), thirdPointer, 4L); buffer = System.BitConverter.GetBytes(thirdIfd); GetStringReader().InsertBytes(GetPrimaryStream(), thirdPointer, new byte[] { buffer[0], buffer[1], buffer[2], buffer[3] });
        WriteDirectory((int)GetPackage().RawTiffTagPackage.RawIFD3Package.GetThirdIfdOffset(), GetPackage().RawTiffTagPackage.RawIFD3Package);
        // The primary stream is returned after all edits were made in place on it. Its position is
        // wherever the last edit left it.
        return GetPrimaryStream();
    }

    /// <summary>
    /// Runs only when the TIFF directory points at a GPS directory for which no package was loaded.
    /// It cuts bytes from the output at the GPS offset, removes the 12-byte GPS entry from the
    /// first directory, and lowers that directory's 2-byte entry count. countPosition is the output
    /// position of that count (16 from CreateStream). Each removal is recorded as a negative shift
    /// so that later offsets move up.
    /// </summary>
    private void RemoveEmptyGpsDirectory(long countPosition, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Package package)
    {
        GalnoRas.Metadata.Formats.Raw.RawTiffTagPackage tiff = package.RawTiffTagPackage;
        // A loaded GPS package means the directory is rewritten later; an offset of zero means
        // there is no GPS directory to remove. Either case leaves the output untouched.
        if (tiff.GpsIfdPackage != null || tiff.GpsIfd == 0L) { return; }
        // Removes as many bytes as GetTiffHeaderOffset returns, starting at the GPS offset. The
        // same count is recorded as a negative shift keyed at that offset, so every source
        // position after it maps that many bytes lower.
        RemoveShifted(GetPrimaryStream(), tiff.GpsIfd, (long)package.RawTiffTagPackage.GetTiffHeaderOffset()); AddShift((uint)tiff.GpsIfd, -(long)package.RawTiffTagPackage.GetTiffHeaderOffset());

        // This reads from wherever the secondary stream stands, which CreateStream leaves at 16,
        // the first directory's entry count.
        int entryCount = GetStringReader().ReadUInt16(GetSecondaryStream(), 2);
        // Each directory entry is 12 bytes: a 2-byte tag, a 2-byte type, a 4-byte count and a
        // 4-byte value or offset. The reads below consume exactly that, so the next pass starts at
        // the next entry.
        for (int q = 0; q < entryCount; q++)
        {
            // Only the tag is kept. The other three reads exist to advance the secondary stream
            // past the rest of the entry.
            ushort tag = GetStringReader().ReadUInt16(GetSecondaryStream(), 2); GetStringReader().ReadUInt16(GetSecondaryStream(), 2); GetStringReader().ReadUInt32(GetSecondaryStream(), 4); GetStringReader().ReadBytes(GetSecondaryStream(), 4);

            // 34853 is the tag that WriteEntry for the TIFF directory maps to GpsIfd, which makes
            // this entry the pointer to the dropped directory.
            if (tag == 34853)
            {
                // After the full 12-byte read, the position minus 12 is the entry's start in
                // source coordinates. RemoveShifted turns it into the output position before the
                // 12 bytes are cut.
                RemoveShifted(GetPrimaryStream(), GetSecondaryStream().Position - 12L, 12L);
                // The shift is keyed at the entry's start, so every source position past it maps
                // 12 bytes lower. For example, with this shift keyed at 40, a source offset of 300
                // maps to 288 before any other shift is applied.
                AddShift((uint)GetSecondaryStream().Position - 12u, -12L);

                // Only the first matching entry is removed. The rest of the directory is not
                // scanned.
                break;
            }
        }

        // The count is lowered by one after the scan. For example, a source count of 10 becomes 9
        // in the output.
        entryCount--;

        // The old 2-byte count is cut at the count position and replaced with the two low bytes of
        // the new int, in BitConverter's machine order.
        RemoveShifted(GetPrimaryStream(), countPosition, 2L);
        byte[] countBytes = System.BitConverter.GetBytes(entryCount); InsertShifted(GetPrimaryStream(), countPosition, new byte[] { countBytes[0], countBytes[1] });
    }

    /// <summary>
    /// The multi-exposure block is a run of 4-byte slots. Slot k sits at offset + 4k, where k is
    /// the member's place in the enum's value order. The three named members come from package
    /// properties; any other member is written from the package indexer as a RawSLongTag value.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2MultiExpPackage package)
    {
        if (package == null) { return; }

        // The offset is already an output position, because the caller translated it, and
        // WriteFieldValue uses positions as given.
        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        // Enum.GetValues returns the members sorted by their underlying values. Slot positions
        // therefore follow that order, not the numeric values themselves: the third member in that
        // order goes to offset + 8.
        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2MultiExpIndex index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2MultiExpIndex)))
        {
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2MultiExpIndex.MultiExposure:
                    WriteFieldValue((object)package.MultiExposure, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2MultiExpIndex.MultiExposureControl:
                    WriteFieldValue((object)package.MultiExposureControl, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2MultiExpIndex.MultiExposureShots:
                    WriteFieldValue((object)package.MultiExposureShots, position); break;
                // The indexer result is cast to RawSLongTag. An entry of any other type throws
                // InvalidCastException and ends the whole pass.
                default: WriteFieldValue((object)((GalnoRas.Metadata.Formats.Image.RawSLongTag)package[(uint)index]).TagValue, position); break;
            }

            // The stride is applied after every member, whether or not a value was written, so
            // each member keeps its own slot.
            position += 4;
        }
    }

    /// <summary>
    /// The lighting-optimizer block uses 4-byte slots in enum value order. Six members come from
    /// named properties; the others come from the indexer as RawSLongTag values.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2LightingOptPackage package)
    {
        if (package == null) { return; }
        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2LightingOptIndex index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2LightingOptIndex)))
        {
            // Writing stops, rather than skipping, as soon as the current output position is no
            // longer below package.Size. Later members are then left as they were copied.
            if (position >= package.Size) { return; }
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2LightingOptIndex.PeripheralIlluminationCorr:
                    WriteFieldValue((object)package.PeripheralIlluminationCorr, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2LightingOptIndex.AutoLightingOptimizer:
                    WriteFieldValue((object)package.AutoLightingOptimizer, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2LightingOptIndex.HighlightTonePriority:
                    WriteFieldValue((object)package.HighlightTonePriority, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2LightingOptIndex.LongExposureNoiseReduction:
                    WriteFieldValue((object)package.LongExposureNoiseReduction, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2LightingOptIndex.HighISONoiseReduction:
                    WriteFieldValue((object)package.HighISONoiseReduction, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2LightingOptIndex.DigitalLensOptimizer:
                    WriteFieldValue((object)package.DigitalLensOptimizer, position); break;
                default: WriteFieldValue((object)((GalnoRas.Metadata.Formats.Image.RawSLongTag)package[(uint)index]).TagValue, position); break;
            }

            // Every member advances the position by 4, including those written through the default
            // branch.
            position += 4;
        }
    }

    /// <summary>
    /// The vignetting block uses 4-byte slots for the four named members. It has no default branch,
    /// so a member outside those four keeps its slot but is not rewritten.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2VignettingCorr2Package package)
    {
        if (package == null) { return; }
        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2VignettingCorr2Index index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2VignettingCorr2Index)))
        {
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2VignettingCorr2Index.PeripheralLightingSetting:
                    WriteFieldValue((object)package.PeripheralLightingSetting, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2VignettingCorr2Index.ChromaticAberrationSetting:
                    WriteFieldValue((object)package.ChromaticAberrationSetting, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2VignettingCorr2Index.DistortionCorrectionSetting:
                    WriteFieldValue((object)package.DistortionCorrectionSetting, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2VignettingCorr2Index.DigitalLensOptimizerSetting:
                    WriteFieldValue((object)package.DigitalLensOptimizerSetting, position); break;
            }

            // The advance happens outside the switch, so unmatched members still take up a 4-byte
            // slot.
            position += 4;
        }
    }

    /// <summary>
    /// The color-info block uses 2-byte slots: slot k is at offset + 2k in enum value order.
    /// Saturation, ColorTone and ColorSpace come from properties; other members come from the
    /// indexer as RawShortTag values.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ColorInfoPackage package)
    {
        if (package == null) { return; }

        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ColorInfoIndex index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ColorInfoIndex)))
        {
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ColorInfoIndex.Saturation:
                    WriteFieldValue((object)package.Saturation, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ColorInfoIndex.ColorTone:
                    WriteFieldValue((object)package.ColorTone, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ColorInfoIndex.ColorSpace:
                    WriteFieldValue((object)package.ColorSpace, position); break;
                // The cast to RawShortTag throws InvalidCastException if the indexer holds another
                // tag type for this member.
                default: WriteFieldValue((object)((GalnoRas.Metadata.Formats.Raw.Tag.RawShortTag)package[(uint)index]).TagValue, position); break;
            }

            position += 2;
        }
    }

    /// <summary>
    /// The sensor-info block uses 2-byte slots. The ten named size and border fields come from
    /// properties, and any other member comes from the indexer as a RawShortTag value.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2SensorInfoPackage package)
    {
        if (package == null) { return; }

        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2SensorInfoIndex index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2SensorInfoIndex)))
        {
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2SensorInfoIndex.SensorWidth:
                    WriteFieldValue((object)package.SensorWidth, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2SensorInfoIndex.SensorHeight:
                    WriteFieldValue((object)package.SensorHeight, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2SensorInfoIndex.SensorLeftBorder:
                    WriteFieldValue((object)package.SensorLeftBorder, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2SensorInfoIndex.SensorTopBorder:
                    WriteFieldValue((object)package.SensorTopBorder, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2SensorInfoIndex.SensorRightBorder:
                    WriteFieldValue((object)package.SensorRightBorder, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2SensorInfoIndex.SensorBottomBorder:
                    WriteFieldValue((object)package.SensorBottomBorder, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2SensorInfoIndex.BlackMaskLeftBorder:
                    WriteFieldValue((object)package.BlackMaskLeftBorder, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2SensorInfoIndex.BlackMaskTopBorder:
                    WriteFieldValue((object)package.BlackMaskTopBorder, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2SensorInfoIndex.BlackMaskRightBorder:
                    WriteFieldValue((object)package.BlackMaskRightBorder, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2SensorInfoIndex.BlackMaskBottomBorder:
                    WriteFieldValue((object)package.BlackMaskBottomBorder, position); break;
                default: WriteFieldValue((object)((GalnoRas.Metadata.Formats.Raw.Tag.RawShortTag)package[(uint)index]).TagValue, position); break;
            }

            // Position moves by 2 for every member, so the fifth member in value order lands at
            // offset + 8.
            position += 2;
        }
    }

    /// <summary>
    /// The modified-info block uses 2-byte slots for the eleven named members. It has no default
    /// branch, so unnamed members keep their bytes but still take a slot.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ModifiedInfoPackage package)
    {
        if (package == null) { return; }

        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ModifiedInfoIndex index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ModifiedInfoIndex)))
        {
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ModifiedInfoIndex.ModifiedToneCurve:
                    WriteFieldValue((object)package.ModifiedToneCurve, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ModifiedInfoIndex.ModifiedSharpness:
                    WriteFieldValue((object)package.ModifiedSharpness, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ModifiedInfoIndex.ModifiedSharpnessFreq:
                    WriteFieldValue((object)package.ModifiedSharpnessFreq, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ModifiedInfoIndex.ModifiedSensorRedLevel:
                    WriteFieldValue((object)package.ModifiedSensorRedLevel, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ModifiedInfoIndex.ModifiedSensorBlueLevel:
                    WriteFieldValue((object)package.ModifiedSensorBlueLevel, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ModifiedInfoIndex.ModifiedWhiteBalanceRed:
                    WriteFieldValue((object)package.ModifiedWhiteBalanceRed, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ModifiedInfoIndex.ModifiedWhiteBalanceBlue:
                    WriteFieldValue((object)package.ModifiedWhiteBalanceBlue, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ModifiedInfoIndex.ModifiedWhiteBalance:
                    WriteFieldValue((object)package.ModifiedWhiteBalance, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ModifiedInfoIndex.ModifiedColorTemp:
                    WriteFieldValue((object)package.ModifiedColorTemp, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ModifiedInfoIndex.ModifiedPictureStyle:
                    WriteFieldValue((object)package.ModifiedPictureStyle, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ModifiedInfoIndex.ModifiedDigitalGain:
                    WriteFieldValue((object)package.ModifiedDigitalGain, position); break;
            }

            // The stride does not depend on how many bytes WriteFieldValue wrote for the member;
            // array values replace their full byte length starting at the slot.
            position += 2;
        }
    }

    /// <summary>
    /// The color-balance block walks its members in enum value order with a 2-byte stride. Members
    /// without a case are left untouched.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ColorBalancePackage package)
    {
        if (package == null) { return; }

        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ColorBalanceIndex index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ColorBalanceIndex)))
        {
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ColorBalanceIndex.WB_RGGBLevelsAuto:
                    WriteFieldValue((object)package.WB_RGGBLevelsAuto, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ColorBalanceIndex.WB_RGGBLevelsDaylight:
                    WriteFieldValue((object)package.WB_RGGBLevelsDaylight, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ColorBalanceIndex.WB_RGGBLevelsShade:
                    WriteFieldValue((object)package.WB_RGGBLevelsShade, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ColorBalanceIndex.WB_RGGBLevelsCloudy:
                    WriteFieldValue((object)package.WB_RGGBLevelsCloudy, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ColorBalanceIndex.WB_RGGBLevelsTungsten:
                    WriteFieldValue((object)package.WB_RGGBLevelsTungsten, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ColorBalanceIndex.WB_RGGBLevelsFluorescent:
                    WriteFieldValue((object)package.WB_RGGBLevelsFluorescent, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ColorBalanceIndex.WB_RGGBLevelsFlash:
                    WriteFieldValue((object)package.WB_RGGBLevelsFlash, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ColorBalanceIndex.WB_RGGBLevelsKelvin:
                    WriteFieldValue((object)package.WB_RGGBLevelsKelvin, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ColorBalanceIndex.WB_RGGBBlackLevels:
                    WriteFieldValue((object)package.WB_RGGBBlackLevels, position); break;
            }

            // Position advances by 2 per member, even when the value written is an array that
            // covers more bytes.
            position += 2;
        }
    }

    /// <summary>
    /// The processing block uses 2-byte slots in enum value order. Thirteen members come from
    /// properties; others come from the indexer as RawShortTag values.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ProcessingPackage package)
    {
        if (package == null) { return; }

        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ProcessingIndex index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ProcessingIndex)))
        {
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ProcessingIndex.ToneCurve:
                    WriteFieldValue((object)package.ToneCurve, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ProcessingIndex.Sharpness:
                    WriteFieldValue((object)package.Sharpness, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ProcessingIndex.SharpnessFrequency:
                    WriteFieldValue((object)package.SharpnessFrequency, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ProcessingIndex.SensorRedLevel:
                    WriteFieldValue((object)package.SensorRedLevel, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ProcessingIndex.SensorBlueLevel:
                    WriteFieldValue((object)package.SensorBlueLevel, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ProcessingIndex.WhiteBalanceRed:
                    WriteFieldValue((object)package.WhiteBalanceRed, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ProcessingIndex.WhiteBalanceBlue:
                    WriteFieldValue((object)package.WhiteBalanceBlue, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ProcessingIndex.WhiteBalance:
                    WriteFieldValue((object)package.WhiteBalance, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ProcessingIndex.ColorTemperature:
                    WriteFieldValue((object)package.ColorTemperature, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ProcessingIndex.PictureStyle:
                    WriteFieldValue((object)package.PictureStyle, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ProcessingIndex.DigitalGain:
                    WriteFieldValue((object)package.DigitalGain, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ProcessingIndex.WBShiftAB:
                    WriteFieldValue((object)package.WBShiftAB, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ProcessingIndex.WBShiftGM:
                    WriteFieldValue((object)package.WBShiftGM, position); break;
                default: WriteFieldValue((object)((GalnoRas.Metadata.Formats.Raw.Tag.RawShortTag)package[(uint)index]).TagValue, position); break;
            }

            // For example, the seventh member in value order is written at offset + 12.
            position += 2;
        }
    }

    /// <summary>
    /// The aspect-info block uses 4-byte slots for the five named members. Any other member keeps
    /// its slot and is not rewritten.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AspectInfoPackage package)
    {
        if (package == null) { return; }

        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AspectInfoIndex index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AspectInfoIndex)))
        {
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AspectInfoIndex.AspectRatio:
                    WriteFieldValue((object)package.AspectRatio, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AspectInfoIndex.CroppedImageWidth:
                    WriteFieldValue((object)package.CroppedImageWidth, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AspectInfoIndex.CroppedImageHeight:
                    WriteFieldValue((object)package.CroppedImageHeight, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AspectInfoIndex.CroppedImageLeft:
                    WriteFieldValue((object)package.CroppedImageLeft, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AspectInfoIndex.CroppedImageTop:
                    WriteFieldValue((object)package.CroppedImageTop, position); break;
            }

            // Each member moves position by 4, so CroppedImageTop, if it is fifth in value order,
            // lands at offset + 16.
            position += 4;
        }
    }

    /// <summary>
    /// Writes the Setting01 to Setting99 values of the RawCursorSet package over Cr2Functions2Index
    /// members in enum value order. Unlike most block writers, the position advances only inside a
    /// matched case, so a member without a case takes no space. Writing ends once position reaches
    /// package.Position().
    /// </summary>
    private void WriteBlock(int offset, RawCursorSet package)
    {
        if (package == null) { return; }

        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index)))
        {
            // The limit is tested before each member, so a member whose slot would start at or
            // after package.Position() is not written, and neither are any later members.
            if (position >= package.Position()) { return; }
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.ExposureLevelIncrements:
                    // Each setting takes 2 bytes. With an offset of 500, the first three matched
                    // members are written at 500, 502 and 504.
                    WriteFieldValue((object)package.Setting01(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.ISOSpeedIncrements:
                    WriteFieldValue((object)package.Setting02(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.ISOSpeedRange:
                    WriteFieldValue((object)package.Setting03(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AEBAutoCancel:
                    WriteFieldValue((object)package.Setting04(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AEBSequence:
                    WriteFieldValue((object)package.Setting05(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AEBShotCount:
                    WriteFieldValue((object)package.Setting06(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.SpotMeterLinkToAFPoint:
                    WriteFieldValue((object)package.Setting07(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.SafetyShift:
                    WriteFieldValue((object)package.Setting08(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.UsableShootingModes:
                    WriteFieldValue((object)package.Setting09(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.UsableMeteringModes:
                    WriteFieldValue((object)package.Setting10(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.ExposureModeInManual:
                    WriteFieldValue((object)package.Setting11(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.ShutterSpeedRange:
                    WriteFieldValue((object)package.Setting12(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.ApertureRange:
                    WriteFieldValue((object)package.Setting13(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.ApplyShootingMeteringMode:
                    WriteFieldValue((object)package.Setting14(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.FlashSyncSpeedAv:
                    WriteFieldValue((object)package.Setting15(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AEMicroadjustment:
                    WriteFieldValue((object)package.Setting16(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.FEMicroadjustment:
                    WriteFieldValue((object)package.Setting17(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.SameExposureForNewAperture:
                    WriteFieldValue((object)package.Setting18(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.ExposureCompAutoCancel:
                    WriteFieldValue((object)package.Setting19(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AELockMeterModeAfterFocus:
                    WriteFieldValue((object)package.Setting20(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.LongExposureNoiseReduction:
                    WriteFieldValue((object)package.Setting21(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.HighISONoiseReduction:
                    WriteFieldValue((object)package.Setting22(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.HighlightTonePriority:
                    WriteFieldValue((object)package.Setting23(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AutoLightingOptimizer:
                    WriteFieldValue((object)package.Setting24(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.ETTLII:
                    WriteFieldValue((object)package.Setting25(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.ShutterCurtainSync:
                    WriteFieldValue((object)package.Setting26(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.FlashFiring:
                    WriteFieldValue((object)package.Setting27(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.ViewInfoDuringExposure:
                    WriteFieldValue((object)package.Setting28(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.LCDIlluminationDuringBulb:
                    WriteFieldValue((object)package.Setting29(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.InfoButtonWhenShooting:
                    WriteFieldValue((object)package.Setting30(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.ViewfinderWarnings:
                    WriteFieldValue((object)package.Setting31(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.LVShootingAreaDisplay:
                    WriteFieldValue((object)package.Setting32(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.LVShootingAreaDisplay2:
                    WriteFieldValue((object)package.Setting33(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.USMLensElectronicMF:
                    WriteFieldValue((object)package.Setting34(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AIServoTrackingSensitivity:
                    WriteFieldValue((object)package.Setting35(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AIServoImagePriority:
                    WriteFieldValue((object)package.Setting36(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AIServoTrackingMethod:
                    WriteFieldValue((object)package.Setting37(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.LensDriveNoAF:
                    WriteFieldValue((object)package.Setting38(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.LensAFStopButton:
                    WriteFieldValue((object)package.Setting39(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AFMicroadjustment:
                    WriteFieldValue((object)package.Setting40(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AFPointAreaExpansion:
                    WriteFieldValue((object)package.Setting41(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.SelectableAFPoint:
                    WriteFieldValue((object)package.Setting42(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.SwitchToRegisteredAFPoint:
                    WriteFieldValue((object)package.Setting43(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AFPointAutoSelection:
                    WriteFieldValue((object)package.Setting44(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AFPointDisplayDuringFocus:
                    WriteFieldValue((object)package.Setting45(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AFPointBrightness:
                    WriteFieldValue((object)package.Setting46(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AFAssistBeam:
                    WriteFieldValue((object)package.Setting47(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AFPointSelectionMethod:
                    WriteFieldValue((object)package.Setting48(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AFDuringLiveView:
                    WriteFieldValue((object)package.Setting49(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.SelectAFAreaSelectMode:
                    WriteFieldValue((object)package.Setting50(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.ManualAFPointSelectPattern:
                    WriteFieldValue((object)package.Setting51(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.DisplayAllAFPoints:
                    WriteFieldValue((object)package.Setting52(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.FocusDisplayAIServoAndMF:
                    WriteFieldValue((object)package.Setting53(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.OrientationLinkedAFPoint:
                    WriteFieldValue((object)package.Setting54(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.MultiControllerWhileMetering:
                    WriteFieldValue((object)package.Setting55(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AccelerationTracking:
                    WriteFieldValue((object)package.Setting56(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AIServoFirstImagePriority:
                    WriteFieldValue((object)package.Setting57(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AIServoSecondImagePriority:
                    WriteFieldValue((object)package.Setting58(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AFAreaSelectMethod:
                    WriteFieldValue((object)package.Setting59(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AutoAFPointColorTracking:
                    WriteFieldValue((object)package.Setting60(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.VFDisplayIllumination:
                    WriteFieldValue((object)package.Setting61(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.InitialAFPointAIServoAF:
                    WriteFieldValue((object)package.Setting62(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.MirrorLockup:
                    WriteFieldValue((object)package.Setting63(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.ContinuousShootingSpeed:
                    WriteFieldValue((object)package.Setting64(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.ContinuousShotLimit:
                    WriteFieldValue((object)package.Setting65(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.RestrictDriveModes:
                    WriteFieldValue((object)package.Setting66(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.ShutterAELock:
                    WriteFieldValue((object)package.Setting67(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AFOnAELockButtonSwitch:
                    WriteFieldValue((object)package.Setting68(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.QuickControlDialInMeter:
                    WriteFieldValue((object)package.Setting69(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.SetButtonWhenShooting:
                    WriteFieldValue((object)package.Setting70(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.ManualTv:
                    WriteFieldValue((object)package.Setting71(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.DialDirectionTvAv:
                    WriteFieldValue((object)package.Setting72(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AvSettingWithoutLens:
                    WriteFieldValue((object)package.Setting73(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.WBMediaImageSizeSetting:
                    WriteFieldValue((object)package.Setting74(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.LockMicrophoneButton:
                    WriteFieldValue((object)package.Setting75(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.ButtonFunctionControlOff:
                    WriteFieldValue((object)package.Setting76(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AssignFuncButton:
                    WriteFieldValue((object)package.Setting77(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.CustomControls:
                    WriteFieldValue((object)package.Setting78(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.StartMovieShooting:
                    WriteFieldValue((object)package.Setting79(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.FlashButtonFunction:
                    WriteFieldValue((object)package.Setting80(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.MultiFunctionLock:
                    WriteFieldValue((object)package.Setting81(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.TrashButtonFunction:
                    WriteFieldValue((object)package.Setting82(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.ShutterReleaseWithoutLens:
                    WriteFieldValue((object)package.Setting83(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.ControlRingRotation:
                    WriteFieldValue((object)package.Setting84(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.FocusRingRotation:
                    WriteFieldValue((object)package.Setting85(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.RFLensMFFocusRingSensitivity:
                    WriteFieldValue((object)package.Setting86(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.CustomizeDials:
                    WriteFieldValue((object)package.Setting87(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.FocusingScreen:
                    WriteFieldValue((object)package.Setting88(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.TimerLength:
                    WriteFieldValue((object)package.Setting89(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.ShortReleaseTimeLag:
                    WriteFieldValue((object)package.Setting90(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AddAspectRatioInfo:
                    WriteFieldValue((object)package.Setting91(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AddOriginalDecisionData:
                    WriteFieldValue((object)package.Setting92(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.LiveViewExposureSimulation:
                    WriteFieldValue((object)package.Setting93(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.LCDDisplayAtPowerOn:
                    WriteFieldValue((object)package.Setting94(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.MemoAudioQuality:
                    WriteFieldValue((object)package.Setting95(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.DefaultEraseOption:
                    WriteFieldValue((object)package.Setting96(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.RetractLensOnPowerOff:
                    WriteFieldValue((object)package.Setting97(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AddIPTCInformation:
                    WriteFieldValue((object)package.Setting98(), position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions2Index.AudioCompression:
                    // The last case reached in value order ends the loop; nothing here advances
                    // past the final slot.
                    WriteFieldValue((object)package.Setting99(), position); position += 2; break;
            }
        }
    }

    /// <summary>
    /// The crop-info block is four 2-byte margins, written at offset, offset + 2, offset + 4 and
    /// offset + 6 in enum value order.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CropInfoPackage package)
    {
        if (package == null) { return; }

        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CropInfoIndex index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CropInfoIndex)))
        {
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CropInfoIndex.CropLeftMargin:
                    WriteFieldValue((object)package.CropLeftMargin, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CropInfoIndex.CropRightMargin:
                    WriteFieldValue((object)package.CropRightMargin, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CropInfoIndex.CropTopMargin:
                    WriteFieldValue((object)package.CropTopMargin, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CropInfoIndex.CropBottomMargin:
                    WriteFieldValue((object)package.CropBottomMargin, position); break;
            }

            // Unmatched members also advance by 2, so the four margins keep their slots whatever
            // other members the enum has.
            position += 2;
        }
    }

    /// <summary>
    /// The file-info block mixes slot widths: the first named member takes 4 bytes and every other
    /// member takes 2. The advance happens in each case, and the loop stops once position is no
    /// longer below package.Size.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FileInfoPackage package)
    {
        if (package == null) { return; }

        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FileInfoIndex index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FileInfoIndex)))
        {
            // The limit is checked before each member, so the block can end part-way through the
            // enum.
            if (position >= package.Size) { return; }
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FileInfoIndex.FileNumberOrShutterCount:
                    // This member takes a 4-byte slot. If it is first in value order, the next
                    // member starts at offset + 4.
                    WriteFieldValue((object)package.FileNumberOrShutterCount, position); position += 4; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FileInfoIndex.BracketMode:
                    WriteFieldValue((object)package.BracketMode, position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FileInfoIndex.BracketValue:
                    WriteFieldValue((object)package.BracketValue, position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FileInfoIndex.BracketShotNumber:
                    WriteFieldValue((object)package.BracketShotNumber, position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FileInfoIndex.RawJpgQuality:
                    WriteFieldValue((object)package.RawJpgQuality, position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FileInfoIndex.RawJpgSize:
                    WriteFieldValue((object)package.RawJpgSize, position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FileInfoIndex.LongExposureNoiseReduction2:
                    WriteFieldValue((object)package.LongExposureNoiseReduction2, position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FileInfoIndex.WBBracketMode:
                    WriteFieldValue((object)package.WBBracketMode, position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FileInfoIndex.WBBracketValueAB:
                    WriteFieldValue((object)package.WBBracketValueAB, position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FileInfoIndex.WBBracketValueGM:
                    WriteFieldValue((object)package.WBBracketValueGM, position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FileInfoIndex.FilterEffect:
                    WriteFieldValue((object)package.FilterEffect, position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FileInfoIndex.ToningEffect:
                    WriteFieldValue((object)package.ToningEffect, position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FileInfoIndex.MacroMagnification:
                    WriteFieldValue((object)package.MacroMagnification, position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FileInfoIndex.LiveViewShooting:
                    WriteFieldValue((object)package.LiveViewShooting, position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FileInfoIndex.FocusDistanceUpper:
                    WriteFieldValue((object)package.FocusDistanceUpper, position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FileInfoIndex.FocusDistanceLower:
                    WriteFieldValue((object)package.FocusDistanceLower, position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FileInfoIndex.ShutterMode:
                    WriteFieldValue((object)package.ShutterMode, position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FileInfoIndex.FlashExposureLock:
                    WriteFieldValue((object)package.FlashExposureLock, position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FileInfoIndex.RFLensType:
                    WriteFieldValue((object)package.RFLensType, position); position += 2; break;

                // Members without a named case are written from the indexer as RawShortTag values
                // and still advance by 2.
                default: WriteFieldValue((object)((GalnoRas.Metadata.Formats.Raw.Tag.RawShortTag)package[(uint)index]).TagValue, position); position += 2; break;
            }
        }
    }

    /// <summary>
    /// The personal-function values block uses 2-byte slots in enum value order. Twenty-four
    /// members come from properties and the rest from the indexer as RawShortTag values.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesPackage package)
    {
        if (package == null) { return; }

        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex)))
        {
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex.PF1Value:
                    WriteFieldValue((object)package.PF1Value, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex.PF2Value:
                    WriteFieldValue((object)package.PF2Value, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex.PF3Value:
                    WriteFieldValue((object)package.PF3Value, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex.PF4ExposureTimeMin:
                    WriteFieldValue((object)package.PF4ExposureTimeMin, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex.PF4ExposureTimeMax:
                    WriteFieldValue((object)package.PF4ExposureTimeMax, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex.PF5ApertureMin:
                    WriteFieldValue((object)package.PF5ApertureMin, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex.PF5ApertureMax:
                    WriteFieldValue((object)package.PF5ApertureMax, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex.PF8BracketShots:
                    WriteFieldValue((object)package.PF8BracketShots, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex.PF19ShootingSpeedLow:
                    WriteFieldValue((object)package.PF19ShootingSpeedLow, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex.PF19ShootingSpeedHigh:
                    WriteFieldValue((object)package.PF19ShootingSpeedHigh, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex.PF20MaxContinousShots:
                    WriteFieldValue((object)package.PF20MaxContinousShots, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex.PF23ShutterButtonTime:
                    WriteFieldValue((object)package.PF23ShutterButtonTime, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex.PF23FELockTime:
                    WriteFieldValue((object)package.PF23FELockTime, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex.PF23PostReleaseTime:
                    WriteFieldValue((object)package.PF23PostReleaseTime, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex.PF25AEMode:
                    WriteFieldValue((object)package.PF25AEMode, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex.PF25MeteringMode:
                    WriteFieldValue((object)package.PF25MeteringMode, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex.PF25DriveMode:
                    WriteFieldValue((object)package.PF25DriveMode, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex.PF25AFMode:
                    WriteFieldValue((object)package.PF25AFMode, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex.PF25AFPointSel:
                    WriteFieldValue((object)package.PF25AFPointSel, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex.PF25ImageSize:
                    WriteFieldValue((object)package.PF25ImageSize, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex.PF25WBMode:
                    WriteFieldValue((object)package.PF25WBMode, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex.PF25Parameters:
                    WriteFieldValue((object)package.PF25Parameters, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex.PF25ColorMatrix:
                    WriteFieldValue((object)package.PF25ColorMatrix, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncValuesIndex.PF27Value:
                    WriteFieldValue((object)package.PF27Value, position); break;
                default: WriteFieldValue((object)((GalnoRas.Metadata.Formats.Raw.Tag.RawShortTag)package[(uint)index]).TagValue, position); break;
            }

            // The stride is shared by named and default members alike.
            position += 2;
        }
    }

    /// <summary>
    /// The personal-functions block uses 2-byte slots. The PF-prefixed members come from properties
    /// and any other member from the indexer as RawShortTag values.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsPackage package)
    {
        if (package == null) { return; }

        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex)))
        {
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF0CustomFuncRegistration:
                    WriteFieldValue((object)package.PF0CustomFuncRegistration, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF1DisableShootingModes:
                    WriteFieldValue((object)package.PF1DisableShootingModes, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF2DisableMeteringModes:
                    WriteFieldValue((object)package.PF2DisableMeteringModes, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF3ManualExposureMetering:
                    WriteFieldValue((object)package.PF3ManualExposureMetering, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF4ExposureTimeLimits:
                    WriteFieldValue((object)package.PF4ExposureTimeLimits, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF5ApertureLimits:
                    WriteFieldValue((object)package.PF5ApertureLimits, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF6PresetShootingModes:
                    WriteFieldValue((object)package.PF6PresetShootingModes, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF7BracketContinuousShoot:
                    WriteFieldValue((object)package.PF7BracketContinuousShoot, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF8SetBracketShots:
                    WriteFieldValue((object)package.PF8SetBracketShots, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF9ChangeBracketSequence:
                    WriteFieldValue((object)package.PF9ChangeBracketSequence, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF10RetainProgramShift:
                    WriteFieldValue((object)package.PF10RetainProgramShift, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF13DrivePriority:
                    WriteFieldValue((object)package.PF13DrivePriority, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF14DisableFocusSearch:
                    WriteFieldValue((object)package.PF14DisableFocusSearch, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF15DisableAFAssistBeam:
                    WriteFieldValue((object)package.PF15DisableAFAssistBeam, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF16AutoFocusPointShoot:
                    WriteFieldValue((object)package.PF16AutoFocusPointShoot, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF17DisableAFPointSel:
                    WriteFieldValue((object)package.PF17DisableAFPointSel, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF18EnableAutoAFPointSel:
                    WriteFieldValue((object)package.PF18EnableAutoAFPointSel, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF19ContinuousShootSpeed:
                    WriteFieldValue((object)package.PF19ContinuousShootSpeed, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF20LimitContinousShots:
                    WriteFieldValue((object)package.PF20LimitContinousShots, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF21EnableQuietOperation:
                    WriteFieldValue((object)package.PF21EnableQuietOperation, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF23SetTimerLengths:
                    WriteFieldValue((object)package.PF23SetTimerLengths, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF24LightLCDDuringBulb:
                    WriteFieldValue((object)package.PF24LightLCDDuringBulb, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF25DefaultClearSettings:
                    WriteFieldValue((object)package.PF25DefaultClearSettings, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF26ShortenReleaseLag:
                    WriteFieldValue((object)package.PF26ShortenReleaseLag, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF27ReverseDialRotation:
                    WriteFieldValue((object)package.PF27ReverseDialRotation, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF28NoQuickDialExpComp:
                    WriteFieldValue((object)package.PF28NoQuickDialExpComp, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF29QuickDialSwitchOff:
                    WriteFieldValue((object)package.PF29QuickDialSwitchOff, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF30EnlargementMode:
                    WriteFieldValue((object)package.PF30EnlargementMode, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PersonalFuncsIndex.PF31OriginalDecisionData:
                    WriteFieldValue((object)package.PF31OriginalDecisionData, position); break;
                default: WriteFieldValue((object)((GalnoRas.Metadata.Formats.Raw.Tag.RawShortTag)package[(uint)index]).TagValue, position); break;
            }

            // The stride is added after each member, so slot positions follow enum value order.
            position += 2;
        }
    }

    /// <summary>
    /// The 1D functions block uses 2-byte slots. Members are taken by index q from Enum.GetValues,
    /// which is recomputed on each pass but gives the same sorted order each time.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DPackage package)
    {
        if (package == null) { return; }

        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;
        for (int q = 0; q < System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex)).Length; q++)
        {
            // The member at index q in value order decides the slot at offset + 2q.
            GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex index = (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex)System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex)).GetValue(q);

            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex.FocusingScreen:
                    WriteFieldValue((object)package.FocusingScreen, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex.FinderDisplayDuringExposure:
                    WriteFieldValue((object)package.FinderDisplayDuringExposure, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex.ShutterReleaseNoCFCard:
                    WriteFieldValue((object)package.ShutterReleaseNoCFCard, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex.ISOSpeedExpansion:
                    WriteFieldValue((object)package.ISOSpeedExpansion, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex.ShutterAELButton:
                    WriteFieldValue((object)package.ShutterAELButton, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex.ManualTv:
                    WriteFieldValue((object)package.ManualTv, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex.ExposureLevelIncrements:
                    WriteFieldValue((object)package.ExposureLevelIncrements, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex.USMLensElectronicMF:
                    WriteFieldValue((object)package.USMLensElectronicMF, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex.LCDPanels:
                    WriteFieldValue((object)package.LCDPanels, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex.AEBSequenceAutoCancel:
                    WriteFieldValue((object)package.AEBSequenceAutoCancel, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex.AFPointIllumination:
                    WriteFieldValue((object)package.AFPointIllumination, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex.AFPointSelection:
                    WriteFieldValue((object)package.AFPointSelection, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex.MirrorLockup:
                    WriteFieldValue((object)package.MirrorLockup, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex.AFPointSpotMetering:
                    WriteFieldValue((object)package.AFPointSpotMetering, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex.FillFlashAutoReduction:
                    WriteFieldValue((object)package.FillFlashAutoReduction, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex.ShutterCurtainSync:
                    WriteFieldValue((object)package.ShutterCurtainSync, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex.SafetyShiftInAvOrTv:
                    WriteFieldValue((object)package.SafetyShiftInAvOrTv, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex.AFPointActivationArea:
                    WriteFieldValue((object)package.AFPointActivationArea, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex.SwitchToRegisteredAFPoint:
                    WriteFieldValue((object)package.SwitchToRegisteredAFPoint, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex.LensAFStopButton:
                    WriteFieldValue((object)package.LensAFStopButton, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex.AIServoTrackingSensitivity:
                    WriteFieldValue((object)package.AIServoTrackingSensitivity, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2Functions1DIndex.AIServoContinuousShooting:
                    WriteFieldValue((object)package.AIServoContinuousShooting, position); break;
                // A member with no case writes nothing, but its 2-byte slot is still skipped.
                default: break;
            }

            position += 2;
        }
    }

    /// <summary>
    /// The time-info block uses 4-byte slots. Three members come from properties and any other from
    /// the indexer as RawSLongTag values.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2TimeInfoPackage package)
    {
        if (package == null) { return; }

        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2TimeInfoIndex index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2TimeInfoIndex)))
        {
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2TimeInfoIndex.TimeZone:
                    WriteFieldValue((object)package.TimeZone, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2TimeInfoIndex.TimeZoneCity:
                    WriteFieldValue((object)package.TimeZoneCity, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2TimeInfoIndex.DaylightSavings:
                    WriteFieldValue((object)package.DaylightSavings, position); break;
                default: WriteFieldValue((object)((GalnoRas.Metadata.Formats.Image.RawSLongTag)package[(uint)index]).TagValue, position); break;
            }
            // Position moves by 4 after every member, named or not.
            position += 4;
        }
    }

    /// <summary>
    /// The movie-info block mixes 2- and 4-byte slots chosen per case, and a member without a case
    /// takes no space. If the enum lists Duration, FrameRate, FrameCount and FrameCount2 in that
    /// order, FrameCount2 starts at offset + 6 and the member after it at offset + 10.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2MovieInfoPackage package)
    {
        if (package == null) { return; }

        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2MovieInfoIndex index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2MovieInfoIndex)))
        {
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2MovieInfoIndex.Duration:
                    WriteFieldValue((object)package.Duration, position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2MovieInfoIndex.FrameRate:
                    WriteFieldValue((object)package.FrameRate, position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2MovieInfoIndex.FrameCount:
                    WriteFieldValue((object)package.FrameCount, position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2MovieInfoIndex.FrameCount2:
                    WriteFieldValue((object)package.FrameCount2, position); position += 4; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2MovieInfoIndex.FrameRate2:
                    WriteFieldValue((object)package.FrameRate2, position); position += 4; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2MovieInfoIndex.AudioBitrate:
                    WriteFieldValue((object)package.AudioBitrate, position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2MovieInfoIndex.AudioSampleRate:
                    WriteFieldValue((object)package.AudioSampleRate, position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2MovieInfoIndex.AudioChannels:
                    WriteFieldValue((object)package.AudioChannels, position); position += 2; break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2MovieInfoIndex.VideoCodec:
                    // VideoCodec takes a 4-byte slot, the same width as FrameCount2 and
                    // FrameRate2.
                    WriteFieldValue((object)package.VideoCodec, position); position += 4; break;
            }
        }
    }

    /// <summary>
    /// The panorama block is two 2-byte slots, for the frame number and the direction, in enum
    /// value order.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PanoramaPackage package)
    {
        if (package == null) { return; }

        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PanoramaIndex index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PanoramaIndex)))
        {
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PanoramaIndex.PanoramaFrameNumber:
                    WriteFieldValue((object)package.PanoramaFrameNumber, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2PanoramaIndex.PanoramaDirection:
                    WriteFieldValue((object)package.PanoramaDirection, position); break;
            }

            // Any extra enum member advances by 2 without being written.
            position += 2;
        }
    }

    /// <summary>
    /// Writes only as many members as the package's descriptor map holds, starting from the first
    /// member in enum value order, with 2-byte slots.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoPackage package)
    {
        if (package == null) { return; }

        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        // Counts members written so far. Once it reaches the descriptor map's count, every
        // remaining member is skipped and the position stops moving.
        int written = 0;
        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex)))
        {
            // For example, a descriptor map with three entries writes the first three members at
            // offset, offset + 2 and offset + 4 and leaves the rest of the block untouched.
            if (written >= package.GetDescriptorMap().Count) { continue; }
            written++;
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.AutoISO:
                    WriteFieldValue((object)package.AutoISO, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.BaseISO:
                    WriteFieldValue((object)package.BaseISO, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.MeasuredEV:
                    WriteFieldValue((object)package.MeasuredEV, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.TargetAperture:
                    WriteFieldValue((object)package.TargetAperture, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.TargetExposureTime:
                    WriteFieldValue((object)package.TargetExposureTime, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.ExposureCompensation:
                    WriteFieldValue((object)package.ExposureCompensation, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.WhiteBalance:
                    WriteFieldValue((object)package.WhiteBalance, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.SlowShutter:
                    WriteFieldValue((object)package.SlowShutter, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.SequenceNumber:
                    WriteFieldValue((object)package.SequenceNumber, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.OpticalZoomCode:
                    WriteFieldValue((object)package.OpticalZoomCode, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.CameraTemperature:
                    WriteFieldValue((object)package.CameraTemperature, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.FlashGuideNumber:
                    WriteFieldValue((object)package.FlashGuideNumber, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.AFPointsInFocus:
                    WriteFieldValue((object)package.AFPointsInFocus, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.FlashExposureComp:
                    WriteFieldValue((object)package.FlashExposureComp, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.AutoExposureBracketing:
                    WriteFieldValue((object)package.AutoExposureBracketing, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.AEBBracketValue:
                    WriteFieldValue((object)package.AEBBracketValue, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.ControlMode:
                    WriteFieldValue((object)package.ControlMode, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.FocusDistanceUpper:
                    WriteFieldValue((object)package.FocusDistanceUpper, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.FocusDistanceLower:
                    WriteFieldValue((object)package.FocusDistanceLower, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.FNumber:
                    WriteFieldValue((object)package.FNumber, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.ExposureTime:
                    WriteFieldValue((object)package.ExposureTime, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.MeasuredEV2:
                    WriteFieldValue((object)package.MeasuredEV2, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.BulbDuration:
                    WriteFieldValue((object)package.BulbDuration, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.CameraType:
                    WriteFieldValue((object)package.CameraType, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.AutoRotate:
                    WriteFieldValue((object)package.AutoRotate, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.NDFilter:
                    WriteFieldValue((object)package.NDFilter, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.SelfTimer2:
                    WriteFieldValue((object)package.SelfTimer2, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2ShotInfoIndex.FlashOutput:
                    WriteFieldValue((object)package.FlashOutput, position); break;
                // Members past the named ones, but still within the descriptor count, come from
                // the indexer as RawShortTag values.
                default: WriteFieldValue((object)((GalnoRas.Metadata.Formats.Raw.Tag.RawShortTag)package[(uint)index]).TagValue, position); break;
            }
            position += 2;
        }
    }

    /// <summary>
    /// The focal-length block is four named 2-byte slots in enum value order. FocalType, if it is
    /// second, lands at offset + 2.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FocalLengthPackage package)
    {
        if (package == null) { return; }

        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FocalLengthIndex index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FocalLengthIndex)))
        {
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FocalLengthIndex.FocalLength:
                    WriteFieldValue((object)package.FocalLength, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FocalLengthIndex.FocalType:
                    WriteFieldValue((object)package.FocalType, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FocalLengthIndex.FocalPlaneXSize:
                    WriteFieldValue((object)package.FocalPlaneXSize, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2FocalLengthIndex.FocalPlaneYSize:
                    WriteFieldValue((object)package.FocalPlaneYSize, position); break;
            }

            position += 2;
        }
    }

    /// <summary>
    /// The AF-config block uses 4-byte slots. Nineteen members come from properties and any other
    /// from the indexer as RawSLongTag values.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFConfigPackage package)
    {
        if (package == null) { return; }
        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFConfigIndex index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFConfigIndex)))
        {
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFConfigIndex.AFConfigTool:
                    WriteFieldValue((object)package.AFConfigTool, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFConfigIndex.AFTrackingSensitivity:
                    WriteFieldValue((object)package.AFTrackingSensitivity, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFConfigIndex.AFAccelDecelTracking:
                    WriteFieldValue((object)package.AFAccelDecelTracking, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFConfigIndex.AFPointSwitching:
                    WriteFieldValue((object)package.AFPointSwitching, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFConfigIndex.AIServoFirstImage:
                    WriteFieldValue((object)package.AIServoFirstImage, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFConfigIndex.AIServoSecondImage:
                    WriteFieldValue((object)package.AIServoSecondImage, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFConfigIndex.USMLensElectronicMF:
                    WriteFieldValue((object)package.USMLensElectronicMF, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFConfigIndex.AFAssistBeam:
                    WriteFieldValue((object)package.AFAssistBeam, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFConfigIndex.OneShotAFRelease:
                    WriteFieldValue((object)package.OneShotAFRelease, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFConfigIndex.AutoAFPointSelEOSiTRAF:
                    WriteFieldValue((object)package.AutoAFPointSelEOSiTRAF, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFConfigIndex.LensDriveWhenAFImpossible:
                    WriteFieldValue((object)package.LensDriveWhenAFImpossible, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFConfigIndex.SelectAFAreaSelectionMode:
                    WriteFieldValue((object)package.SelectAFAreaSelectionMode, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFConfigIndex.AFAreaSelectionMethod:
                    WriteFieldValue((object)package.AFAreaSelectionMethod, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFConfigIndex.OrientationLinkedAF:
                    WriteFieldValue((object)package.OrientationLinkedAF, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFConfigIndex.ManualAFPointSelPattern:
                    WriteFieldValue((object)package.ManualAFPointSelPattern, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFConfigIndex.AFPointDisplayDuringFocus:
                    WriteFieldValue((object)package.AFPointDisplayDuringFocus, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFConfigIndex.VFDisplayIllumination:
                    WriteFieldValue((object)package.VFDisplayIllumination, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFConfigIndex.AFStatusViewfinder:
                    WriteFieldValue((object)package.AFStatusViewfinder, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFConfigIndex.InitialAFPointInServo:
                    WriteFieldValue((object)package.InitialAFPointInServo, position); break;
                default: WriteFieldValue((object)((GalnoRas.Metadata.Formats.Image.RawSLongTag)package[(uint)index]).TagValue, position); break;
            }

            // Each member takes 4 bytes, so the tenth member in value order starts at offset + 36.
            position += 4;
        }
    }

    /// <summary>
    /// The AF micro-adjustment block uses 4-byte slots. Mode and value come from properties; other
    /// members come from the indexer as RawSLongTag values.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFMicroAdjPackage package)
    {
        if (package == null) { return; }

        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFMicroAdjIndex index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFMicroAdjIndex)))
        {
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFMicroAdjIndex.AFMicroAdjMode:
                    WriteFieldValue((object)package.AFMicroAdjMode, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFMicroAdjIndex.AFMicroAdjValue:
                    WriteFieldValue((object)package.AFMicroAdjValue, position); break;
                default: WriteFieldValue((object)((GalnoRas.Metadata.Formats.Image.RawSLongTag)package[(uint)index]).TagValue, position); break;
            }

            position += 4;
        }
    }

    /// <summary>
    /// Lays out the AF info 2 block as 2-byte slots for the fifteen named members in enum value
    /// order. The body matches WriteAfInfo2Block, which is the method CreateStream calls for this
    /// block.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Package package)
    {
        if (package == null) { return; }

        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index)))
        {
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.AFInfoSize:
                    WriteFieldValue((object)package.AFInfoSize, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.AFAreaMode:
                    WriteFieldValue((object)package.AFAreaMode, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.NumAFPoints:
                    WriteFieldValue((object)package.NumAFPoints, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.ValidAFPoints:
                    WriteFieldValue((object)package.ValidAFPoints, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.CanonImageWidth:
                    WriteFieldValue((object)package.CanonImageWidth, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.CanonImageHeight:
                    WriteFieldValue((object)package.CanonImageHeight, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.AFImageWidth:
                    WriteFieldValue((object)package.AFImageWidth, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.AFImageHeight:
                    WriteFieldValue((object)package.AFImageHeight, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.AFAreaWidths:
                    WriteFieldValue((object)package.AFAreaWidths, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.AFAreaHeights:
                    WriteFieldValue((object)package.AFAreaHeights, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.AFAreaXPositions:
                    WriteFieldValue((object)package.AFAreaXPositions, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.AFAreaYPositions:
                    WriteFieldValue((object)package.AFAreaYPositions, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.AFPointsInFocus:
                    WriteFieldValue((object)package.AFPointsInFocus, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.AFPointsSelected:
                    WriteFieldValue((object)package.AFPointsSelected, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.PrimaryAFPoint:
                    WriteFieldValue((object)package.PrimaryAFPoint, position); break;
            }

            // Members without a case are left untouched but still take 2 bytes.
            position += 2;
        }
    }

    /// <summary>
    /// The white-balance info block starts with one RawSLongTag value from index 0 in an 8-byte
    /// lead area. After that, each enum member takes a 16-byte slot. The second member in value
    /// order therefore starts at offset + 8 + 16 = offset + 24.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2WBInfoPackage package)
    {
        if (package == null) { return; }

        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        // Index 0 is read from the indexer and must be a RawSLongTag, or the cast throws.
        WriteFieldValue((object)((GalnoRas.Metadata.Formats.Image.RawSLongTag)package[(uint)0]).TagValue, position);
        // The lead value occupies 8 bytes of layout, whatever WriteFieldValue actually wrote
        // there.
        position += 8;

        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2WBInfoIndex index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2WBInfoIndex)))
        {
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2WBInfoIndex.WB_GRBGLevelsAuto:
                    WriteFieldValue((object)package.WB_GRBGLevelsAuto, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2WBInfoIndex.WB_GRBGLevelsDaylight:
                    WriteFieldValue((object)package.WB_GRBGLevelsDaylight, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2WBInfoIndex.WB_GRBGLevelsCloudy:
                    WriteFieldValue((object)package.WB_GRBGLevelsCloudy, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2WBInfoIndex.WB_GRBGLevelsTungsten:
                    WriteFieldValue((object)package.WB_GRBGLevelsTungsten, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2WBInfoIndex.WB_GRBGLevelsFluorescent:
                    WriteFieldValue((object)package.WB_GRBGLevelsFluorescent, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2WBInfoIndex.WB_GRBGLevelsFluorHigh:
                    WriteFieldValue((object)package.WB_GRBGLevelsFluorHigh, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2WBInfoIndex.WB_GRBGLevelsFlash:
                    WriteFieldValue((object)package.WB_GRBGLevelsFlash, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2WBInfoIndex.WB_GRBGLevelsUnderwater:
                    WriteFieldValue((object)package.WB_GRBGLevelsUnderwater, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2WBInfoIndex.WB_GRBGLevelsCustom1:
                    WriteFieldValue((object)package.WB_GRBGLevelsCustom1, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2WBInfoIndex.WB_GRBGLevelsCustom2:
                    WriteFieldValue((object)package.WB_GRBGLevelsCustom2, position); break;
                default: WriteFieldValue((object)((GalnoRas.Metadata.Formats.Image.RawSLongTag)package[(uint)index]).TagValue, position); break;
            }

            // Each level set takes 16 bytes, so slot k starts at offset + 8 + 16k.
            position += 16;
        }
    }

    /// <summary>
    /// The log-info block uses 4-byte slots for seven named members. Members outside them keep
    /// their bytes but advance the position.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2LogInfoPackage package)
    {
        if (package == null) { return; }
        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2LogInfoIndex index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2LogInfoIndex)))
        {
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2LogInfoIndex.CompressionFormat:
                    WriteFieldValue((object)package.CompressionFormat, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2LogInfoIndex.Sharpness:
                    WriteFieldValue((object)package.Sharpness, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2LogInfoIndex.Saturation:
                    WriteFieldValue((object)package.Saturation, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2LogInfoIndex.ColorTone:
                    WriteFieldValue((object)package.ColorTone, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2LogInfoIndex.ColorSpace2:
                    WriteFieldValue((object)package.ColorSpace2, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2LogInfoIndex.ColorMatrix:
                    WriteFieldValue((object)package.ColorMatrix, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2LogInfoIndex.CanonLogVersion:
                    WriteFieldValue((object)package.CanonLogVersion, position); break;
            }

            // The stride is added after each member, so CanonLogVersion, if it is seventh, lands
            // at offset + 24.
            position += 4;
        }
    }

    /// <summary>
    /// Writes the AF info 2 block with 2-byte slots in enum value order, the same layout as the
    /// WriteBlock overload for this package type. Members without a case are left as copied.
    /// </summary>
    private void WriteAfInfo2Block(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Package package)
    {
        if (package == null) { return; }

        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index)))
        {
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.AFInfoSize:
                    WriteFieldValue((object)package.AFInfoSize, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.AFAreaMode:
                    WriteFieldValue((object)package.AFAreaMode, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.NumAFPoints:
                    WriteFieldValue((object)package.NumAFPoints, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.ValidAFPoints:
                    WriteFieldValue((object)package.ValidAFPoints, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.CanonImageWidth:
                    WriteFieldValue((object)package.CanonImageWidth, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.CanonImageHeight:
                    WriteFieldValue((object)package.CanonImageHeight, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.AFImageWidth:
                    WriteFieldValue((object)package.AFImageWidth, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.AFImageHeight:
                    WriteFieldValue((object)package.AFImageHeight, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.AFAreaWidths:
                    WriteFieldValue((object)package.AFAreaWidths, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.AFAreaHeights:
                    WriteFieldValue((object)package.AFAreaHeights, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.AFAreaXPositions:
                    WriteFieldValue((object)package.AFAreaXPositions, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.AFAreaYPositions:
                    WriteFieldValue((object)package.AFAreaYPositions, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.AFPointsInFocus:
                    WriteFieldValue((object)package.AFPointsInFocus, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.AFPointsSelected:
                    WriteFieldValue((object)package.AFPointsSelected, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfo2Index.PrimaryAFPoint:
                    WriteFieldValue((object)package.PrimaryAFPoint, position); break;
            }

            position += 2;
        }
    }

    /// <summary>
    /// The AF info block uses 2-byte slots for thirteen named members in enum value order;
    /// unmatched members keep their bytes.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfoPackage package)
    {
        if (package == null) { return; }

        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;

        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfoIndex index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfoIndex)))
        {
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfoIndex.NumAFPoints:
                    WriteFieldValue((object)package.NumAFPoints, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfoIndex.ValidAFPoints:
                    WriteFieldValue((object)package.ValidAFPoints, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfoIndex.CanonImageWidth:
                    WriteFieldValue((object)package.CanonImageWidth, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfoIndex.CanonImageHeight:
                    WriteFieldValue((object)package.CanonImageHeight, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfoIndex.AFImageWidth:
                    WriteFieldValue((object)package.AFImageWidth, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfoIndex.AFImageHeight:
                    WriteFieldValue((object)package.AFImageHeight, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfoIndex.AFAreaWidth:
                    WriteFieldValue((object)package.AFAreaWidth, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfoIndex.AFAreaHeight:
                    WriteFieldValue((object)package.AFAreaHeight, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfoIndex.AFAreaXPositions:
                    WriteFieldValue((object)package.AFAreaXPositions, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfoIndex.AFAreaYPositions:
                    WriteFieldValue((object)package.AFAreaYPositions, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfoIndex.AFPointsInFocus:
                    WriteFieldValue((object)package.AFPointsInFocus, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfoIndex.PrimaryAFPointAFInfo:
                    WriteFieldValue((object)package.PrimaryAFPointAFInfo, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2AFInfoIndex.PrimaryAFPoint:
                    WriteFieldValue((object)package.PrimaryAFPoint, position); break;
            }

            // For example, the fourth member in value order is written at offset + 6.
            position += 2;
        }
    }

    /// <summary>
    /// Rewrites the GPS directory found at a source offset. The secondary stream is placed at the
    /// source offset for reading entries, and the primary stream at the translated offset.
    /// </summary>
    private void WriteDirectory(int offset, GalnoRas.Metadata.Formats.Raw.GpsIfdPackage package)
    {
        if (package == null) { return; }
        GetSecondaryStream().Position = (long)offset; GetPrimaryStream().Position = ShiftOffset((long)offset);
        // The entry count comes from the source. Each WriteEntry call consumes exactly 12 bytes,
        // so the secondary stream steps through the entries in order.
        int entryCount = GetStringReader().ReadUInt16(GetSecondaryStream(), 2);
        for (int q = 0; q < entryCount; q++)
        {
            WriteEntry(package);
        }
    }

    /// <summary>
    /// Reads one 12-byte entry from the source and records where its count and value fields lie in
    /// source coordinates. Positions are translated only when an edit is made.
    /// </summary>
    private void WriteEntry(GalnoRas.Metadata.Formats.Raw.GpsIfdPackage package)
    {
        ushort type; uint count; long valuePosition; byte[] valueBytes; long countPosition;
        uint tag = GetStringReader().ReadUInt16(GetSecondaryStream(), 2);
        type = GetStringReader().ReadUInt16(GetSecondaryStream(), 2);
        countPosition = GetSecondaryStream().Position;
        count = GetStringReader().ReadUInt32(GetSecondaryStream(), 4);
        valuePosition = GetSecondaryStream().Position;
        valueBytes = GetStringReader().ReadBytes(GetSecondaryStream(), 4);
        // When the value does not fit in 4 bytes, the value field holds an offset. That field is
        // replaced first with the same offset translated through the shift map, so it points to
        // the data's output position.
        if (IsStoredByOffset(type, count))
        {
            RemoveShifted(GetPrimaryStream(), valuePosition, 4L); InsertShifted(GetPrimaryStream(), valuePosition, ShiftOffsetBytes(valueBytes));
        }
        // Tags 0 to 31 each map to one GPS property. Any other tag keeps its copied bytes. A
        // matched property that is null or of an unhandled type makes WriteTagValue throw.
        switch (tag)
        {
            case 0: WriteTagValue((object)package.GPSVersionID, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 1: WriteTagValue((object)package.GPSLatitudeRef, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 2: WriteTagValue((object)package.GPSLatitude, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 3: WriteTagValue((object)package.GPSLongitudeRef, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 4: WriteTagValue((object)package.GPSLongitude, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 5: WriteTagValue((object)package.GPSAltitudeRef, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 6: WriteTagValue((object)package.GPSAltitude, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 7: WriteTagValue((object)package.GPSTimeStamp, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 8: WriteTagValue((object)package.GPSSatellites, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 9: WriteTagValue((object)package.GPSStatus, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 10: WriteTagValue((object)package.GPSMeasureMode, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 11: WriteTagValue((object)package.GPSDOP, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 12: WriteTagValue((object)package.GPSSpeedRef, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 13: WriteTagValue((object)package.GPSSpeed, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 14: WriteTagValue((object)package.GPSTrackRef, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 15: WriteTagValue((object)package.GPSTrack, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 16: WriteTagValue((object)package.GPSImgDirectionRef, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 17: WriteTagValue((object)package.GPSImgDirection, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 18: WriteTagValue((object)package.GPSMapDatum, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 19: WriteTagValue((object)package.GPSDestLatitudeRef, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 20: WriteTagValue((object)package.GPSDestLatitude, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 21: WriteTagValue((object)package.GPSDestLongitudeRef, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 22: WriteTagValue((object)package.GPSDestLongitude, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 23: WriteTagValue((object)package.GPSDestBearingRef, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 24: WriteTagValue((object)package.GPSDestBearing, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 25: WriteTagValue((object)package.GPSDestDistanceRef, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 26: WriteTagValue((object)package.GPSDestDistance, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 27: WriteTagValue((object)package.GPSProcessingMethod, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 28: WriteTagValue((object)package.GPSAreaInformation, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 29: WriteTagValue((object)package.GPSDateStamp, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 30: WriteTagValue((object)package.GPSDifferential, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 31: WriteTagValue((object)package.GPSHPositioningError, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
        }
    }

    /// <summary>
    /// Rewrites the interoperability directory the same way as the GPS directory: source entries
    /// are read from the raw offset, and the output is positioned at the translated offset.
    /// </summary>
    private void WriteDirectory(int offset, GalnoRas.Metadata.Formats.Raw.InteroperabilityIFDPointerPackage package)
    {
        if (package == null) { return; }
        GetSecondaryStream().Position = (long)offset; GetPrimaryStream().Position = ShiftOffset((long)offset);
        int entryCount = GetStringReader().ReadUInt16(GetSecondaryStream(), 2);
        for (int q = 0; q < entryCount; q++)
        {
            WriteEntry(package);
        }
    }

    /// <summary>
    /// Reads one 12-byte entry and updates only tags 1 and 2; other tags keep their copied bytes.
    /// </summary>
    private void WriteEntry(GalnoRas.Metadata.Formats.Raw.InteroperabilityIFDPointerPackage package)
    {
        ushort type;
        uint count;
        long valuePosition;
        byte[] valueBytes;
        uint tag = GetStringReader().ReadUInt16(GetSecondaryStream(), 2);
        type = GetStringReader().ReadUInt16(GetSecondaryStream(), 2);
        long countPosition = GetSecondaryStream().Position;
        count = GetStringReader().ReadUInt32(GetSecondaryStream(), 4);
        valuePosition = GetSecondaryStream().Position;
        valueBytes = GetStringReader().ReadBytes(GetSecondaryStream(), 4);
        // A value wider than 4 bytes is stored by offset, so the offset field is translated before
        // the value itself is written.
        if (IsStoredByOffset(type, count))
        {
            RemoveShifted(GetPrimaryStream(), valuePosition, 4L);
            InsertShifted(GetPrimaryStream(), valuePosition, ShiftOffsetBytes(valueBytes));
        }

        switch (tag)
        {
            case 1: WriteTagValue((object)package.TagInteropIndex, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 2: WriteTagValue((object)package.TagInteropVersion, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
        }
    }

    /// <summary>
    /// Writes camera settings as 2-byte slots, covering only as many members in enum value order as
    /// the descriptor map holds. There is no null check: GetDescriptorMap is called on the package
    /// on the first pass, so a missing package throws.
    /// </summary>
    private void WriteBlock(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsPackage package)
    {
        GetPrimaryStream().Position = (long)offset;
        long position = GetPrimaryStream().Position;
        int written = 0;
        foreach (GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex index in System.Enum.GetValues(typeof(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex)))
        {
            // Once the written count reaches the map size, later members are skipped without
            // moving the position.
            if (written >= package.GetDescriptorMap().Count) { continue; }
            written++;
            switch (index)
            {
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.MacroMode:
                    WriteFieldValue((object)package.MacroMode, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.SelfTimer:
                    WriteFieldValue((object)package.SelfTimer, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.Quality:
                    WriteFieldValue((object)package.Quality, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.CanonFlashMode:
                    WriteFieldValue((object)package.CanonFlashMode, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.ContinuousDrive:
                    WriteFieldValue((object)package.ContinuousDrive, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.FocusMode:
                    WriteFieldValue((object)package.FocusMode, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.RecordMode:
                    WriteFieldValue((object)package.RecordMode, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.CanonImageSize:
                    WriteFieldValue((object)package.CanonImageSize, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.EasyMode:
                    WriteFieldValue((object)package.EasyMode, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.DigitalZoom:
                    WriteFieldValue((object)package.DigitalZoom, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.Contrast:
                    WriteFieldValue((object)package.Contrast, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.Saturation:
                    WriteFieldValue((object)package.Saturation, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.Sharpness:
                    WriteFieldValue((object)package.Sharpness, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.CameraIso:
                    WriteFieldValue((object)package.CameraIso, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.MeteringMode:
                    WriteFieldValue((object)package.MeteringMode, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.FocusRange:
                    WriteFieldValue((object)package.FocusRange, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.AFPoint:
                    WriteFieldValue((object)package.AFPoint, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.CanonExposureMode:
                    WriteFieldValue((object)package.CanonExposureMode, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.LensType:
                    WriteFieldValue((object)package.LensType, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.MaxFocalLength:
                    WriteFieldValue((object)package.MaxFocalLength, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.MinFocalLength:
                    WriteFieldValue((object)package.MinFocalLength, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.FocalUnits:
                    WriteFieldValue((object)package.FocalUnits, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.MaxAperture:
                    WriteFieldValue((object)package.MaxAperture, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.MinAperture:
                    WriteFieldValue((object)package.MinAperture, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.FlashActivity:
                    WriteFieldValue((object)package.FlashActivity, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.FlashBits:
                    WriteFieldValue((object)package.FlashBits, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.FocusContinuous:
                    WriteFieldValue((object)package.FocusContinuous, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.AESetting:
                    WriteFieldValue((object)package.AESetting, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.ImageStabilization:
                    WriteFieldValue((object)package.ImageStabilization, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.DisplayAperture:
                    WriteFieldValue((object)package.DisplayAperture, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.ZoomSourceWidth:
                    WriteFieldValue((object)package.ZoomSourceWidth, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.ZoomTargetWidth:
                    WriteFieldValue((object)package.ZoomTargetWidth, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.SpotMeteringMode:
                    WriteFieldValue((object)package.SpotMeteringMode, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.PhotoEffect:
                    WriteFieldValue((object)package.PhotoEffect, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.ManualFlashOutput:
                    WriteFieldValue((object)package.ManualFlashOutput, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.ColorTone:
                    WriteFieldValue((object)package.ColorTone, position); break;
                case GalnoRas.Metadata.Formats.Raw.Cr2.Cr2CameraSettingsIndex.SRAWQuality:
                    WriteFieldValue((object)package.SRAWQuality, position); break;
            }

            // Only the members that passed the count check advance the position, so slots stay
            // consecutive from the offset.
            position += 2;
        }
    }

    /// <summary>
    /// Rewrites the main TIFF directory at a source offset, which is also used as the output
    /// position. When the GPS directory was dropped, this walks every source entry while writing
    /// one entry fewer.
    /// </summary>
    private void WriteDirectory(int offset, GalnoRas.Metadata.Formats.Raw.RawTiffTagPackage package)
    {
        GetSecondaryStream().Position = (long)offset; GetPrimaryStream().Position = (long)offset;
        // The count is read from the output, which already holds the count lowered by
        // RemoveEmptyGpsDirectory. The secondary stream skips its own count without reading it.
        // For example, a source count of 10 gives 9 output entries, while the q-- below still lets
        // all 10 source entries be read.
        int entryCount = (int)GetStringReader().ReadUInt16(GetPrimaryStream(), 2); GetSecondaryStream().Position += 2;
        for (int q = 0; q < entryCount; q++)
        {
            // A GPS entry removed from the output is stepped over in the source without using up
            // one of the output entries.
            long entryStart = GetSecondaryStream().Position;
            // The check reads a tag only when a GPS directory was dropped; otherwise the
            // short-circuit leaves the secondary stream where it stands.
            if (package.GpsIfdPackage == null && package.GpsIfd != 0L && GetStringReader().ReadUInt16(GetSecondaryStream(), 2) == 34853) { GetSecondaryStream().Position = entryStart + 12L; q--; continue; }
            // The tag read for the check is undone, so WriteEntry starts reading at the first byte
            // of the entry.
            GetSecondaryStream().Position = entryStart;
            WriteEntry(package);
        }
    }

    /// <summary>
    /// Rewrites the Exif directory. The entry count comes from the source, and the entries do their
    /// own translation through the Shifted helpers.
    /// </summary>
    private void WriteDirectory(int offset, GalnoRas.Metadata.Formats.Raw.RawExifTagPackage package)
    {
        // The primary position set here is not used by the entry writers, which edit at explicit
        // translated positions.
        GetSecondaryStream().Position = (long)offset; GetPrimaryStream().Position = (long)offset;
        int entryCount = (int)GetStringReader().ReadUInt16(GetSecondaryStream(), 2);
        for (int q = 0; q < entryCount; q++)
        {
            WriteEntry(package);
        }
    }

    /// <summary>
    /// Rewrites the maker-note directory entry by entry. Sub-block pointers inside it are
    /// translated through ShiftOffset by WriteEntry.
    /// </summary>
    private void WriteDirectory(int offset, GalnoRas.Metadata.Formats.Raw.Cr2.Cr2MakerNotePackage package)
    {
        GetSecondaryStream().Position = (long)offset; GetPrimaryStream().Position = (long)offset;
        int entryCount = (int)GetStringReader().ReadUInt16(GetSecondaryStream(), 2);
        for (int q = 0; q < entryCount; q++)
        {
            WriteEntry(package);
        }
    }

    /// <summary>
    /// Chooses how to write a value from its runtime type. A ushort or byte goes into the entry's
    /// value field, a long replaces size bytes at the value field, and arrays, floats and strings
    /// go through external writers that act only when byOffset is true. A value stored inline of
    /// those external types is left as copied. A null value or any other type reaches the throw at
    /// the end.
    /// </summary>
    private void WriteTagValue(object value, long position, bool byOffset, byte[] valueBytes, uint size, uint countPosition)
    {
        // A single ushort is written into the entry's own 4-byte value field.
        if (value is ushort)
        {
            WriteInlineValue(position, (ushort)value); return;
        }
        // An as-cast yields null for a non-array, so only a real ushort array reaches this writer.
        ushort[] shortArray = value as ushort[]; if (shortArray != null) { WriteExternalValue(shortArray, byOffset, valueBytes, size); return; }
        if (value is float)
        {
            WriteExternalValue((float)value, byOffset, valueBytes, size); return;
        }
        double[] doubleArray = value as double[]; if (doubleArray != null) { WriteExternalValue(doubleArray, byOffset, valueBytes, size); return; }
        // Offsets computed by ShiftOffset arrive here as boxed longs. Only size bytes are
        // replaced, and callers pass 4 for pointer tags.
        if (value is long) { WriteLongValue(position, (long)value, size); return; }
        // Strings also receive the count field position, because a longer string rewrites the
        // count.
        string text = value as string; if (text != null) { WriteExternalValue(text, byOffset, valueBytes, size, countPosition); return; }
        byte[] byteArray = value as byte[]; if (byteArray != null) { WriteExternalValue(byteArray, byOffset, valueBytes, size); return; }
        long[] longArray = value as long[]; if (longArray != null) { WriteExternalValue(longArray, byOffset, valueBytes, size); return; }
        if (value is byte)
        {
            WriteInlineValue(position, (byte)value); return;
        }
        // Any value type not matched above, including null, ends the pass with an exception whose
        // message comes from StringTable.
        throw new System.Exception($"{StringTable.GetTagName(-510310596)}");
    }

    /// <summary>
    /// Replaces the 4-byte value field with a ushort placed in its first two bytes and zeros after
    /// it. On a little-endian machine, 300 becomes 2C 01 00 00.
    /// </summary>
    private void WriteInlineValue(long position, ushort value)
    {
        RemoveShifted(GetPrimaryStream(), position, 4L); byte[] slot = new byte[4];
        byte[] valueBytes = System.BitConverter.GetBytes(value);
        for (int i = 0; i < valueBytes.Length; i++)
        {
            slot[i] = valueBytes[i];
        }
        InsertShifted(GetPrimaryStream(), position, slot);
    }

    /// <summary>
    /// Replaces only the first two bytes of the value field with the byte widened to a short; the
    /// other two bytes of the field are left as copied.
    /// </summary>
    private void WriteInlineValue(long position, byte value)
    {
        RemoveShifted(GetPrimaryStream(), position, 2L); byte[] slot = new byte[2];
        byte[] valueBytes = System.BitConverter.GetBytes((short)value);
        for (int i = 0; i < valueBytes.Length; i++)
        {
            slot[i] = valueBytes[i];
        }
        InsertShifted(GetPrimaryStream(), position, slot);
    }

    /// <summary>
    /// Used only when the array is stored by offset. It removes size bytes at the translated data
    /// position and inserts size bytes filled with the array's elements at 2 bytes each. A shorter
    /// array leaves zeros at the end; an array longer than size / 2 elements indexes past the
    /// buffer and throws.
    /// </summary>
    private void WriteExternalValue(ushort[] values, bool byOffset, byte[] valueBytes, uint size)
    {
        if (byOffset)
        {
            // The data offset is decoded from the entry's original value bytes, in source
            // coordinates, using the reader cast to ByteOrderConverter. RemoveShifted then
            // translates it.
            RemoveShifted(GetPrimaryStream(), (long)RawTagHelper.ReadUnsignedFromBytes(valueBytes, (ByteOrderConverter)GetStringReader()), (long)size);
            byte[] result = new byte[size];
            System.Collections.Generic.List<byte[]> parts = new System.Collections.Generic.List<byte[]>();
            foreach (ushort item in values)
            {
                parts.Add(System.BitConverter.GetBytes(item));
            }

            System.Collections.Generic.List<byte> bytes = new System.Collections.Generic.List<byte>();

            foreach (byte[] part in parts)
            {
                foreach (byte b in part)
                {
                    bytes.Add(b);
                }
            }
            for (int i = 0; i < bytes.Count; i++)
            {
                result[i] = bytes[i];
            }

            // The insert uses the same source offset, so it lands where the removal was made and
            // the total length stays at size.
            InsertShifted(GetPrimaryStream(), (long)RawTagHelper.ReadUnsignedFromBytes(valueBytes, (ByteOrderConverter)GetStringReader()), result);
        }
    }

    /// <summary>
    /// Each long is narrowed to uint and written as 4 bytes, so only the low 32 bits of each value
    /// reach the file. The result is padded with zeros up to size, and more than size / 4 values
    /// index past it and throw.
    /// </summary>
    private void WriteExternalValue(long[] values, bool byOffset, byte[] valueBytes, uint size)
    {
        if (byOffset)
        {
            RemoveShifted(GetPrimaryStream(), (long)RawTagHelper.ReadUnsignedFromBytes(valueBytes, (ByteOrderConverter)GetStringReader()), (long)size);
            byte[] result = new byte[size];
            System.Collections.Generic.List<byte[]> parts = new System.Collections.Generic.List<byte[]>();
            foreach (long item in values)
            {
                parts.Add(System.BitConverter.GetBytes((uint)item));
            }

            System.Collections.Generic.List<byte> bytes = new System.Collections.Generic.List<byte>();

            foreach (byte[] part in parts)
            {
                foreach (byte b in part)
                {
                    bytes.Add(b);
                }
            }
            for (int i = 0; i < bytes.Count; i++)
            {
                result[i] = bytes[i];
            }

            InsertShifted(GetPrimaryStream(), (long)RawTagHelper.ReadUnsignedFromBytes(valueBytes, (ByteOrderConverter)GetStringReader()), result);
        }
    }

    /// <summary>
    /// Copies the byte array into a buffer of size bytes and swaps it in at the translated data
    /// position. Missing bytes stay zero; a longer array indexes past the buffer and throws.
    /// </summary>
    private void WriteExternalValue(byte[] values, bool byOffset, byte[] valueBytes, uint size)
    {
        if (byOffset)
        {
            RemoveShifted(GetPrimaryStream(), (long)RawTagHelper.ReadUnsignedFromBytes(valueBytes, (ByteOrderConverter)GetStringReader()), (long)size);
            byte[] result = new byte[size];
            for (int i = 0; i < values.Length; i++)
            {
                result[i] = values[i];
            }

            InsertShifted(GetPrimaryStream(), (long)RawTagHelper.ReadUnsignedFromBytes(valueBytes, (ByteOrderConverter)GetStringReader()), result);
        }
    }

    /// <summary>
    /// Euclid's algorithm on absolute values. It returns 0 when either input is 0. Trace for 12 and
    /// 18: 12 % 18 = 12 swaps to (18, 12); 18 % 12 = 6 gives (12, 6); 12 % 6 = 0 stops, so the
    /// result is 6. Math.Abs throws OverflowException for int.MinValue.
    /// </summary>
    private int GreatestCommonDivisor(int a, int b)
    {
        // Pull out the sign to make the calcs easier
        a = System.Math.Abs(a);
        b = System.Math.Abs(b);

        // GCD of 2 numbers is GCD of remainder of their division and the smaller number
        // and the largest common divisor of a and b is GCD(b, a MOD b), where GCD is the greatest common divisor
        while ((b != 0) && (a != 0) && (a % b > 0))
        {
            int temp = a;
            a = b;
            b = temp % b;
        }
        // A zero on either side gives 0, which the loop in ToRational treats as nothing left to
        // reduce.
        return ((b != 0) && (a != 0)) ? b : 0;
    }

    /// <summary>
    /// Turns a float into a numerator and denominator pair for rational storage. Whole values
    /// return {value, 1}: 3f gives {3, 1}. Otherwise the decimal text is scaled by ten per
    /// fractional digit and reduced by the greatest common divisor.
    /// </summary>
    private int[] ToRational(float value)
    {
        // NaN % 1 is NaN, which is not equal to 0, so NaN passes this test and is caught by the
        // next one, which returns {0, 0}.
        if (value % 1f == 0f) { return new int[] { (int)value, 1 }; }
        if (double.IsNaN((double)value)) { return new int[2]; }
        double numerator = value; long denominator = 1;
        string text = value.ToString();
        // While the text holds the marker string from StringTable at an index past 0, both parts
        // are scaled by ten and the text is rebuilt from the numerator.
        while (text.IndexOf(StringTable.GetTagName(-510310629)) > 0)
        {
            numerator *= 10; denominator *= 10;
            text = numerator.ToString();
        }
        // The separator search accepts '.' or ',' because float.ToString uses the current culture.
        // The digits after it give the number of powers of ten to apply.
        int separatorIndex = 0; while ((text[separatorIndex] != '.') && (text[separatorIndex] != ',')) { ++separatorIndex; }
        int digits = text.Length - separatorIndex - 1;
        // For text "0.25", the separator is at index 1, leaving 2 digits, so the numerator becomes
        // 25 and the denominator 100.
        for (; digits > 0; digits--)
        {
            numerator *= 10; denominator *= 10;
        }

        // Calculate the GCD
        int divisor = GreatestCommonDivisor((int)System.Math.Round(numerator), (int)denominator);
        while (divisor > 1)
        {
            numerator /= divisor; denominator /= divisor;
            divisor = GreatestCommonDivisor((int)System.Math.Round(numerator), (int)denominator);
        }
        return new int[] { (int)System.Math.Round(numerator), (int)denominator };
    }

    /// <summary>
    /// Writes a float stored by offset as a rational: numerator then denominator, each as a 4-byte
    /// int. The inserted data is always 8 bytes, while size bytes are removed; 0.25 becomes the
    /// ints 1 and 4.
    /// </summary>
    private void WriteExternalValue(float value, bool byOffset, byte[] valueBytes, uint size)
    {
        if (byOffset)
        {
            RemoveShifted(GetPrimaryStream(), (long)RawTagHelper.ReadUnsignedFromBytes(valueBytes, (ByteOrderConverter)GetStringReader()), (long)size);
            System.Collections.Generic.List<byte[]> parts = new System.Collections.Generic.List<byte[]>();
            byte[] result;
            foreach (int num in ToRational(value))
            {
                parts.Add(System.BitConverter.GetBytes(num));
            }

            byte[] temp1 = new byte[4];
            byte[] temp2 = new byte[4];
            for (int i = 0; i < parts[0].Length; i++)
            {
                temp1[i] = parts[0][i];
            }
            for (int i = 0; i < parts[1].Length; i++)
            {
                temp2[i] = parts[1][i];
            }

            result = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(temp1, temp2));
            InsertShifted(GetPrimaryStream(), (long)RawTagHelper.ReadUnsignedFromBytes(valueBytes, (ByteOrderConverter)GetStringReader()), result);
        }
    }

    /// <summary>
    /// Each element is narrowed to float and converted to a numerator and denominator pair, giving
    /// 8 bytes per element. The result is zero-padded to size; three values with a size of 24 fill
    /// it exactly, and a fourth would index past it and throw.
    /// </summary>
    private void WriteExternalValue(double[] values, bool byOffset, byte[] valueBytes, uint size)
    {
        if (byOffset)
        {
            RemoveShifted(GetPrimaryStream(), (long)RawTagHelper.ReadUnsignedFromBytes(valueBytes, (ByteOrderConverter)GetStringReader()), (long)size);
            byte[] result = new byte[size];
            System.Collections.Generic.List<byte[]> parts = new System.Collections.Generic.List<byte[]>();
            foreach (double num in values)
            {
                foreach (int num2 in ToRational((float)num))
                {
                    parts.Add(System.BitConverter.GetBytes(num2));
                }
            }

            System.Collections.Generic.List<byte> lst = new System.Collections.Generic.List<byte>();

            foreach (byte[] ba in parts)
            {
                foreach (byte bt in ba)
                {
                    lst.Add(bt);
                }
            }
            for (int i = 0; i < lst.Count; i++)
            {
                result[i] = lst[i];
            }

            InsertShifted(GetPrimaryStream(), (long)RawTagHelper.ReadUnsignedFromBytes(valueBytes, (ByteOrderConverter)GetStringReader()), result);
        }
    }

    /// <summary>
    /// Replaces size bytes at the translated position with the lowest size bytes of the long, in
    /// BitConverter's machine order. For pointer tags size is 4, so the low 32 bits of the
    /// translated offset are written. A size above 8 would index past the eight bytes GetBytes
    /// returns and throw.
    /// </summary>
    private void WriteLongValue(long position, long value, uint size)
    {
        RemoveShifted(GetPrimaryStream(), position, (long)size); byte[] newBytes = new byte[size]; byte[] valueBytes = System.BitConverter.GetBytes(value);
        for (int ind = 0; ind < (long)size; ind++)
        {
            newBytes[ind] = valueBytes[ind];
        }

        InsertShifted(GetPrimaryStream(), position, newBytes);
    }

    /// <summary>
    /// Writes a string stored by offset. Encoding.ASCII turns characters outside ASCII into '?'. A
    /// shorter encoding is padded with zeros to the old size, so the length never shrinks. A longer
    /// one replaces the old data, rewrites the entry's count and records a positive shift. For
    /// example, with a size of 20, "ABC" becomes 20 bytes with no count change, while a 25-byte
    /// string writes a count of 25 and a shift of +5.
    /// </summary>
    private void WriteExternalValue(string value, bool byOffset, byte[] valueBytes, uint size, uint countPosition)
    {
        if (byOffset)
        {
            // Array.Resize pads with zero bytes, which keeps the slot at its original size for
            // short strings.
            byte[] encoded = System.Text.Encoding.ASCII.GetBytes(value); if (encoded.Length < (long)size) { System.Array.Resize<byte>(ref encoded, (int)size); }
            int encodedLength = encoded.Length; byte[] newBytes = new byte[encodedLength];
            for (int i = 0; i < encodedLength; i++) { newBytes[i] = encoded[i]; }
            RemoveShifted(GetPrimaryStream(), (long)RawTagHelper.ReadUnsignedFromBytes(valueBytes, (ByteOrderConverter)GetStringReader()), (long)size); InsertShifted(GetPrimaryStream(), (long)RawTagHelper.ReadUnsignedFromBytes(valueBytes, (ByteOrderConverter)GetStringReader()), newBytes);
            // The difference is computed in long arithmetic. Because of the padding it can only be
            // zero or positive.
            if ((encodedLength - (long)size) != 0)
            {
                // The count field is replaced with all four bytes of the new length, in
                // BitConverter's machine order.
                RemoveShifted(GetPrimaryStream(), (long)countPosition, 4L); byte[] countBytes = System.BitConverter.GetBytes(encoded.Length); InsertShifted(GetPrimaryStream(), (long)countPosition, countBytes);
                // The shift is keyed at the data's source offset, so every later source position
                // maps encoded.Length - size bytes higher. Offsets translated before this point do
                // not include it.
                AddShift(RawTagHelper.ReadUnsignedFromBytes(valueBytes, (ByteOrderConverter)GetStringReader()), encoded.Length - size);
            }
        }
    }

    /// <summary>
    /// Byte size of an entry's value from its TIFF field type and count. Types 1, 2, 6 and 7 use 1
    /// byte per item, types 3 and 8 use 2, types 4, 9, 11 and 13 use 4, and types 5, 10 and 12 use
    /// 8. Any other type gives 0. For example, type 5 with a count of 2 gives 16.
    /// </summary>
    private uint GetValueSize(ushort type, uint count)
    {
        uint size = 0;
        switch (type)
        {
            case 1: size = count; break;
            case 2: size = count; break;
            case 6: size = count; break;
            case 7: size = count; break;
            case 3: size = 2 * count; break;
            case 8: size = 2 * count; break;
            case 4: size = 4 * count; break;
            case 9: size = 4 * count; break;
            case 11: size = 4 * count; break;
            case 13: size = 4 * count; break;
            case 5: size = 8 * count; break;
            case 10: size = 8 * count; break;
            case 12: size = 8 * count; break;
        }
        return size;
    }

    /// <summary>
    /// A value wider than the 4-byte value field is stored elsewhere, and the field holds its
    /// offset. Type 3 with a count of 2 gives 4 and stays inline. Unknown types give a size of 0
    /// and are always treated as inline.
    /// </summary>
    private bool IsStoredByOffset(ushort type, uint count)
    {
        return GetValueSize(type, count) > 4;
    }

    /// <summary>
    /// Inserts data at a source position after translating it through the shift map. Each recorded
    /// key below the running position adds its delta, in the dictionary's enumeration order. With
    /// shifts {200: -12, 400: -40}, position 500 becomes 488, then 448.
    /// </summary>
    private void InsertShifted(System.IO.Stream stream, long position, byte[] data)
    {
        foreach (System.Collections.Generic.KeyValuePair<uint, long> shift in shifts)
        {
            if ((long)shift.Key >= position)
            {
                continue;
            }

            position = position + shift.Value;
        }

        GetStringReader().InsertBytes(stream, position, data);
    }

    /// <summary>
    /// Removes length bytes at a source position after the same translation as InsertShifted. A
    /// remove followed by an insert at the same source position replaces the bytes in place.
    /// </summary>
    private void RemoveShifted(System.IO.Stream stream, long position, long length)
    {
        foreach (System.Collections.Generic.KeyValuePair<uint, long> shift in shifts)
        {
            if ((long)shift.Key >= position)
            {
                continue;
            }

            position = position + shift.Value;
        }

        GetStringReader().RemoveBytes(stream, position, length);
    }

    /// <summary>
    /// Translates a 4-byte offset taken from an entry's value field. The offset is decoded with the
    /// reader cast to ByteOrderConverter, moved through the shift map, and returned as four bytes
    /// of the uint in BitConverter's machine order, so anything above 32 bits is dropped.
    /// </summary>
    private byte[] ShiftOffsetBytes(byte[] data)
    {
        long position = RawTagHelper.ReadUnsignedFromBytes(data, (ByteOrderConverter)GetStringReader());
        foreach (System.Collections.Generic.KeyValuePair<uint, long> shift in shifts)
        {
            if ((long)shift.Key >= position)
            {
                continue;
            }

            position = position + shift.Value;
        }
        return System.BitConverter.GetBytes((uint)position);
    }

    /// <summary>
    /// Maps a source position to its output position. A key equal to the position does not apply,
    /// so a change recorded at a position moves only what lies beyond it. With {200: -12}, 150
    /// stays 150, 200 stays 200 and 300 becomes 288.
    /// </summary>
    private long ShiftOffset(long position)
    {
        long shifted = position;
        foreach (System.Collections.Generic.KeyValuePair<uint, long> shift in shifts)
        {
            if ((long)shift.Key >= shifted)
            {
                continue;
            }

            shifted = shifted + shift.Value;
        }
        return shifted;
    }

    /// <summary>
    /// Records a length change at a source position. Dictionary.Add throws ArgumentException if
    /// that position already has a shift.
    /// </summary>
    private void AddShift(uint position, long delta)
    {
        this.shifts.Add(position, delta);
    }

    /// <summary>
    /// Reads one 12-byte entry of the main TIFF directory and updates the known tags. Tags whose
    /// values are offsets (strips, Exif, GPS) are passed through ShiftOffset so they point to their
    /// targets' output positions; unknown tags keep their copied bytes.
    /// </summary>
    private void WriteEntry(GalnoRas.Metadata.Formats.Raw.RawTiffTagPackage package)
    {
        ushort type;
        uint count;
        long valuePosition;
        byte[] valueBytes;
        long countPosition;
        uint tag = GetStringReader().ReadUInt16(GetSecondaryStream(), 2);
        type = GetStringReader().ReadUInt16(GetSecondaryStream(), 2);
        countPosition = GetSecondaryStream().Position;
        count = GetStringReader().ReadUInt32(GetSecondaryStream(), 4);
        valuePosition = GetSecondaryStream().Position;
        valueBytes = GetStringReader().ReadBytes(GetSecondaryStream(), 4);
        // The value field is translated first, so by-offset data is reached at its new place while
        // the original source offset is still used for the data edit.
        if (IsStoredByOffset(type, count))
        {
            RemoveShifted(GetPrimaryStream(), valuePosition, 4L);
            InsertShifted(GetPrimaryStream(), valuePosition, ShiftOffsetBytes(valueBytes));
        }
        switch (tag)
        {
            case 256: WriteTagValue((object)package.ImageWidth, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 257: WriteTagValue((object)package.ImageHeight, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 258: WriteTagValue((object)package.BitsPerSample, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 259: WriteTagValue((object)package.Compression, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 270: WriteTagValue((object)package.ImageDescription, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 271: WriteTagValue((object)package.Make, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 272: WriteTagValue((object)package.Model, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            // The strip offset points to image data whose position moves with earlier length
            // changes, so the translated value is written.
            case 273: WriteTagValue((object)ShiftOffset(package.StripOffset), valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 274: WriteTagValue((object)package.Orientation, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 279: WriteTagValue((object)package.StripByteCounts, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 282: WriteTagValue((object)package.XResolution, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 283: WriteTagValue((object)package.YResolution, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 296: WriteTagValue((object)package.ResolutionUnit, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 306: WriteTagValue((object)package.DateTime, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 305: WriteTagValue((object)package.Software, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 315: WriteTagValue((object)package.Artist, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 318: WriteTagValue((object)package.WhitePoint, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 319: WriteTagValue((object)package.PrimaryChromaticities, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 301: WriteTagValue((object)package.TransferFunction, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 262: WriteTagValue((object)package.PhotometricInterpretation, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 277: WriteTagValue((object)package.SamplesPerPixel, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 278: WriteTagValue((object)package.RowsPerStrip, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 284: WriteTagValue((object)package.PlanarConfiguration, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 33432: WriteTagValue((object)package.Copyright, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 513: WriteTagValue((object)package.JpegInterchangeFormat, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 514: WriteTagValue((object)package.JpegInterchangeFormatLength, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 529: WriteTagValue((object)package.YCbCrCoefficients, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 530: WriteTagValue((object)package.YCbCrSubSampling, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 531: WriteTagValue((object)package.YCbCrPositioning, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 532: WriteTagValue((object)package.ReferenceBlackWhite, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 34665: WriteTagValue((object)ShiftOffset(package.EXIF), valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            // The GPS pointer is translated too. When the GPS directory was dropped, this entry is
            // skipped in WriteDirectory and never reaches here.
            case 34853: WriteTagValue((object)ShiftOffset(package.GpsIfd), valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
        }
    }

    /// <summary>
    /// Rewrites the first extra image directory, reading the entry count from the source at the raw
    /// offset.
    /// </summary>
    private void WriteDirectory(int offset, GalnoRas.Metadata.Formats.Raw.RawIFD1Package package)
    {
        GetSecondaryStream().Position = (long)offset; GetPrimaryStream().Position = (long)offset;
        int entryCount = (int)GetStringReader().ReadUInt16(GetSecondaryStream(), 2);
        for (int q = 0; q < entryCount; q++)
        {
            WriteEntry(package);
        }
    }

    /// <summary>
    /// Updates only the thumbnail offset and length. The offset is translated because it points to
    /// data that may have moved.
    /// </summary>
    private void WriteEntry(GalnoRas.Metadata.Formats.Raw.RawIFD1Package package)
    {
        ushort type;
        uint count;
        long valuePosition;
        byte[] valueBytes;
        uint tag = GetStringReader().ReadUInt16(GetSecondaryStream(), 2);
        type = GetStringReader().ReadUInt16(GetSecondaryStream(), 2);
        long countPosition = GetSecondaryStream().Position;
        count = GetStringReader().ReadUInt32(GetSecondaryStream(), 4);
        valuePosition = GetSecondaryStream().Position;
        valueBytes = GetStringReader().ReadBytes(GetSecondaryStream(), 4);
        // A by-offset value field is translated before the tag value is written, as in the other
        // entry writers.
        if (IsStoredByOffset(type, count))
        {
            RemoveShifted(GetPrimaryStream(), valuePosition, 4L);
            InsertShifted(GetPrimaryStream(), valuePosition, ShiftOffsetBytes(valueBytes));
        }
        switch (tag)
        {
            case 513: WriteTagValue((object)ShiftOffset(package.ThumbnailOffset), valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 514: WriteTagValue((object)package.ThumbnailLenght, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
        }
    }

    /// <summary>
    /// Rewrites the second extra image directory entry by entry from its source offset.
    /// </summary>
    private void WriteDirectory(int offset, GalnoRas.Metadata.Formats.Raw.RawIFD2Package package)
    {
        GetSecondaryStream().Position = (long)offset; GetPrimaryStream().Position = (long)offset;
        int entryCount = (int)GetStringReader().ReadUInt16(GetSecondaryStream(), 2);
        for (int q = 0; q < entryCount; q++)
        {
            WriteEntry(package);
        }
    }

    /// <summary>
    /// Updates image geometry, strip and three further tags of the second extra directory. The
    /// strip offset is the only value here passed through ShiftOffset.
    /// </summary>
    private void WriteEntry(GalnoRas.Metadata.Formats.Raw.RawIFD2Package package)
    {
        ushort type;
        uint count;
        long valuePosition;
        byte[] valueBytes;
        long countPosition;
        uint tag = GetStringReader().ReadUInt16(GetSecondaryStream(), 2);
        type = GetStringReader().ReadUInt16(GetSecondaryStream(), 2);
        countPosition = GetSecondaryStream().Position;
        count = GetStringReader().ReadUInt32(GetSecondaryStream(), 4);
        valuePosition = GetSecondaryStream().Position;
        valueBytes = GetStringReader().ReadBytes(GetSecondaryStream(), 4);
        if (IsStoredByOffset(type, count))
        {
            RemoveShifted(GetPrimaryStream(), valuePosition, 4L);
            InsertShifted(GetPrimaryStream(), valuePosition, ShiftOffsetBytes(valueBytes));
        }
        switch (tag)
        {
            case 256: WriteTagValue((object)package.ImageWidth, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 257: WriteTagValue((object)package.ImageHeight, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 258: WriteTagValue((object)package.BitsPerSample, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 259: WriteTagValue((object)package.Compression, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 262: WriteTagValue((object)package.PhotometricInterpretation, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            // The strip offset is translated so it still leads to the image data after earlier
            // length changes.
            case 273: WriteTagValue((object)ShiftOffset(package.StripOffset), valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 277: WriteTagValue((object)package.SamplesPerPixel, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 278: WriteTagValue((object)package.RowPerStrip, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 279: WriteTagValue((object)package.StripByteCounts, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 284: WriteTagValue((object)package.PlanarConfiguration, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 50649: WriteTagValue((object)package.Unknown1, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 50885: WriteTagValue((object)package.Unknown2, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 50908: WriteTagValue((object)package.Unknown3, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
        }
    }

    /// <summary>
    /// Rewrites the third extra image directory from its source offset.
    /// </summary>
    private void WriteDirectory(int offset, GalnoRas.Metadata.Formats.Raw.RawIFD3Package package)
    {
        GetSecondaryStream().Position = (long)offset; GetPrimaryStream().Position = (long)offset;
        int entryCount = (int)GetStringReader().ReadUInt16(GetSecondaryStream(), 2);
        for (int q = 0; q < entryCount; q++)
        {
            WriteEntry(package);
        }
    }

    /// <summary>
    /// Updates size, compression, strip and four further tags of the third extra directory; other
    /// tags keep their copied bytes.
    /// </summary>
    private void WriteEntry(GalnoRas.Metadata.Formats.Raw.RawIFD3Package package)
    {
        ushort type;
        uint count;
        long valuePosition;
        byte[] valueBytes;
        uint tag = GetStringReader().ReadUInt16(GetSecondaryStream(), 2);
        type = GetStringReader().ReadUInt16(GetSecondaryStream(), 2);
        long countPosition = GetSecondaryStream().Position;
        count = GetStringReader().ReadUInt32(GetSecondaryStream(), 4);
        valuePosition = GetSecondaryStream().Position;
        valueBytes = GetStringReader().ReadBytes(GetSecondaryStream(), 4);
        if (IsStoredByOffset(type, count))
        {
            RemoveShifted(GetPrimaryStream(), valuePosition, 4L);
            InsertShifted(GetPrimaryStream(), valuePosition, ShiftOffsetBytes(valueBytes));
        }
        switch (tag)
        {
            case 256: WriteTagValue((object)package.ImageWidth, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 257: WriteTagValue((object)package.ImageHeight, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 259: WriteTagValue((object)package.Compression, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            // As in the other image directories, only the strip offset is translated before
            // writing.
            case 273: WriteTagValue((object)ShiftOffset(package.StripOffset), valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 279: WriteTagValue((object)package.StripByteCounts, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 50648: WriteTagValue((object)package.Unknown1, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 50656: WriteTagValue((object)package.Unknown2, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 50752: WriteTagValue((object)package.Unknown3, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 50885: WriteTagValue((object)package.Unknown4, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
        }
    }

    /// <summary>
    /// Reads one 12-byte Exif entry and writes the matching package property. Values wider than 4
    /// bytes go to their translated data offset; the maker-note and interoperability pointers are
    /// translated themselves.
    /// </summary>
    private void WriteEntry(GalnoRas.Metadata.Formats.Raw.RawExifTagPackage package)
    {
        ushort type;
        uint count;
        long valuePosition;
        byte[] valueBytes;
        long countPosition;
        uint tag = GetStringReader().ReadUInt16(GetSecondaryStream(), 2);
        type = GetStringReader().ReadUInt16(GetSecondaryStream(), 2);
        countPosition = GetSecondaryStream().Position;
        count = GetStringReader().ReadUInt32(GetSecondaryStream(), 4);
        valuePosition = GetSecondaryStream().Position;
        valueBytes = GetStringReader().ReadBytes(GetSecondaryStream(), 4);
        if (IsStoredByOffset(type, count))
        {
            RemoveShifted(GetPrimaryStream(), valuePosition, 4L);
            InsertShifted(GetPrimaryStream(), valuePosition, ShiftOffsetBytes(valueBytes));
        }
        switch (tag)
        {
            case 33434: WriteTagValue((object)package.ExposureTime, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 33437: WriteTagValue((object)package.FNumber, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 34850: WriteTagValue((object)package.ExposureProgram, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 34852: WriteTagValue((object)package.SpectralSensitivity, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 34855: WriteTagValue((object)package.PhotographicSensitivity, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 34856: WriteTagValue((object)package.OECF, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 34864: WriteTagValue((object)package.SensitivityType, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 34865: WriteTagValue((object)package.StandardOutputSensitivity, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 34866: WriteTagValue((object)package.RecommendedExposureIndex, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 34867: WriteTagValue((object)package.ISOSpeed, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 34868: WriteTagValue((object)package.ISOSpeedLatitudeyyy, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 34869: WriteTagValue((object)package.ISOSpeedLatitudezzz, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 36864: WriteTagValue((object)package.ExifVersion, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 36867: WriteTagValue((object)package.DateTimeOriginal, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 36868: WriteTagValue((object)package.DateTimeDigitized, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 36880: WriteTagValue((object)package.OffsetTime, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 36881: WriteTagValue((object)package.OffsetTimeOriginal, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 36882: WriteTagValue((object)package.OffsetTimeDigitized, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 37121: WriteTagValue((object)package.ComponentsConfiguration, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 37377: WriteTagValue((object)package.ShutterSpeedValue, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 37378: WriteTagValue((object)package.ApertureValue, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 37379: WriteTagValue((object)package.BrightnessValue, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 37380: WriteTagValue((object)package.ExposureBiasValue, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 37381: WriteTagValue((object)package.MaxApertureValue, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 37382: WriteTagValue((object)package.SubjectDistance, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 37383: WriteTagValue((object)package.MeteringMode, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 37384: WriteTagValue((object)package.LightSource, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 37385: WriteTagValue((object)package.Flash, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 37386: WriteTagValue((object)package.FocalLength, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 37396: WriteTagValue((object)package.SubjectArea, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            // A fixed size of 4 is passed because the value written is the 4-byte pointer, not the
            // maker-note data whose byte count GetValueSize would give. The pointer field was
            // already translated above when the type and count mark the value as stored by offset;
            // the translated value is then written over the same field.
            case 37500: WriteTagValue((object)ShiftOffset(package.MakerNote), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 37510: WriteTagValue((object)package.UserComment, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 37520: WriteTagValue((object)package.SubSecTime, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 37521: WriteTagValue((object)package.SubSecTimeOriginal, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 37522: WriteTagValue((object)package.SubSecTimeDigitized, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 37888: WriteTagValue((object)package.Temperature, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 37889: WriteTagValue((object)package.Humidity, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 37890: WriteTagValue((object)package.Pressure, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 37891: WriteTagValue((object)package.WaterDepth, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 37892: WriteTagValue((object)package.Acceleration, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 37893: WriteTagValue((object)package.CameraElevationAngle, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 40960: WriteTagValue((object)package.FlashpixVersion, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 40961: WriteTagValue((object)package.ColorSpace, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 40962: WriteTagValue((object)package.PixelXDimension, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 40963: WriteTagValue((object)package.PixelYDimension, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 40964: WriteTagValue((object)package.RelatedSoundFile, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            // The interoperability pointer is written as a translated 4-byte value, for the same
            // reason as the maker-note pointer.
            case 40965: WriteTagValue((object)ShiftOffset(package.InteroperabilityIFDPointer), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 41483: WriteTagValue((object)package.FlashEnergy, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 41484: WriteTagValue((object)package.SpatialFrequencyResponse, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 41486: WriteTagValue((object)package.FocalPlaneXResolution, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 41487: WriteTagValue((object)package.FocalPlaneYResolution, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 41488: WriteTagValue((object)package.FocalPlaneResolutionUnit, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 41492: WriteTagValue((object)package.SubjectLocation, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 41493: WriteTagValue((object)package.ExposureIndex, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 41495: WriteTagValue((object)package.SensingMethod, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 41728: WriteTagValue((object)package.FileSource, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 41729: WriteTagValue((object)package.SceneType, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 41730: WriteTagValue((object)package.CFAPattern, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 41985: WriteTagValue((object)package.CustomRendered, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 41986: WriteTagValue((object)package.ExposureMode, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 41987: WriteTagValue((object)package.WhiteBalance, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 41988: WriteTagValue((object)package.DigitalZoomRatio, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 41989: WriteTagValue((object)package.FocalLengthIn35mmFilm, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 41990: WriteTagValue((object)package.SceneCaptureType, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 41991: WriteTagValue((object)package.GainControl, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 41992: WriteTagValue((object)package.Contrast, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 41993: WriteTagValue((object)package.Saturation, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 41994: WriteTagValue((object)package.Sharpness, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 41995: WriteTagValue((object)package.DeviceSettingDescription, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 41996: WriteTagValue((object)package.SubjectDistanceRange, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 42016: WriteTagValue((object)package.ImageUniqueID, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 42032: WriteTagValue((object)package.CameraOwnerName, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 42033: WriteTagValue((object)package.BodySerialNumber, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 42034: WriteTagValue((object)package.LensSpecification, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 42035: WriteTagValue((object)package.LensMake, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 42036: WriteTagValue((object)package.LensModel, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 42037: WriteTagValue((object)package.LensSerialNumber, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 42080: WriteTagValue((object)package.CompositeImage, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 42081: WriteTagValue((object)package.SourceImageNumberOfCompositeImage, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 42082: WriteTagValue((object)package.SourceExposureTimesOfCompositeImage, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 42240: WriteTagValue((object)package.Gamma, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
        }
    }

    /// <summary>
    /// Reads one 12-byte maker-note entry. Plain values such as strings and arrays are written from
    /// package properties, while pointer tags are written as translated 4-byte offsets.
    /// </summary>
    private void WriteEntry(GalnoRas.Metadata.Formats.Raw.Cr2.Cr2MakerNotePackage package)
    {
        ushort type;
        uint count;
        long valuePosition;
        byte[] valueBytes;
        long countPosition;
        uint tag = GetStringReader().ReadUInt16(GetSecondaryStream(), 2);
        type = GetStringReader().ReadUInt16(GetSecondaryStream(), 2);
        countPosition = GetSecondaryStream().Position;
        count = GetStringReader().ReadUInt32(GetSecondaryStream(), 4);
        valuePosition = GetSecondaryStream().Position;
        valueBytes = GetStringReader().ReadBytes(GetSecondaryStream(), 4);
        if (IsStoredByOffset(type, count))
        {
            RemoveShifted(GetPrimaryStream(), valuePosition, 4L);
            InsertShifted(GetPrimaryStream(), valuePosition, ShiftOffsetBytes(valueBytes));
        }
        switch (tag)
        {
            case 6: WriteTagValue((object)package.ImageType, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 7: WriteTagValue((object)package.FirmwareVersion, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 8: WriteTagValue((object)package.FileNumber, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 9: WriteTagValue((object)package.OwnerName, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 12: WriteTagValue((object)package.SerialNumber, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 14: WriteTagValue((object)package.FileLength, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 16: WriteTagValue((object)package.ModelID, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 19: WriteTagValue((object)package.ThumbnailImageValidArea, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 21: WriteTagValue((object)package.SerialNumberFormat, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 26: WriteTagValue((object)package.SuperMacro, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 28: WriteTagValue((object)package.DateStampMode, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 29: WriteTagValue((object)package.MyColors, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 35: WriteTagValue((object)package.Categories, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 39: WriteTagValue((object)package.ContrastInfo, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 40: WriteTagValue((object)package.ImageUniqueID, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 131: WriteTagValue((object)package.OriginalDecisionDataOffset, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 149: WriteTagValue((object)package.LensModel, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 150: WriteTagValue((object)package.InternalSerialNumber, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 174: WriteTagValue((object)package.ColorTemperature, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 170: WriteTagValue((object)package.MeasuredColor, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 180: WriteTagValue((object)package.ColorSpace, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 176: WriteTagValue((object)package.CanonFlags, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 208: WriteTagValue((object)package.VRDOffset, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 16392: WriteTagValue((object)package.PictureStyleUserDef, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 16393: WriteTagValue((object)package.PictureStylePC, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 16400: WriteTagValue((object)package.CustomPictureStyleFileName, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 16409: WriteTagValue((object)package.LensInfo, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            case 16416: WriteTagValue((object)package.AmbienceInfo, valuePosition, IsStoredByOffset(type, count), valueBytes, GetValueSize(type, count), (uint)countPosition); break;
            // From here on, each tag holds the offset of a sub-block or other data. The translated
            // offset is written with a size of 4, so only the 4-byte pointer is replaced, whatever
            // the entry's type and count would imply.
            case 1: WriteTagValue((object)ShiftOffset(package.CameraSettings), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 2: WriteTagValue((object)ShiftOffset(package.Cr2FocalLength), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 4: WriteTagValue((object)ShiftOffset(package.Cr2ShotInfo), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 5: WriteTagValue((object)ShiftOffset(package.Cr2Panorama), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 13: WriteTagValue((object)ShiftOffset(package.CameraInfo), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 15: WriteTagValue((object)ShiftOffset(package.CustomFunctions), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 17: WriteTagValue((object)ShiftOffset(package.Cr2MovieInfo), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 18: WriteTagValue((object)ShiftOffset(package.GetAfInfoOffset()), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 36: WriteTagValue((object)ShiftOffset(package.FaceDetect1), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 37: WriteTagValue((object)ShiftOffset(package.FaceDetect2), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 38: WriteTagValue((object)ShiftOffset(package.Cr2AFInfo2), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 41: WriteTagValue((object)ShiftOffset(package.Cr2WBInfo), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 47: WriteTagValue((object)ShiftOffset(package.FaceDetect3), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 53: WriteTagValue((object)ShiftOffset(package.Cr2TimeInfo), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 60: WriteTagValue((object)ShiftOffset(package.Cr2AFInfo3), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 144: WriteTagValue((object)ShiftOffset(package.Cr2Functions1D), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 145: WriteTagValue((object)ShiftOffset(package.Cr2PersonalFuncs), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 146: WriteTagValue((object)ShiftOffset(package.Cr2PersonalFuncValues), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 147: WriteTagValue((object)ShiftOffset(package.Cr2FileInfo), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 152: WriteTagValue((object)ShiftOffset(package.Cr2CropInfo), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 153: WriteTagValue((object)ShiftOffset(package.GetAspectOffset()), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 154: WriteTagValue((object)ShiftOffset(package.Cr2AspectInfo), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 160: WriteTagValue((object)ShiftOffset(package.Cr2Processing), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 169: WriteTagValue((object)ShiftOffset(package.Cr2ColorBalance), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 177: WriteTagValue((object)ShiftOffset(package.Cr2ModifiedInfo), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 182: WriteTagValue((object)ShiftOffset(package.PreviewImageInfo), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 224: WriteTagValue((object)ShiftOffset(package.Cr2SensorInfo), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 16385: WriteTagValue((object)ShiftOffset(package.ColorData1), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 16387: WriteTagValue((object)ShiftOffset(package.Cr2ColorInfo), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 16403: WriteTagValue((object)ShiftOffset(package.Cr2AFMicroAdj), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 16405: WriteTagValue((object)ShiftOffset(package.VignettingCorr), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 16406: WriteTagValue((object)ShiftOffset(package.GetVignettingCorr2Offset()), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 16408: WriteTagValue((object)ShiftOffset(package.Cr2LightingOpt), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 16417: WriteTagValue((object)ShiftOffset(package.Cr2MultiExp), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 16421: WriteTagValue((object)ShiftOffset(package.HDRInfo), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 16422: WriteTagValue((object)ShiftOffset(package.Cr2LogInfo), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 16424: WriteTagValue((object)ShiftOffset(package.Cr2AFConfig), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
            case 16447: WriteTagValue((object)ShiftOffset(package.RawBurstModeRoll), valuePosition, IsStoredByOffset(type, count), valueBytes, 4, (uint)countPosition); break;
        }
    }

    /// <summary>
    /// Writes one block field at an output position as given, without translation, replacing
    /// exactly the bytes it writes. A ushort replaces 2 bytes, an int or float 4, a byte array its
    /// length, and an int or ushort array 4 or 2 bytes per element. BitConverter and
    /// Buffer.BlockCopy use machine byte order. A null or other value throws.
    /// </summary>
    private void WriteFieldValue(object value, long position)
    {
        try
        {
            if (value is ushort)
            {
                byte[] bytes = System.BitConverter.GetBytes((ushort)value);

                // Remove then insert at the same position keeps the stream length unchanged, which
                // is why block writers never record shifts.
                GetStringReader().RemoveBytes(GetPrimaryStream(), position, 2L);
                GetStringReader().InsertBytes(GetPrimaryStream(), position, bytes);
            }
            else if (value is int)
            {
                byte[] bytes = System.BitConverter.GetBytes((int)value);

                GetStringReader().RemoveBytes(GetPrimaryStream(), position, 4L);
                GetStringReader().InsertBytes(GetPrimaryStream(), position, bytes);
            }
            else if (value is float)
            {
                byte[] bytes = System.BitConverter.GetBytes((float)value);

                GetStringReader().RemoveBytes(GetPrimaryStream(), position, 4L);
                GetStringReader().InsertBytes(GetPrimaryStream(), position, bytes);
            }
            else if (value is byte[])
            {
                byte[] bytes = value as byte[];

                GetStringReader().RemoveBytes(GetPrimaryStream(), position, (long)bytes.Length);
                GetStringReader().InsertBytes(GetPrimaryStream(), position, bytes);
            }
            else if (value is int[])
            {
                int[] items = value as int[];
                byte[] bytes = new byte[items.Length * 4];
                // Buffer.BlockCopy copies the ints' raw memory, 4 bytes each, so a two-element
                // array replaces 8 bytes.
                System.Buffer.BlockCopy((System.Array)items, 0, bytes, 0, bytes.Length);

                GetStringReader().RemoveBytes(GetPrimaryStream(), position, (long)bytes.Length);
                GetStringReader().InsertBytes(GetPrimaryStream(), position, bytes);
            }
            else if (value is ushort[])
            {
                ushort[] items = value as ushort[];
                byte[] bytes = new byte[items.Length * 2];
                // A ushort array of n items replaces 2n bytes, even when the calling block writer
                // advances by a smaller stride.
                System.Buffer.BlockCopy((System.Array)items, 0, bytes, 0, bytes.Length);

                GetStringReader().RemoveBytes(GetPrimaryStream(), position, (long)bytes.Length);
                GetStringReader().InsertBytes(GetPrimaryStream(), position, bytes);
            }
            else
            {
                // Unhandled value types end the write with an exception whose message comes from
                // StringTable.
                throw new System.Exception($"{StringTable.GetTagName(-510310596)}");
            }
        }
        catch (System.Exception re)
        {
            throw re;
        }
    }
}
