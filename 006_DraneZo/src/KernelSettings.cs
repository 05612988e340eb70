/*
 * Holds a kernel kind, strength and smoothing flag, and caches the curve built for them from a
 * static profile table keyed by kind. Setters that change kind, strength or smoothing drop the
 * cached curve, so the next BuildCurve call rebuilds it from the table. Registering or restoring a
 * profile writes both the positive and the negative key of a kind, so k and -k always share one
 * array. ResetProfiles refills the live table from the default table.
 */
using System;
using System.Collections.Generic;

internal sealed class KernelSettings
{
		private static readonly Dictionary<int, float[]> defaultProfiles;

		/// <summary>
		/// Live table read by BuildCurve; the Register, Restore and Reset methods change it for
		/// every instance at once.
		/// </summary>
		private static Dictionary<int, float[]> profiles;

		/// <summary>
		/// -10 lies outside the accepted range, so a constructor that rejects its kind leaves this
		/// value in place.
		/// </summary>
		internal int kind = -10;

		internal float strength = 4f;

		internal bool isSmooth = true;

		internal float[] curve;

		internal int tag;

		public KernelSettings()
		{
		}

		/// <summary>
		/// The given array becomes the cached curve, so BuildCurve returns it without building;
		/// smoothing ends up off.
		/// </summary>
		public KernelSettings(float[] curve)
		{
				this.kind = -10;
				this.strength = 4f;
				this.isSmooth = true;
				this.curve = curve;
				this.isSmooth = false;
		}

		public KernelSettings(int kind)
		{
				// Only kinds from -8 to 8, or 99, are taken; any other value keeps kind -10 and
				// the default strength and smoothing.
				if ((kind > -9 && kind < 9) || kind == 99)
				{
						this.kind = kind;
				}
		}

		public KernelSettings(int kind, float strength)
		{
				if ((kind > -9 && kind < 9) || kind == 99)
				{
						this.kind = kind;
						this.strength = strength;
				}
		}

		public KernelSettings(int kind, float strength, bool smooth)
		{
				if ((kind > -9 && kind < 9) || kind == 99)
				{
						this.kind = kind;
						this.strength = strength;
						this.isSmooth = smooth;
				}
		}

		public float GetStrength()
		{
				return this.strength;
		}

		public void SetStrength(float value)
		{
				// The cache is dropped only when the value really changes, so setting the same
				// strength keeps the built curve.
				if (this.strength != value)
				{
						this.curve = null;
				}
				this.strength = value;
		}

		public bool GetSmooth()
		{
				return this.isSmooth;
		}

		public void SetSmooth(bool value)
		{
				if (this.isSmooth != value)
				{
						this.curve = null;
				}
				this.isSmooth = value;
		}

		/// <summary>
		/// Installs a curve with no checks; it stays until a setter changes kind, strength or
		/// smoothing.
		/// </summary>
		public void SetCurve(float[] value)
		{
				this.curve = value;
		}

		public int GetKind()
		{
				return this.kind;
		}

		public void SetKind(int value)
		{
				// The cache is dropped on any differing value, even when the range check below
				// then rejects it and kind stays as it was.
				if (this.kind != value)
				{
						this.curve = null;
				}
				if ((value > -9 && value < 9) || value == 99)
				{
						this.kind = value;
				}
		}

		public static void ResetProfiles()
		{
				KernelSettings.profiles.Clear();
				// Entries are copied by reference, so live and default entries share the same
				// arrays.
				foreach (KeyValuePair<int, float[]> entry in KernelSettings.defaultProfiles)
				{
						KernelSettings.profiles.Add(entry.Key, entry.Value);
				}
		}

		public static void RegisterProfile(int kind, float[] profile)
		{
				// Kind 99 is left alone; otherwise registering -3 sets both entries 3 and -3 to
				// the same array.
				if (kind != 99)
				{
						kind = Math.Abs(kind);
						KernelSettings.profiles[kind] = profile;
						KernelSettings.profiles[-kind] = profile;
				}
		}

		public static float[] GetProfile(int kind)
		{
				return KernelSettings.profiles[kind];
		}

		public static void RestoreProfile(int kind)
		{
				if (kind != 99)
				{
						kind = Math.Abs(kind);
						// Both signs are read from the default table, so each must exist there or
						// the dictionary throws KeyNotFoundException.
						KernelSettings.profiles[kind] = KernelSettings.defaultProfiles[kind];
						KernelSettings.profiles[-kind] = KernelSettings.defaultProfiles[-kind];
				}
		}

		public float[] BuildCurve(float first, float second)
		{
				if (this.curve == null)
				{
						// A kind with no entry throws KeyNotFoundException; a null entry is
						// replaced below by a one-element zero array.
						float[] array = KernelSettings.profiles[this.kind];
						if (array == null)
						{
								array = new float[1];
						}
						this.curve = PageGeometry.ScaleArrayByPercent(array, this.strength, this.isSmooth, first, second);
				}
				return this.curve;
		}

		public int GetTag()
		{
				return this.tag;
		}

		public void SetTag(int value)
		{
				this.tag = value;
		}

		public object Clone()
		{
				// The tag is not carried over, and the copy shares the same curve array as the
				// original.
				KernelSettings copy = new KernelSettings();
				copy.kind = this.kind;
				copy.strength = this.strength;
				copy.isSmooth = this.isSmooth;
				copy.SetCurve(this.curve);
				return copy;
		}
}
