// The rules that the jobs rest on, related cases grouped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Windows.Forms;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;
using 上市公司公告搜索;

public class RuleTests : FormTest
{
    static List<string> Words(params string[] words)
    {
        return words.ToList();
    }

    bool Is(string method, params object[] args)
    {
        return (bool)Call(method, args);
    }

    [Fact]
    public void KeywordsNeedEveryIncludedWordAndNoExcludedOne()
    {
        // Every included word must be in the title and no excluded one; empty lists let any title
        // through, and a difference in letter case fails.
        Assert.True(Is("MatchesKeywords", "2016年年报", Words("年报", "2016"), Words("摘要")));
        Assert.False(Is("MatchesKeywords", "2016年年报", Words("年报", "季报"), Words()));
        Assert.False(Is("MatchesKeywords", "2016年年报摘要", Words("年报"), Words("摘要")));
        Assert.True(Is("MatchesKeywords", "anything", Words(), Words()));
        Assert.False(Is("MatchesKeywords", "Annual", Words("annual"), Words()));
    }

    [Fact]
    public void CodeAndKeywordBoxesMakeTheConditions()
    {
        Assert.True(Is("MatchesCode", "600000"));
        // Commas and spaces both split the codes, and a code must match one whole entry: 00000 is
        // part of each listed code yet fails.
        Get<TextBox>("companyCodesBox").Text = "000001,000002 600000";
        Assert.True(Is("MatchesCode", "000002"));
        Assert.True(Is("MatchesCode", "600000"));
        Assert.False(Is("MatchesCode", "00000"));

        List<TextBox> boxes = Get<List<TextBox>>("keywordBoxes");
        Assert.True(Is("MatchesTitle", "决议"));
        // Each filled box is a separate condition; in box 2 the double space is harmless and -摘要
        // is an excluded word.
        boxes[2].Text = "年报  -摘要";
        boxes[5].Text = "季报";
        // A title passes if any filled box matches it: 2016年报 meets box 2, 一季报 meets box 5, and 决议
        // meets neither.
        Assert.True(Is("MatchesTitle", "2016年报"));
        Assert.False(Is("MatchesTitle", "年报摘要"));
        Assert.True(Is("MatchesTitle", "一季报"));
        Assert.False(Is("MatchesTitle", "决议"));

        // The address carries the title percent-encoded as UTF-8, and the boxes are still matched
        // against it.
        Assert.True(Is("MatchesUrl", "http://host/a?t=" + HttpUtility.UrlEncode(Encoding.UTF8.GetBytes("一季报"))));
        Assert.False(Is("MatchesUrl", "http://host/a?t=" + HttpUtility.UrlEncode(Encoding.UTF8.GetBytes("决议"))));
    }

    [Fact]
    public void AllTypesNeedsCodeAndTextEitherNeedsOne()
    {
        Get<TextBox>("companyCodesBox").Text = "000001";
        Get<List<TextBox>>("keywordBoxes")[0].Text = "年报";
        HunteeInfo code = new HunteeInfo("2017-03-01", "000001", "决议", "u");
        HunteeInfo text = new HunteeInfo("2017-03-01", "000002", "年报", "u");
        HunteeInfo both = new HunteeInfo("2017-03-01", "000001", "年报", "u");
        HunteeInfo neither = new HunteeInfo("2017-03-01", "000002", "决议", "u");

        // All types needs both the code and the title, any type either one; an item with neither
        // is dropped in both modes.
        Assert.Equal(new[] { false, false, true, false }, new[] { code, text, both, neither }.Select(i => Is("ShouldKeepItem", i)));
        Get<RadioButton>("radioAnyType").Checked = true;
        Assert.Equal(new[] { true, true, true, false }, new[] { code, text, both, neither }.Select(i => Is("ShouldKeepItem", i)));

        // The day-pages search matches the keywords in the address, not the title.
        Get<RadioButton>("radioAllTypes").Checked = true;
        Get<RadioButton>("bodyMismatchRadio").Checked = true;
        // Here both, kept above by its title, fails because its address holds no keyword, while an
        // encoded keyword in the address passes.
        Assert.False(Is("ShouldKeepItem", both));
        Assert.True(Is("ShouldKeepItem", new HunteeInfo("2017-03-01", "000001", "x", "u?" + HttpUtility.UrlEncode(Encoding.UTF8.GetBytes("年报")))));
    }

