namespace GalnoRas.Editor.HtmlCss.Resources
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
	using Images;
	using Fonts;
	using Textual;
	using GalnoRas.Editor.HtmlCss.Resources.Audio;

	/// <summary>
	/// Miscellaneous class for easy detection of type of some HTML resource.
	/// </summary>
	public static class ResourceTypeDetector
	{
		/// <summary>
		/// Simply detect type of stuff from given filename based only on extension.
		/// </summary>
		/// <param name="filename">Filename to detect from.</param>
		/// <returns><see cref="ImageType"/>, <see cref="FontType"/>, <see cref="TextType"/>, <see cref="AudioType"/> or null.</returns>
		public static IResourceType DetectTypeFromFilename(string filename)
		{
			ImageType imageType = ImageType.ParseFromFilenameWithExtension(filename);
			if (imageType != ImageType.Undefined)
			{
				return imageType;
			}

			FontType fonType = FontType.ParseFromFilenameWithExtension(filename);
			if (fonType != FontType.Undefined)
			{
				return fonType;
			}

			TextType textType = TextType.ParseFromFilenameWithExtension(filename);
			if (textType != TextType.Undefined)
			{
				return textType;
			}

			AudioType audioType = AudioType.ParseFromFilenameWithExtension(filename);
			if (audioType != AudioType.Undefined)
			{
				return audioType;
			}

			return null;
		}

		/// <summary>
		/// Try to detect which type of resource is contained in the given stream (based on file extension).<br/>
		/// If it is not recognized by file extension then "assumptive format" is checked followed with all other
		/// formats if any of other passes then resource is opened in corresponding format.
		/// </summary>
		/// <param name="inputResourceStream">Stream from which input data is read.</param>
		/// <param name="name">Name of output resource.</param>
		/// <param name="assumptiveFormat">You can specify,
		/// which type of resource is in given the input data.</param>
		/// <returns>New <see cref="IHtmlResource"/> or null if can not be detected.</returns>
		public static IHtmlResource TryDetectResource(Stream inputResourceStream, string name, IResourceType assumptiveFormat)
		{
			// Validates the stream first, then the name: a null name gives ArgumentNullException
			// and a blank name gives ArgumentException.
			StreamValidator.ValidateReadable(inputResourceStream, true);

			if (name == null)
			{
				throw new ArgumentNullException(nameof(name));
			}
			if (StringHelpers.IsBlank(name))
			{
				throw new ArgumentException(String.Format(LogMessages.ArgumentExMessageTempl, nameof(name)), nameof(name));
			}

			// An explicit assumptive format wins; the extension of the name is used only when none
			// is given.
			IResourceType rt = assumptiveFormat;
			// Firstly detect by extension of file
			if (rt == null)
			{
				rt = DetectTypeFromFilename(name);
			}
			// Codes 1 to 4 mean image, font, text and audio. The list sets the order in which
			// loaders are tried.
			List<byte> resourceTypesOrder = new List<byte>(4);
			resourceTypesOrder.Add(1);
			resourceTypesOrder.Add(2);
			resourceTypesOrder.Add(3);
			resourceTypesOrder.Add(4);

			ImageType assumedImageType = ImageType.Undefined;
			FontType assumedFontType = FontType.Undefined;
			TextType assumedTextType = TextType.Undefined;

			// The assumed kind moves to the front and the others keep their order. For example, a
			// TextType gives the order 3,1,2,4.
			if (rt != null)
			{
				if (rt is ImageType)
				{
					// Move to top
					int imageTypeIndex = resourceTypesOrder.IndexOf(1);
					byte byteWithImageType = resourceTypesOrder[imageTypeIndex];
					resourceTypesOrder.RemoveAt(imageTypeIndex);
					resourceTypesOrder.Insert(0, byteWithImageType);
					assumedImageType = (ImageType)rt;
				}
				else if (rt is FontType)
				{
					// Move to top
					int fontTypeIndex = resourceTypesOrder.IndexOf(2);
					byte byteWithFontType = resourceTypesOrder[fontTypeIndex];
					resourceTypesOrder.RemoveAt(fontTypeIndex);
					resourceTypesOrder.Insert(0, byteWithFontType);
					assumedFontType = (FontType)rt;
				}
				else if (rt is TextType)
				{
					// Move to top
					int txtTypeIndex = resourceTypesOrder.IndexOf(3);
					byte byteWithTxtType = resourceTypesOrder[txtTypeIndex];
					resourceTypesOrder.RemoveAt(txtTypeIndex);
					resourceTypesOrder.Insert(0, byteWithTxtType);
					assumedTextType = (TextType)rt;
				}
				else if (rt is AudioType)
				{
					// Move to top
					int audioTypeIndex = resourceTypesOrder.IndexOf(4);
					byte byteWithAudioType = resourceTypesOrder[audioTypeIndex];
					resourceTypesOrder.RemoveAt(audioTypeIndex);
					resourceTypesOrder.Insert(0, byteWithAudioType);
				}
				else
				{
					// Reached only for an IResourceType outside these four kinds. Which exception
					// is thrown depends on whether the caller supplied the type.
					if (assumptiveFormat != null)
					{
						throw new ArgumentOutOfRangeException(nameof(assumptiveFormat), assumptiveFormat, String.Format(LogMessages.DefaultSwitchLabel, assumptiveFormat.GetType().FullName));
					}
					else
					{
						throw new ArgumentException(
							String.Format(LogMessages.ResourceTypeNotSupported, rt.GetType().FullName, name),
							nameof(assumptiveFormat));
					}
				}
			}

			// Each loader gets the same stream. A loader that returns null, or an MP3 constructor
			// that throws, passes control to the next kind.
			foreach (var resourceType in resourceTypesOrder)
			{
				IHtmlResource resHolder;

				if (resourceType == 1)
				{
					IImageResource outputImage = ImageLoader.LoadImage(inputResourceStream, name, assumedImageType, false);

					if (outputImage == null)
					{
						continue;
					}
					resHolder = outputImage;
					return resHolder;
				}
				if (resourceType == 2)
				{
					FontResourceBase outputFont = FontResourceLoader.LoadFontFromStream(inputResourceStream, name, assumedFontType);
					if (outputFont == null)
					{
						continue;
					}
					resHolder = outputFont;
					return resHolder;
				}
				if (resourceType == 3)
				{
					TextResourceBase outputText = TextResourceFactory.CreateTextResourceFromStream(inputResourceStream, name, Encoding.UTF8, assumedTextType);
					if (outputText == null)
					{
						continue;
					}
					resHolder = outputText;
					return resHolder;
				}
				if (resourceType == 4)
				{
					try
					{
						resHolder = new Mp3Audio(name, inputResourceStream);
						return resHolder;
					}
					catch
					{
						// ignored
					}
				}
			}

			return null;
		}
	}
}
