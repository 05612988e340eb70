/*
 * Reads and writes icon-fit settings kept in the IF dictionary inside an annotation's MK
 * dictionary. When MK is absent, the getters return defaults: Always, Proportional, 0.5 for both
 * leftovers, and false. When MK exists, the getters first run EnsureIconFitDictionary, which may
 * add an empty IF, so reading can change the document. The setters go through the same method and
 * also add IF as needed.
 */
using System;
using System.Collections;
using DraneZo.InteractiveFeatures.Annotations;
using PdfConversion;
using DorroNix;
using PdfModel;

namespace DraneZo.InteractiveFeatures.Forms
{
	public sealed class IconFit
	{
		internal IAnnotationDictionary annotationDictionary;

		/// <summary>
		/// After Characteristics.EnsureMkDictionary runs, this throws if MK is not a dictionary. It
		/// then adds an empty IF when absent, or throws if IF exists but does not resolve to a
		/// dictionary.
		/// </summary>
		private void EnsureIconFitDictionary()
		{
			Characteristics.EnsureMkDictionary(annotationDictionary);
			if (!(annotationDictionary.imethod_18()["MK"] is IPdfDictionary mk))
			{
				throw new ApplicationException("Internal pdf structure error: MK entry is not dictionary.");
			}
			if (!mk.imethod_47("IF"))
			{
				mk.imethod_50("IF", new PdfDictionary(annotationDictionary));
				return;
			}
			if (mk["IF"].imethod_18() == null)
			{
				throw new ApplicationException("Internal pdf structure error: IF entry must be dictionary (probably is null value).");
			}
		}

		private void SetName(string key, string name)
		{
			EnsureIconFitDictionary();
			IPdfDictionary mk = annotationDictionary.imethod_18()["MK"].imethod_18();
			IPdfDictionary objectDictionary = mk["IF"].imethod_18();
			objectDictionary.imethod_46(key, new PdfName(name));
		}

		/// <summary>
		/// Returns null when MK is absent; otherwise returns the A entry read from IF, which may be
		/// created on the way.
		/// </summary>
		private IList GetLeftover()
		{
			if (annotationDictionary.imethod_18().imethod_47("MK"))
			{
				EnsureIconFitDictionary();
				IPdfDictionary dictionary = annotationDictionary.imethod_18()["MK"].imethod_18();
				IPdfDictionary objectDictionary = dictionary["IF"].imethod_18();
				return PdfDictionaryHelper.smethod_3(objectDictionary, "A");
			}
			return null;
		}

		/// <summary>
		/// Pads a shorter array with the 0.5 default, then replaces the entry at index.
		/// </summary>
		private void SetLeftover(int index, double value)
		{
			EnsureLeftoverArray();
			IPdfDictionary dictionary = annotationDictionary.imethod_18()["MK"].imethod_18();
			IPdfDictionary dictionary2 = dictionary["IF"].imethod_18();
			// Pads the array to two entries first, so index 1 can be written even when the array
			// is empty. Example: an empty A with LeftoverBottom = 0.2 becomes [0.5, 0.5], then
			// [0.5], then [0.5, 0.2].
			while (dictionary2["A"].imethod_19().imethod_39() < 2)
			{
				dictionary2["A"].imethod_19().imethod_42(new PdfNumber(0.5), dictionary2["A"].imethod_19().imethod_39());
			}
			// The old value is removed only when the slot exists, so the insert below replaces it
			// instead of shifting it.
			if (dictionary2["A"].imethod_19().imethod_39() > index)
			{
				dictionary2["A"].imethod_19().imethod_44(index);
			}
			dictionary2["A"].imethod_19().imethod_42(new PdfNumber(value), index);
		}

		/// <summary>
		/// Creates an empty A array under IF when missing; SetLeftover relies on it being present.
		/// </summary>
		private void EnsureLeftoverArray()
		{
			EnsureIconFitDictionary();
			IPdfDictionary dictionary = annotationDictionary.imethod_18()["MK"].imethod_18();
			IPdfDictionary dictionary2 = dictionary["IF"].imethod_18();
			if (!dictionary2.imethod_47("A"))
			{
				dictionary2.imethod_50("A", new PdfArray(annotationDictionary));
			}
		}