    [Fact]
    public void StoredItemsUpToTheStoredDateAreSeenOnlyInTheNewOnlyMode()
    {
        HunteeInfo item = new HunteeInfo("2017-03-01", "000001", "年报", "u");
        Get<List<string>>("titleModeSavedEntries").Add(item.ToString());
        Set("titleModeSavedDate", new DateTime(2017, 3, 1));
        Assert.False(Is("IsAlreadySaved", item));

        Get<RadioButton>("listingRadio").Checked = true;
        Assert.True(Is("IsAlreadySaved", item));
        Assert.False(Is("ShouldKeepItem", item));
        // A seen item must match the stored line exactly; another date or another address makes it
        // new.
        Assert.False(Is("IsAlreadySaved", new HunteeInfo("2017-03-02", "000001", "年报", "u")));
        Assert.False(Is("IsAlreadySaved", new HunteeInfo("2017-03-01", "000001", "年报", "v")));

        Get<RadioButton>("bodyMismatchRadio").Checked = true;
        // The day-pages search checks its own list and date: the entry counts only once that date
        // is set, here to the item's day.
        Assert.False(Is("IsAlreadySaved", item));
        Get<List<string>>("urlModeSavedEntries").Add(item.ToString());
        Assert.False(Is("IsAlreadySaved", item));
        Set("urlModeSavedDate", new DateTime(2017, 3, 1));
        Assert.True(Is("IsAlreadySaved", item));
    }

    [Fact]
    public void ResultsFilesHoldTheHeaderDayAndAreReadBack()
    {
        HunteeInfo first = new HunteeInfo("2017-03-01", "000001", "年报", "u1");
        List<HunteeInfo> results = new List<HunteeInfo> { first, new HunteeInfo("2017-03-02", "000002", "年报", "u2") };
        Call("WriteResultsFile", "none", "", results, DateTime.MinValue, Words("stored"));
        // An empty header day writes no file.
        Assert.False(File.Exists("none"));

        Call("WriteResultsFile", "other", "2017-03-01", results, new DateTime(2017, 2, 1), Words("stored"));
        // When the header day differs from the stored date, the stored lines are dropped and only
        // items of the header day follow it.
        Assert.Equal(new[] { "2017-03-01", first.ToString() }, File.ReadAllLines("other"));
        Call("WriteResultsFile", "same", "2017-03-01", results, new DateTime(2017, 3, 1), Words(" stored", "stored"));
        // When the days are equal the stored lines are appended after the items as they are,
        // leading space included.
        Assert.Equal(new[] { "2017-03-01", first.ToString(), " stored", "stored" }, File.ReadAllLines("same"));

        object[] args = { "same", Words("old"), DateTime.MinValue };
        Assert.True(Is("TryReadEntries", args));
        // Reading back replaces the list's contents and gives the date from the first line; of the
        // two stored lines only one stored line returns.
        Assert.Equal(new[] { first.ToString(), "stored" }, (List<string>)args[1]);
        Assert.Equal(new DateTime(2017, 3, 1), args[2]);

        File.WriteAllText("bad", "not a date\nline\n");
        args = new object[] { "bad", Words("old"), DateTime.MinValue };
        // A first line that is not a date fails and empties the list; a missing file fails and
        // leaves the list as it was.
        Assert.False(Is("TryReadEntries", args));
        Assert.Empty((List<string>)args[1]);
        args = new object[] { "missing", Words("old"), DateTime.MinValue };
        Assert.False(Is("TryReadEntries", args));
        Assert.Equal(new[] { "old" }, (List<string>)args[1]);
    }

