// One test a job of the program, each starting where the user starts it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using 上市公司公告搜索;

/// <summary>
/// Each test gets its own empty folder, a new form and a cleared dialog list from FormTest, so
/// files and messages from one test do not carry into the next.
/// </summary>
public class JobTests : FormTest
{
    static readonly DateTime March1 = new DateTime(2017, 3, 1);
    const string TrialMessage = "654665706596";

    /// <summary>
    /// Sets both pickers and calls the search button's handler directly on the test's thread; the
    /// tests read the requests and dialogs as soon as it returns.
    /// </summary>
    void Search(DateTime start, DateTime end)
    {
        Get<DateTimePicker>("startDatePicker").Value = start;
        Get<DateTimePicker>("endDatePicker").Value = end;
        Click("SearchButtonClick");
    }

    [Fact]
    public void StartShowsTheWindowUnregisteredAfterTheAgreement()
    {
        // Showing the form runs its load, which opens FormAgree; the harness clicks its OK button
        // and records the dialog by its type name.
        Form.Show();
        Assert.True(Form.Visible);
        Assert.Contains("FormAgree", Shown());
        Assert.False(Get<bool>("isFullRange"));
        Assert.Equal("3152", Get<Label>("errorLabel").Text);
        Assert.False(string.IsNullOrEmpty(Get<string>("hashedMachineId")));
    }

    [Fact]
    public void FailedCodeMapLoadShowsItsMessageAndSetsDataLoaded()
    {
        // The base constructor already waited on this flag; the load's request failed at the
        // closed proxy port, yet the flag is set while fetchCompleted stays false.
        Assert.True(Get<bool>("dataLoaded"));
        Assert.False(Get<bool>("fetchCompleted"));
        Assert.Contains("2804", Shown());
    }

    [Fact]
    public void TitleSearchWalksEveryDayWithBothSearches()
    {
        using (PageServer server = new PageServer())
        {
            // March 1 to March 3 is three days, end day included, so six requests: each day a GET
            // and then a POST, days in order.
            Search(March1, March1.AddDays(2));
            Assert.Equal(new[] { "GET 2017-03-01", "POST 2017-03-01", "GET 2017-03-02", "POST 2017-03-02", "GET 2017-03-03", "POST 2017-03-03" }, server.Days());
            // This message follows the search when the report box is unticked; the last test
            // checks it is missing when the report runs instead.
            Assert.Contains("5474", Shown());
        }
    }

    [Fact]
    public void TitleSearchEndsInItsErrorWhenTheSiteIsUnreachable()
    {
        Search(March1, March1.AddDays(2));
        // No PageServer is started, so requests go to FormTest's closed port; the message is
        // joined from several pieces, so only its start and end are fixed.
        Assert.Contains(Shown(), m => m.StartsWith("672428506528" + "5536" + "32129993230") && m.EndsWith("5548"));
        Assert.Equal("5580", Form.Text);
    }

    [Fact]
    public void DayPageSearchEndsInItsError()
    {
        Get<RadioButton>("bodyMismatchRadio").Checked = true;
        Search(March1, March1.AddDays(2));
        Assert.Contains(Shown(), m => m.StartsWith("667028506702" + "533815344" + "5536" + "32129993230"));
        Assert.Equal("5580", Form.Text);
    }

    [Fact]
    public void NewSinceSavedNeedsTheDataFileAndStartsAtItsDate()
    {
        // This mode needs the data file; with none yet in the folder it stops with its own message
        // and a title other than the failed-request one.
        Get<RadioButton>("listingRadio").Checked = true;
        Search(March1, March1);
        Assert.Contains("5372", Shown());
        Assert.Equal("11112", Form.Text);

        File.WriteAllText("5766898", "2017-03-29\n");
        using (PageServer server = new PageServer())
        {
            Search(March1, March1);
            // The start comes from the file's date, not the picker: March 29 and 30 are searched,
            // then the unregistered trial stop ends the walk, as the next test shows.
            Assert.Equal(new[] { "GET 2017-03-29", "POST 2017-03-29", "GET 2017-03-30", "POST 2017-03-30" }, server.Days());
            Assert.Contains(TrialMessage, Shown());
        }
    }

