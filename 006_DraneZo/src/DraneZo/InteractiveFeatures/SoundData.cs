using System;
using System.IO;

using DraneZo.InteractiveFeatures.Annotations;
using PdfModel;
using DorroNix;
using PdfStreams;
using PdfConversion;


namespace DraneZo.InteractiveFeatures
{
	/// <summary>
	/// Wrapper around sound object for use in SoundAnnotation.
	/// </summary>
	public sealed class SoundData
	{
		/// <summary>
		/// Wraps the stream's own dictionary, so setters write straight into the document.
		/// </summary>
		private readonly IPdfStream soundStreamObject;

		internal IPdfStream GetDictionary() { return soundStreamObject; }

		/// <summary>
		/// Get or set sample rate of the sound object.
		/// </summary>
		public int Rate
		{
			get 
			{ 
				// A missing entry shows up as NullReferenceException and is reported as -1. The
				// same applies to Channels and Bits.
				try{return soundStreamObject["R"].GetNumber().IntValue();}
				catch(NullReferenceException){return -1;}
			}
			set { soundStreamObject["R"]=new PdfNumber(value); }
		}

		/// <summary>
		/// Get or set number of channels in the sound object.
		/// </summary>
		public int Channels
		{
			get 
			{ 
				try{return soundStreamObject["C"].GetNumber().IntValue();}
				catch(NullReferenceException){return -1;}
			}
			set { soundStreamObject["C"]=new PdfNumber(value); }
		}

		/// <summary>
		/// Get or set number of bits per channel in the sound object.
		/// </summary>
		public int Bits
		{
			get 
			{ 
				try{return soundStreamObject["B"].GetNumber().IntValue();}
				catch(NullReferenceException){return -1;}
			}
			set { soundStreamObject["B"]=new PdfNumber(value); }
		}

		/// <summary>
		/// Get stream containing sound data sample in the sound object.
		/// </summary>
		public Stream Contents
		{
			get 
			{
				try{return soundStreamObject.GetSource().GetDecodedStream();}
				catch(NullReferenceException){return null;}
			}
		}

		/// <summary>
		/// Get or set sound data sample encoding in the sound object.
		/// </summary>
		public SoundEncoding Encoding
		{
			get 
			{
				// When E is missing, the encoding defaults to Raw.
				try{return SoundEncodingConverter.FromString(soundStreamObject["E"].GetName().ToString());}
				catch(NullReferenceException){return SoundEncoding.Raw;}
			}
			set { soundStreamObject["E"]=new PdfName(SoundEncodingConverter.ToPdfString(value)); }
		}

		internal SoundData(IPdfStream dict)
		{
			this.soundStreamObject = dict;
		}

		/// <summary>
		/// Reads the whole file and Flate-compresses it. The stream is then stored under the given
		/// dictionary's Sound key as a new indirect object. A null file name leaves the stream
		/// null.
		/// </summary>
		internal SoundData(IAnnotationDictionary document, string soundFile)
		{
			if(soundFile == null) return;

			System.IO.Stream file = System.IO.File.OpenRead(soundFile);
			byte[] data = new byte[file.Length];
			// The cast to int limits this to files smaller than 2 GB.
			file.Read(data, 0, (int)file.Length);
			file.Close();

			PdfCompressor code = new PdfCompressor(StreamFilterKind.Flate);
			data = code.Encode(data, null);

			PdfStreamOptions filterFlate = new PdfStreamOptions(StreamFilterKind.Flate);

			PdfDictionary dictionary = new PdfDictionary((IPdfContext)document);
			dictionary.Add("Type", new PdfName("Sound"));

			IPdfStream soundStream=new PdfStream((IPdfContext)document,
				new PdfStreamSource(filterFlate, dictionary, new System.IO.MemoryStream(data)));
			this.soundStreamObject = soundStream;

			IAnnotationDictionary soundRef=PdfObjectFactory.CreateIndirect(
				document, 
				document.GetObjectRegistrar().GetNextObjectNumber(),
				0,
				soundStream);
			document.GetDictionary()["Sound"]=soundRef;
		}
	}
}
