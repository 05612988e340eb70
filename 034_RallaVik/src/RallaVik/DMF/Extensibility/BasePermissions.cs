/*
 * A 64-bit flag set of permissions: values combine with bitwise OR and are tested by masking, and
 * every named member except the two masks is a single bit.
 */
using System;
using System.Runtime.InteropServices;

namespace RallaVik.DMF.Extensibility;

[Flags]
[Guid("1A802A6D-3F1F-47D8-BB68-0C5D011D9C69")]
[TypeIdentifier("58ec1461-2129-4db5-8690-9b4d2f63a537", "RallaVik.DMF.Extensibility.BasePermissions")]
public enum BasePermissions : ulong
{
	/// <summary>
	/// Zero, so `HasFlag(EmptyMask)` is true for any value and masking with it always gives zero.
	/// </summary>
	EmptyMask = 0uL,
	ViewListItems = 1uL,
	AddListItems = 2uL,
	EditListItems = 4uL,
	DeleteListItems = 8uL,
	ApproveItems = 0x10,
	OpenItems = 0x20,
	ViewVersions = 0x40,
	DeleteVersions = 0x80,
	CancelCheckout = 0x100,
	ManagePersonalViews = 0x200,
	ManageLists = 0x800,
	ViewFormPages = 0x1000,
	AnonymousSearchAccessList = 0x2000,
	Open = 0x10000,
	ViewPages = 0x20000,
	AddAndCustomizePages = 0x40000,
	ApplyThemeAndBorder = 0x80000,
	ApplyStyleSheets = 0x100000,
	ViewUsageData = 0x200000,
	CreateSSCSite = 0x400000,
	ManageSubwebs = 0x800000,
	CreateGroups = 0x1000000,
	ManagePermissions = 0x2000000,
	BrowseDirectories = 0x4000000,
	BrowseUserInfo = 0x8000000,
	AddDelPrivateWebParts = 0x10000000,
	UpdatePersonalWebParts = 0x20000000,
	ManageWeb = 0x40000000,
	AnonymousSearchAccessWebLists = 0x80000000,
	/// <summary>
	/// The bits jump from 31 (0x80000000) to 36, so bits 32–35 have no name; the `ulong` base is
	/// what lets these high bits fit.
	/// </summary>
	UseClientIntegration = 0x1000000000,
	UseRemoteAPIs = 0x2000000000,
	ManageAlerts = 0x4000000000,
	CreateAlerts = 0x8000000000,
	EditMyUserInfo = 0x10000000000,
	/// <summary>
	/// Bit 62; `FullMask` sets bits 0–62, covering every member and the unnamed gaps, but leaves
	/// bit 63 clear.
	/// </summary>
	EnumeratePermissions = 0x4000000000000000,
	FullMask = 0x7FFFFFFFFFFFFFFFL
}