    [Fact]
    public void TrialStopsAnUnregisteredSearchAfterItsLastDay()
    {
        using (PageServer server = new PageServer())
        {
            // Both days lie after the trial's last day for an unregistered user, so nothing is
            // requested and the trial message and a second message are shown.
            Search(new DateTime(2017, 3, 31), new DateTime(2017, 4, 1));
            Assert.Empty(server.Requests);
            Assert.Contains(TrialMessage, Shown());
            Assert.Contains(Shown(), m => m.StartsWith("651628506528" + "5536"));

            // With the flag on, the same two days are searched, a GET and a POST each, four
            // requests in all.
            Set("isFullRange", true);
            Search(new DateTime(2017, 3, 31), new DateTime(2017, 4, 1));
            Assert.Equal(4, server.Requests.Length);
        }
    }

    [Fact]
    public void KeepsOrDropsEachItemByCodesAndKeywords()
    {
        Get<TextBox>("companyCodesBox").Text = "000001, 000002";
        Get<List<TextBox>>("keywordBoxes")[0].Text = "年报 -摘要";
        string[] titles = { "年报", "年报摘要", "季报" };
        // In the default all-types mode an item needs a listed code and a title passing the box:
        // of these six only 000001 with 年报 is kept, since 年报摘要 holds the excluded word.
        foreach (string code in new[] { "000001", "000003" })
            foreach (string title in titles)
                Call("ProcessItem", new HunteeInfo("2017-03-01", code, title, "u"));
        // In any-type mode the code or the title is enough, so for 000003, outside the list, only
        // the plain 年报 title passes; each kept item also adds one panel control.
        Get<RadioButton>("radioAnyType").Checked = true;
        foreach (string title in titles)
            Call("ProcessItem", new HunteeInfo("2017-03-02", "000003", title, "u"));

        string[] kept = Get<List<HunteeInfo>>("titleModeResults").Select(i => i.date + " " + i.code + " " + i.title).ToArray();
        Assert.Equal(new[] { "2017-03-01 000001 年报", "2017-03-02 000003 年报" }, kept);
        Assert.Equal(2, Get<FlowLayoutPanel>("resultsPanel").Controls.Count);
    }

