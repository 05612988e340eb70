/*
 * Turns OLE data from a document into HTML elements inside a given container. ConvertOleControl
 * handles only Forms 2.0 check boxes, building an input element and an optional caption text, and
 * returns whether it converted anything. InsertMp3Audio copies the OLE data into memory and places
 * an audio element with controls inside a fragment added to the container.
 */
using System;
using System.IO;
using ZenbeMex.Drawing;
using ZenbeMex.Drawing.Ole;
using GalnoRas.Editor.HtmlCss.Resources.Audio;

/// <summary>
/// Converts embedded OLE objects of a document into HTML elements.
/// </summary>
internal static class OleControlConverter
{
	internal static bool ConvertOleControl(OleFormat oleFormat, Element3 container)
	{
		if (oleFormat == null)
		{
			throw new ArgumentNullException(StringResolver.GetString(-1069163653), StringResolver.GetString(-1069186044));
		}

		if (container == null)
		{
			throw new ArgumentNullException(StringResolver.GetString(-1069163664), StringResolver.GetString(-1069186044));
		}

		// Every unsupported case returns false rather than throwing; only null arguments throw.
		if (oleFormat.OleControl == null)
		{
			return false;
		}

		if (!oleFormat.OleControl.IsForms2OleControl)
		{
			return false;
		}

		Forms2OleControl control = oleFormat.OleControl as Forms2OleControl;
		if (control == null)
		{
			return false;
		}

		if (control.Type == Forms2OleControlType.CheckBox)
		{
			ConvertCheckBox(control, container);
		}
		else
		{
			return false;
		}

		return true;
	}

	private static void ConvertCheckBox(Forms2OleControl control, Element3 container)
	{
		CheckBoxBuilder builder = new CheckBoxBuilder();
		// Checked state is set only when the value matches one of the two resolved strings; any
		// other value leaves the builder's own default.
		if (string.Equals(StringResolver.GetString(-1069084612), control.Value, StringComparison.Ordinal))
		{
			builder.SetChecked(true);
		}
		else if (string.Equals(StringResolver.GetString(-1069058991), control.Value, StringComparison.Ordinal))
		{
			builder.SetChecked(false);
		}

		builder.SetDisabled(!control.Enabled);

		if (!StringHelpers.IsBlank(control.Name))
		{
			builder.SetName(control.Name);
		}

		if (!StringHelpers.IsBlank(control.Value))
		{
			builder.SetValue(control.Value);
		}

		// The caption is prepended after the input, so the order of these two calls decides which
		// of them comes first in the container.
		container.PrependElement<InputElement>(builder.Build());

		if (!StringHelpers.IsBlank(control.Caption))
		{
			container.PrependElement<TextElement2>(new TextElement2(control.Caption));
		}
	}

	internal static void InsertMp3Audio(OleFormat oleFormat, Element3 container)
	{
		MemoryStream stream = new MemoryStream();
		oleFormat.Save(stream);
		// Rewinding is needed because Save leaves the position at the end, and the audio would
		// otherwise read from there.
		stream.Position = 0;

		Mp3Audio audio = new Mp3Audio(oleFormat.OlePackage.DisplayName, stream);

		// PrependElement returns the added element, so the audio element ends up inside the new
		// fragment rather than directly in the container.
		AudioElement audioElement = container.PrependElement<FragmentElement>(new FragmentElement()).PrependElement<AudioElement>(new AudioElement());
		audioElement.SetAudio(audio);
		audioElement.SetControls(true);
	}
}
