/// <summary>
/// Lists supported table formats; each member's value equals the number in its name.
/// </summary>
internal enum CmapFormat
{
	Format0 = 0,
	Format2 = 2,
	Format4 = 4,
	Format6 = 6,
	Format8 = 8,
	Format10 = 10,
	Format12 = 12,
	Format13 = 13,
	Format14 = 14
}