    [Fact]
    public void BadSettingsLineIsCopiedAsideAndWhatWasReadKept()
    {
        File.WriteAllText("bad.txt", "False\n\n000009\nnot a flag\nFalse\n");
        Get<CheckBox>("reportAfterSearchCheckBox").Checked = true;
        Get<List<TextBox>>("keywordBoxes")[0].Text = "年报";
        Call("LoadSettings", "bad.txt");
        // The fourth line is not a flag: the values read before it stay set, the report box keeps
        // its earlier value, keyword box 0 comes back empty, and the file is copied aside under a
        // name built around its own.
        Assert.False(Get<bool>("showAgreement"));
        Assert.Equal("000009", Get<TextBox>("companyCodesBox").Text);
        Assert.True(Get<RadioButton>("bodyMatchRadio").Checked);
        Assert.True(Get<CheckBox>("reportAfterSearchCheckBox").Checked);
        Assert.Equal("", Get<List<TextBox>>("keywordBoxes")[0].Text);
        Assert.True(File.Exists("684868546848bad.txt6888"));
    }

    [Fact]
    public void PagesWithoutACountAreOnePageOrNone()
    {
        // With no count in the page, the page counts fall back to 1 and the item count to 0; a
        // totalpages field gives its number.
        Assert.Equal(1, Call("ParseTotalPages", "<html></html>"));
        Assert.Equal(36, Call("ParseTotalPages", "{totalpages:36,"));
        Assert.Equal(1, Call("ParsePageCount", "<html></html>"));
        Assert.Equal(0, Call("ParseTotalCount", "<html></html>"));
    }

    [Fact]
    public void EarliestDateIsKept()
    {
        // The earliest date starts empty and is passed by reference, so the first date replaces it
        // and later ones only if they are earlier.
        string earliest = "";
        foreach (string date in new[] { "2017-03-02", "2017-03-01", "2017-03-05" })
        {
            object[] args = { new HunteeInfo(date, "000001", "t", "u"), earliest };
            Call("UpdateEarliestDate", args);
            earliest = (string)args[1];
        }
        Assert.Equal("2017-03-01", earliest);
    }

    [Fact]
    public void ReportOrderIsByDateThenCode()
    {
        List<HunteeInfo> list = new List<HunteeInfo>
        {
            new HunteeInfo("2017-03-02", "000001", "a", "u"),
            new HunteeInfo("2017-03-01", "000002", "b", "u"),
            new HunteeInfo("2017-03-01", "000001", "c/d", "u"),
        };
        // Sorting uses CompareTo: the two March 1 items come first, ordered by code, then March 2.
        list.Sort();
        Assert.Equal(new[] { "c/d", "b", "a" }, list.Select(i => i.title));
        Assert.Equal(-1, list[0].GetFileName().IndexOfAny(Path.GetInvalidFileNameChars()));
    }

    [Fact]
    public void PdfTextHasEachPagesLinesThenItsMarker()
    {
        PdfDocumentBuilder builder = new PdfDocumentBuilder();
        PdfDocumentBuilder.AddedFont font = builder.AddStandard14Font(Standard14Font.Helvetica);
        string[][] pages = { new[] { "First line", "Second line" }, new[] { "Third line" } };
        foreach (string[] lines in pages)
        {
            PdfPageBuilder page = builder.AddPage(PageSize.A4);
            for (int i = 0; i < lines.Length; i++)
                page.AddText(lines[i], 12, new PdfPoint(50, 700 - 20 * i), font);
        }
        File.WriteAllBytes("two.pdf", builder.Build());

        string text = (string)Call("ExtractPdfText", "two.pdf");
        // Each page gives its lines, an empty line and a marker line that differs per page, and
        // the text ends in a newline.
        Assert.Equal(new[] { "First line", "Second line", "", "793417958", "Third line", "", "793427958", "" },
            text.Split('\n').Select(l => l.TrimEnd('\r')));
    }
}
