/*
 * Plain holder of sub-entries, flags and three indexes; the three indexes start at -1, and Entries
 * stays null until it is assigned.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Windows;
using System.Collections.Concurrent;

internal sealed class LayoutEntry {
	internal List<SubEntry> Entries;

	internal ushort Flags;

	internal int PrimaryIndex = -1;

	internal int SecondaryIndex = -1;

	internal int TertiaryIndex = -1;

	public LayoutEntry() {
	}
}