    [Fact]
    public void StopButtonEndsTheSearchLoops()
    {
        // Shown so the stop button can be clicked; PerformClick does nothing on a button that
        // cannot be selected.
        Form.Show();
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 1 };
        // The tick runs only when the form's thread handles messages during the search, so the
        // click lands while the 31-day walk is under way.
        timer.Tick += delegate { timer.Stop(); Get<Button>("cancelButton").PerformClick(); };
        timer.Start();
        Search(March1, March1.AddDays(30));
        Assert.True(Get<bool>("cancelRequested"));
        Assert.Contains("6764", Shown());
        Assert.Equal("5490", Form.Text);
    }

    [Fact]
    public void SavesTheNewestResultsForTheNextSearch()
    {
        // With nothing found yet the save only shows a message and writes no file.
        Click("OnSaveResultsClicked");
        Assert.Contains("6934", Shown());
        Assert.False(File.Exists("5766898"));

        HunteeInfo first = new HunteeInfo("2017-03-01", "000001", "年报", "u1");
        // The later item goes in first, so the header is shown to be the earliest kept date, not
        // the first item's, and only that day's items follow it.
        Call("ProcessItem", new HunteeInfo("2017-03-02", "000002", "年报", "u2"));
        Call("ProcessItem", first);
        Click("OnSaveResultsClicked");
        Assert.Contains("6954", Shown());
        Assert.Equal(new[] { "2017-03-01", first.ToString() }, File.ReadAllLines("5766898"));
        Assert.False(File.Exists("5766914"));

        // Reading the file back sets the stored date, and in the new-only mode the saved item then
        // counts as already seen.
        Assert.True((bool)Call("TryLoadSavedEntries"));
        Assert.Equal(March1, Get<DateTime>("titleModeSavedDate"));
        Get<RadioButton>("listingRadio").Checked = true;
        Assert.True((bool)Call("IsAlreadySaved", first));
    }

    [Fact]
    public void ReportNeedsResultsAndPassesOnAFailedTextSave()
    {
        Click("OnReportClicked");
        Assert.Contains("6978", Shown());
        Assert.Empty(Directory.GetFileSystemEntries("."));

        // The download's retry and its failure record rest on a failed save being reported.
        Assert.ThrowsAny<IOException>(() => Call("SaveTextToFile", "text", Path.Combine("missing", "a.txt"), "u"));
    }

    [Fact]
    public void SettingsSavedToAFileAreAllRestored()
    {
        // Box 3's text is saved and comes back in box 1: the file keeps only the filled keyword
        // boxes, in order, and the boxes after them are cleared on load.
        List<TextBox> boxes = Get<List<TextBox>>("keywordBoxes");
        Set("showAgreement", false);
        Get<TextBox>("companyCodesBox").Text = "000001 000002";
        Get<RadioButton>("radioAnyType").Checked = true;
        Get<RadioButton>("bodyMismatchRadio").Checked = true;
        Get<RadioButton>("listingRadio").Checked = true;
        Get<CheckBox>("reportAfterSearchCheckBox").Checked = true;
        Get<CheckBox>("autoSaveCheckBox").Checked = true;
        boxes[0].Text = "年报 -摘要";
        boxes[3].Text = "季报";
        Call("SaveSettings", "saved.txt");

        // Every value is changed away from what was saved, so each assert below shows a restored
        // value, not a leftover one.
        Set("showAgreement", true);
        Get<TextBox>("companyCodesBox").Text = "";
        Get<RadioButton>("radioAllTypes").Checked = true;
        Get<RadioButton>("bodyMatchRadio").Checked = true;
        Get<RadioButton>("pickedRangeRadio").Checked = true;
        Get<CheckBox>("reportAfterSearchCheckBox").Checked = false;
        Get<CheckBox>("autoSaveCheckBox").Checked = false;
        Call("LoadSettings", "saved.txt");

        Assert.False(Get<bool>("showAgreement"));
        Assert.Equal("000001 000002", Get<TextBox>("companyCodesBox").Text);
        Assert.True(Get<RadioButton>("radioAnyType").Checked && !Get<RadioButton>("radioAllTypes").Checked);
        Assert.True(Get<RadioButton>("bodyMismatchRadio").Checked && !Get<RadioButton>("bodyMatchRadio").Checked);
        Assert.True(Get<RadioButton>("listingRadio").Checked && !Get<RadioButton>("pickedRangeRadio").Checked);
        Assert.True(Get<CheckBox>("reportAfterSearchCheckBox").Checked);
        Assert.True(Get<CheckBox>("autoSaveCheckBox").Checked);
        Assert.Equal(new[] { "年报 -摘要", "季报", "" }, boxes.Take(3).Select(b => b.Text));
    }

    [Fact]
    public void WrongRegistrationCodeStaysUnregistered()
    {
        Form.Show();
        Get<TextBox>("keywordsTextBox").Text = "wrong";
        Click("OpenResultFile");
        // A wrong code leaves registration off, the box unmasked and the settings file that
        // closing writes unwritten.
        Assert.False(Get<bool>("isFullRange"));
        Assert.Equal('\0', Get<TextBox>("keywordsTextBox").PasswordChar);
        Assert.False(File.Exists("604"));
    }

    [Fact]
    public void ClosingWritesTheMissingDefaultSettingsFile()
    {
        Form.Show();
        Get<TextBox>("companyCodesBox").Text = "000001";
        // Closing runs HandleFormClosing, which writes the settings file when it is missing; its
        // third line holds the company codes. An existing file is left as it is.
        Form.Close();
        Assert.Equal("000001", File.ReadAllLines("604")[2]);

        File.WriteAllText("604", "kept");
        Call("HandleFormClosing", this, new FormClosingEventArgs(CloseReason.UserClosing, false));
        Assert.Equal("kept", File.ReadAllText("604"));
    }

    [Fact]
    public void ReportRunsRightAfterTheSearchWhenTicked()
    {
        Get<CheckBox>("reportAfterSearchCheckBox").Checked = true;
        // The start is after the end, so no day is searched; the report then finds no results and
        // shows its message in place of the search's closing one.
        Search(March1.AddDays(1), March1);
        Assert.Contains("6978", Shown());
        Assert.DoesNotContain("5474", Shown());
    }
}