		/// <summary>
		/// Unknown or missing SW names fall back to Always through NameToScalingReason.
		/// </summary>
		public ScalingReason ScalingReason
		{
			get
			{
				if (annotationDictionary.imethod_18().imethod_47("MK"))
				{
					EnsureIconFitDictionary();
					return NameToScalingReason(PdfDictionaryHelper.smethod_1(annotationDictionary.imethod_18()["MK"].imethod_18()["IF"].imethod_18(), "SW"));
				}
				return ScalingReason.Always;
			}
			set
			{
				SetName("SW", ScalingReasonToName(value));
			}
		}

		public ScalingMode ScalingMode
		{
			get
			{
				if (annotationDictionary.imethod_18().imethod_47("MK"))
				{
					EnsureIconFitDictionary();
					return NameToScalingMode(PdfDictionaryHelper.smethod_1(annotationDictionary.imethod_18()["MK"].imethod_18()["IF"].imethod_18(), "S"));
				}
				return ScalingMode.Proportional;
			}
			set
			{
				SetName("S", ScalingModeToName(value));
			}
		}

		/// <summary>
		/// Only a two-element array is used; any other length gives the 0.5 default.
		/// </summary>
		public double LeftoverLeft
		{
			get
			{
				IList iList = GetLeftover();
				if (iList != null && iList.Count == 2)
				{
					return (double)iList[0];
				}
				return 0.5;
			}
			set
			{
				SetLeftover(0, value);
			}
		}

		public double LeftoverBottom
		{
			get
			{
				IList iList = GetLeftover();
				if (iList != null && iList.Count == 2)
				{
					return (double)iList[1];
				}
				return 0.5;
			}
			set
			{
				SetLeftover(1, value);
			}
		}

		/// <summary>
		/// Reads FB with false as its default.
		/// </summary>
		public bool SpreadOnBorder
		{
			get
			{
				if (annotationDictionary.imethod_18().imethod_47("MK"))
				{
					EnsureIconFitDictionary();
					IPdfDictionary dictionary = annotationDictionary.imethod_18()["MK"].imethod_18();
					IPdfDictionary objectDictionary = dictionary["IF"].imethod_18();
					return PdfDictionaryHelper.smethod_8(objectDictionary, "FB", false);
				}
				return false;
			}
			// Creates MK and IF as needed before storing FB.
			set
			{
				EnsureIconFitDictionary();
				IPdfDictionary dictionary = annotationDictionary.imethod_18()["MK"].imethod_18();
				IPdfDictionary dictionary2 = dictionary["IF"].imethod_18();
				dictionary2.imethod_46("FB", new PdfBoolean(value));
			}
		}

		internal IconFit(IAnnotationDictionary dictionary)
		{
			annotationDictionary = dictionary;
		}

		public static ScalingReason NameToScalingReason(string reason)
		{
			return reason switch
			{
				"A" => ScalingReason.Always, 
				"B" => ScalingReason.IconIsBigger, 
				"S" => ScalingReason.IconIsSmaller, 
				"N" => ScalingReason.Never, 
				_ => ScalingReason.Always, 
			};
		}

		public static string ScalingReasonToName(ScalingReason reason)
		{
			return reason switch
			{
				ScalingReason.Always => "A", 
				ScalingReason.IconIsBigger => "B", 
				ScalingReason.IconIsSmaller => "S", 
				ScalingReason.Never => "N", 
				_ => "A", 
			};
		}

		/// <summary>
		/// Any name other than "A", including null, maps to Proportional.
		/// </summary>
		public static ScalingMode NameToScalingMode(string mode)
		{
			if (mode == "A")
			{
				return ScalingMode.Anamorphic;
			}
			return ScalingMode.Proportional;
		}

		public static string ScalingModeToName(ScalingMode mode)
		{
			return mode switch
			{
				ScalingMode.Proportional => "P", 
				ScalingMode.Anamorphic => "A", 
				_ => "P", 
			};
		}
	}
}
