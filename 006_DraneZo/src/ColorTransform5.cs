/*
 * Chains ICC profile transforms so a color value passes through each loaded profile in turn. Each
 * added profile flips the direction used for the next one, must start in a space compatible with
 * the previous profile's destination, and resizes the input, output and work buffers. Transform
 * copies input into the work buffer, runs every transform after a PCS adjustment, converts to the
 * output space and copies out. Direction and intent can only be set while the chain is empty.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class ColorTransform5 {
    readonly List<ColorTransform2> transforms = new List<ColorTransform2>();
    float[] tempValues = new float[3];
    LabPcsConverter pcsConverter = new LabPcsConverter();
    /// <summary>
    /// Direction for the next profile; AddTransform inverts it after each one, so with two profiles
    /// the first runs forward and the second backward.
    /// </summary>
    bool forward;
    ColorIntent renderingIntent;
    bool blackPointCompensation;
    bool floatingData;
    /// <summary>
    /// Shared scratch buffer that every transform works on in place; it only grows, never shrinks.
    /// </summary>
    float[] workValues;
    float[] inputValues;
    float[] outputValues;
    ColorSpaceSignature inputSpace;
    ColorSpaceSignature outputSpace;
    ColorSpaceSignature requestedOutputSpace;
    ColorSpaceSignature lastOutputSpace;

    /// <summary>
    /// Starts with 3-channel buffers and lastOutputSpace equal to the input space; the public
    /// constructors pass forward, an undefined intent and unknown spaces, then load source before
    /// destination.
    /// </summary>
    ColorTransform5(bool isSource, ColorIntent sourceRenderIntent, bool blackPointCompensation, bool floatingData, ColorSpaceSignature input, ColorSpaceSignature output) {
        this.forward = isSource;
        this.workValues = new float[3];
        this.inputValues = new float[3];
        this.outputValues = new float[3];
        this.renderingIntent = sourceRenderIntent;
        this.blackPointCompensation = blackPointCompensation;
        this.floatingData = floatingData;
        this.inputSpace = input;
        this.requestedOutputSpace = output;
        this.outputSpace = output;
        this.lastOutputSpace = input;
    }

    public ColorTransform5(Stream source, Stream destination) : this(true, ColorIntent.Undefined, false, false, ColorSpaceSignature.UnknownData, ColorSpaceSignature.UnknownData) {
        LoadProfile(source);
        LoadProfile(destination);
    }

    public ColorTransform5(string source, string destination) : this(true, ColorIntent.Undefined, false, false, ColorSpaceSignature.UnknownData, ColorSpaceSignature.UnknownData) {
        LoadProfile(source);
        LoadProfile(destination);
    }

    public void LoadProfile(string filename) {
        using (var f = File.OpenRead(filename)) {
            var p = new IccProfile();
            p.Load(f);
            this.LoadProfile(p);
        }
    }

    public void LoadProfile(Stream fd) {
        if (fd == null) {
            throw new ArgumentNullException(StringDecoder2.GetString(1580212914));
        }
        var p = new IccProfile();
        p.Load(fd);
        this.LoadProfile(p);
    }

    public void Transform(double[] source, double[] destination) {
        if (source == null) {
            throw new ArgumentNullException(StringDecoder2.GetString(1580215623));
        }
        if (destination == null) {
            throw new ArgumentNullException(StringDecoder2.GetString(1580215640));
        }
        // With no profiles loaded, values are copied straight across with no length check and no
        // narrowing to float.
        if (transforms.Count == 0) {
            
            for (int i = 0; i < source.Length; i++) {
                destination[i] = source[i];
            }
            return;
        }
        // convert doubles to floats, performing code is optimized for floats
        if (source.Length != inputValues.Length) {
            throw new SizeMismatchException();
        }
        // Input length was fixed by the first profile's source space and output length by the last
        // profile's target; e.g. a 3-channel source and 4-channel final target need arrays of 3
        // and 4.
        if (destination.Length != outputValues.Length) {
            throw new SizeMismatchException();
        }
        for (int i = 0; i < source.Length; i++) {
            inputValues[i] = (float)source[i];
        }
        Transform(inputValues, outputValues);
        for (int i = 0; i < destination.Length; i++) {
            destination[i] = outputValues[i];
        }
    }

    internal static ColorTransform5 Create(bool isSource, ColorIntent intent, bool blackPointCompensation, bool floatingData, ColorSpaceSignature input, ColorSpaceSignature output) => new ColorTransform5(isSource, intent, blackPointCompensation, floatingData, input, output);

    public void LoadProfile(IccProfile profile) {
        // Passes the intent left by the previous AddTransform, so once the first profile resolves
        // an undefined intent, later profiles inherit that resolved value.
        AddTransform(profile, GetRenderingIntent(), blackPointCompensation, floatingData);
    }

    internal void AddTransform(IccProfile profile, ColorIntent overrideIntent, bool blackPointCompensation, bool floatingData) {
        if (profile == null) {
            throw new ArgumentNullException(StringDecoder2.GetString(1580215675));
        }
        // Only input, display and output device classes are accepted; any other class throws
        // NotSupportedException naming the class.
        switch (profile.Header().cals) {
            case DeviceClass.Input:
            case DeviceClass.Display:
            case DeviceClass.Output:
                break;
            default:
                throw new NotSupportedException(string.Format(StringDecoder2.GetString(1580215564), ColorMath3.GetTagDescription(profile.Header().cals)));
        }
        ColorSpaceSignature colorSpace, targetSpace;
        // Forward reads the profile from calt to calu, backward from calu to calt.
        if (forward) {
            colorSpace = profile.Header().calt;
            targetSpace = profile.Header().calu;
        } else {
            colorSpace = profile.Header().calu;
            targetSpace = profile.Header().calt;
            if (profile.Header().cals == DeviceClass.Abstract) {
                forward = true;
                overrideIntent = ColorIntent.Perceptual;
            }
        }
        // An undefined intent takes the header's intent only when forward, and becomes Perceptual
        // if it is still undefined.
        if (overrideIntent == ColorIntent.Undefined) {
            if (forward) {
                overrideIntent = profile.Header().camc;
            }
            if (overrideIntent == ColorIntent.Undefined) {
                overrideIntent = ColorIntent.Perceptual;
            }
        }
        // The new source space must be compatible with the previous transform's destination, or
        // ProfileMismatchException is thrown before any state changes.
        if (transforms.Count > 0) {
            if (!ColorMath3.AreCompatible(transforms[transforms.Count - 1].GetDestinationSpace(), colorSpace)) {
                throw new ProfileMismatchException();
            }
        }
        // Only the first profile sets the input size; later ones change only the output size and
        // may grow the work buffer.
        if (transforms.Count == 0) {
            if (inputValues.Length != ColorMath3.GetChannelCount(colorSpace)) {
                inputValues = new float[ColorMath3.GetChannelCount(colorSpace)];
            }
        }
        if (outputValues.Length != ColorMath3.GetChannelCount(targetSpace)) {
            outputValues = new float[ColorMath3.GetChannelCount(targetSpace)];
        }
        if (workValues.Length < Math.Max(inputValues.Length, outputValues.Length)) {
            workValues = new float[Math.Max(inputValues.Length, outputValues.Length)];
        }
        ColorTransform2 transform = ColorTransform2.CreateTransform(profile, forward, overrideIntent, blackPointCompensation, floatingData);
        transform.ComputeAdaptation();
        transforms.Add(transform);
        forward = !forward;
        renderingIntent = overrideIntent;
        lastOutputSpace = targetSpace;
        // The output space follows the latest target only when no explicit output space was
        // requested.
        if (requestedOutputSpace == ColorSpaceSignature.UnknownData) {
            outputSpace = lastOutputSpace;
        }
    }

    internal void Transform(float[] source, float[] destination) {
        if (source == null) {
            throw new ArgumentNullException(StringDecoder2.GetString(1580215585));
        }
        if (destination == null) {
            throw new ArgumentNullException(StringDecoder2.GetString(1580215610));
        }
        if (transforms.Count == 0) {
            
            for (int i = 0; i < source.Length; i++) {
                destination[i] = source[i];
            }
            return;
        }
        if (source.Length != inputValues.Length) {
            throw new SizeMismatchException();
        }
        if (destination.Length != outputValues.Length) {
            throw new SizeMismatchException();
        }
        // Only the first source.Length slots of the work buffer hold meaningful input.
        for (int i = 0; i < source.Length; i++) {
            workValues[i] = source[i];
        }
        // The converter starts from the chain's input space and the first transform's Lab flag,
        // then adjusts the values before each transform.
        pcsConverter.SetSpace(inputSpace, transforms[0].UsesLabEncoding());
        foreach (var transform in transforms) {
            pcsConverter.Process(workValues, transform);
            transform.Transform(workValues);
        }
        pcsConverter.ConvertTo(workValues, outputSpace);
        for (int i = 0; i < destination.Length; i++) {
            destination[i] = workValues[i];
        }
    }

    /// <summary>
    /// Keeps the current direction, intent, spaces and buffer sizes, so the next AddTransform
    /// starts from them.
    /// </summary>
    internal void ClearTransforms() {
        transforms.Clear();
    }

    internal bool IsForward() => forward;

    /// <summary>
    /// Direction, like intent, may only change while the chain is empty; otherwise
    /// InvalidStateException is thrown.
    /// </summary>
    internal void SetForward(bool value) {
        if (transforms.Count != 0) {
            throw new InvalidStateException(StringDecoder2.GetString(1580215759));
        }
        forward = value;
    }

    internal ColorIntent GetRenderingIntent() => renderingIntent;

    internal void SetRenderingIntent(ColorIntent intent) {
        if (transforms.Count != 0) {
            throw new InvalidStateException(StringDecoder2.GetString(1580215759));
        }
        renderingIntent = intent;
    }
}
