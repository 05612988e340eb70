/*
 * Builds request paths from format strings and hands them to a bqy api for reading, querying and
 * storing records. The constructor captures id once from api.aqvq().esfk(), and it goes first into
 * every path. GetById, FindById and UpdateById format id with a numeric argument, and FindById and
 * UpdateById share one format. Query joins the sources, may replace the account based on the
 * viewer mode, and formats seven values.
 */
using System;
using System.Collections.Generic;

internal class RecordRepository
{
    private readonly bqy api;
    private readonly string id;

    public RecordRepository(bqy api)
    {
        this.api = api;
        id = api.aqvq().esfk();
    }

    public rcz GetById(long size)
    {
        return api.aqvz(string.Format(StringDecoder.cnxq(-1297632469), id, size));
    }

    public znv Query(string account, List<string> sources, int? startPage, int? countPages, string ViewerMode, string embedFonts)
    {
        string source = this.JoinSources(sources);
        // A null ViewerMode throws here. The prefix checks below compare against the lower-cased
        // mode.
        string lowerVM = ViewerMode.ToLower();

        // The first matching prefix wins and sets account to that prefix; if none matches, the
        // caller's account is kept.
        if (lowerVM.StartsWith(StringDecoder.cnxq(-1297632510)))
        {
            account = StringDecoder.cnxq(-1297632510);
        }
        else if (lowerVM.StartsWith(StringDecoder.cnxq(-1297632489)))
        {
            account = StringDecoder.cnxq(-1297632489);
        }
        else if (lowerVM.StartsWith(StringDecoder.cnxq(-1297625876)))
        {
            account = StringDecoder.cnxq(-1297625876);
        }
        else if (lowerVM.StartsWith(StringDecoder.cnxq(-1297625915)))
        {
            account = StringDecoder.cnxq(-1297625915);
        }
        else if (lowerVM.StartsWith(StringDecoder.cnxq(-1297244517)))
        {
            account = StringDecoder.cnxq(-1297244517);
        }

        return api.aqwa(string.Format(StringDecoder.cnxq(-1297625894), new object[] { id, account, source, startPage, countPages, ViewerMode, embedFonts }));
    }

    private string JoinSources(List<string> sources)
    {
        RecordRepository.ValueJoiner joiner = new RecordRepository.ValueJoiner();
        joiner.text = string.Empty;

        // A null list yields an empty string.
        if (sources != null) sources.ForEach(joiner.Append);
        return joiner.text;
    }

    public void UpdateById(long size, aado file)
    {
        api.aqvy(string.Format(StringDecoder.cnxq(-1297626047), id, size), file);
    }

    public aado FindById(long size)
    {
        return api.aqwb(string.Format(StringDecoder.cnxq(-1297626047), id, size));
    }

    private sealed class ValueJoiner
    {
        public string text;

        internal void Append(string source)
        {
            // A separator is added only after text is non-empty, so ["a", "b"] gives a, separator,
            // b, while ["", "b"] gives just b.
            if (!string.IsNullOrEmpty(text)) text += StringDecoder.cnxq(-1297632477);
            text += source;
        }
    }
}
