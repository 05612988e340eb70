/// <summary>
/// Adapts an IndexProvider to an IndexMapper. Each single lookup first passes the index, or the
/// index and subIndex, through provider.ncp, then maps the result with mapper.ysu, yss or yst.
/// MapIndices and MapScales rewrite values in place: elements 1 and 2 go through the mapper, the
/// whole array goes through provider.ncp, and those two elements are then mapped again with ysu or
/// ysr. The array therefore needs at least three elements.
/// </summary>
internal sealed class IndexAdapter : Accessor
{
private readonly IndexMapper mapper;
private readonly IndexProvider provider;

internal IndexAdapter(IndexMapper mapper, IndexProvider provider)
{
this.mapper = mapper;
this.provider = provider;
}

public int GetIndex(int index)
{
return mapper.ysu(provider.ncp(index));
}

public double GetScale(int index)
{
return mapper.yss(provider.ncp(index));
}

public double GetOffset(int index)
{
return mapper.yst(provider.ncp(index));
}

public int GetIndex(int index, int subIndex)
{
return mapper.ysu(provider.ncp(index, subIndex));
}

public double GetScale(int index, int subIndex)
{
return mapper.yss(provider.ncp(index, subIndex));
}

public double GetOffset(int index, int subIndex)
{
return mapper.yst(provider.ncp(index, subIndex));
}

public void MapIndices(int[] values)
{
values[1] = mapper.ysq(values[1]);
values[2] = mapper.ysq(values[2]);
provider.ncp(values);
values[1] = mapper.ysu(values[1]);
values[2] = mapper.ysu(values[2]);
}

public void MapScales(int[] values)
{
values[1] = mapper.ysp(values[1]);
values[2] = mapper.ysp(values[2]);
provider.ncp(values);
values[1] = mapper.ysr(values[1]);
values[2] = mapper.ysr(values[2]);
}
}
