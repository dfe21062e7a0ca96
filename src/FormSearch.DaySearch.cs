/*
 * Runs a day-by-day announcement search over a date range and feeds each result to ProcessItem.
 * SearchButtonClick locks the UI and clears the result state, then RunSearch picks how the range
 * is walked. For each day, FetchPages calls DownloadPage page by page; DownloadPage retries the
 * download, reads the page count and hands the page to ParseDayPage, which splits it into items
 * for ParseDayAnnouncement. All loops poll the shared cancelRequested flag, and this.Text carries
 * progress that nested calls extend and restore.
 */
using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

namespace 上市公司公告搜索
{
    public partial class FormSearch : Form
    {
        //开始搜索
        private void SearchButtonClick(object sender, EventArgs e)
        {
            DateTime begin = startDatePicker.Value;
            DateTime end = endDatePicker.Value;
            string strMsg;
            if (listingRadio.Checked)
            {
                if (!TryLoadSavedEntries())
                {
                    MessageBox.Show(ResourceHost.StringLookup.GetString(5372));
                    return;
                }
                // In listing mode the picker dates are ignored. The start comes from
                // titleModeSavedDate or urlModeSavedDate, depending on the match mode.
                if (bodyMatchRadio.Checked)
                {
                    begin = titleModeSavedDate;
                }
                else
                {
                    begin = urlModeSavedDate;
                }
                DateTime now = DateTime.Now;
                // Adding a day lets the `day < end` loop in SearchEachDay still visit today.
                end = now.AddDays(1);
                listingRadio.Text = begin.ToString(ResourceHost.StringLookup.GetString(2850)) + ResourceHost.StringLookup.GetString(5414);
            }

            // Controls stay locked for the whole run because DownloadPage pumps messages with
            // Application.DoEvents, so a second click could otherwise start a nested search; only
            // cancelButton stays usable.
            searchButton.Enabled = false;
            reportButton.Enabled = false;
            saveResultsButton.Enabled = false;
            cancelButton.Enabled = true;
            bodyMatchRadio.Enabled = false;
            bodyMismatchRadio.Enabled = false;
            this.Text = ResourceHost.StringLookup.GetString(5462);
            resultsPanel.Controls.Clear();
            // Clearing the flag and both result sets first means each search starts empty and an
            // earlier cancel does not stop it at once.
            cancelRequested = false;
            titleModeResults.Clear();
            urlModeResults.Clear();
            titleModeEarliestDate = "";
            urlModeEarliestDate = "";
            strMsg = "";
            try
            {
                RunSearch(begin, end);
                strMsg = ResourceHost.StringLookup.GetString(5474);
                this.Text = ResourceHost.StringLookup.GetString(5490);
            }
            catch (Exception ex)
            {
                // At this point this.Text still holds the progress text of the day and page being
                // fetched, so the message shows where the search stopped.
                strMsg = this.Text + ResourceHost.StringLookup.GetString(5536) + ex.Message + ResourceHost.StringLookup.GetString(5548);
                this.Text = ResourceHost.StringLookup.GetString(5580);
            }
            searchButton.Enabled = true;
            reportButton.Enabled = true;
            saveResultsButton.Enabled = true;
            cancelButton.Enabled = false;
            bodyMatchRadio.Enabled = true;
            bodyMismatchRadio.Enabled = true;
            listingRadio.Text = ResourceHost.StringLookup.GetString(5634);
            // When reportAfterSearchCheckBox is checked, the report is written instead of showing
            // the result message.
            if (reportAfterSearchCheckBox.Checked)
            {
                // The report replaces the message box whether the search succeeded or threw, so
                // strMsg is not shown on this path.
                OnReportClicked(null, null);
                return;
            }
            MessageBox.Show(strMsg);
        }

        //按搜索方式处理时间段
        private void RunSearch(DateTime begin, DateTime end)
        {
            // Either way the range runs from begin up to, but not including, end.
            if (bodyMatchRadio.Checked)
            {
                SearchEachDayInBothLists(begin, end);
            }
            else
            {
                SearchEachDay(begin, end);
            }
        }

        //获取总页数
        private int ParsePageCount(string content)
        {
            Match match = new Regex(ResourceHost.StringLookup.GetString(5686)).Match(content);
            // A missing match or a non-numeric group leaves the count at 1, so the caller treats
            // the day as a single page.
            int pageCount = 1;
            try
            {
                pageCount = int.Parse(match.Groups[1].Value);
            }
            catch
            {
            }
            return pageCount;
        }

        //下载某一天的某一页
        private int DownloadPage(DateTime day, int page)
        {
            string content = "";
            string err = "";
            // Failed downloads are retried up to this many times; success breaks out early and
            // leaves err empty.
            int maxTimes = 1000;
            for (int times = 0; times < maxTimes; times++)
            {
                bool ok = true;
                try
                {
                    string sUrl = string.Concat(new object[] { ResourceHost.StringLookup.GetString(5734), page, ResourceHost.StringLookup.GetString(5928), day.ToString(ResourceHost.StringLookup.GetString(2850)) });
                    using (WebClient wClient = new WebClient())
                    {
                        // Once downloadSucceeded is set, Proxy is set to null so the request goes
                        // out without a proxy.
                        if (downloadSucceeded)
                        {
                            wClient.Proxy = null;
                        }
                        content = wClient.DownloadString(sUrl);
                    }
                    ok = true;
                    err = "";
                }
                catch (Exception ex)
                {
                    ok = false;
                    err = string.Concat(new object[] { ResourceHost.StringLookup.GetString(3212), times, ResourceHost.StringLookup.GetString(3230), ex.ToString() });
                }
                if (ok)
                {
                    break;
                }
                // Between failed attempts the UI gets to process input, so a cancel click can end
                // the retries; the method then returns 0 without parsing anything.
                Application.DoEvents();
                if (cancelRequested)
                {
                    return 0;
                }
            }
            // err is only non-empty when every attempt failed, because a success resets it before
            // breaking.
            if (err.Length > 0)
            {
                throw new Exception(err);
            }
            // The page's items are processed here, so the returned count reflects a page that has
            // already been handled.
            int pageCount = ParsePageCount(content);
            ParseDayPage(content, day);
            return pageCount;
        }

        //处理一条公告
        private void ParseDayAnnouncement(string content, DateTime day)
        {
            Match match = new Regex(ResourceHost.StringLookup.GetString(6026) + ResourceHost.StringLookup.GetString(3576)).Match(content);
            string time = day.ToString(ResourceHost.StringLookup.GetString(2850));
            string itemTitle = match.Groups[1].Value;
            string part2 = match.Groups[2].Value;
            string code = match.Groups[3].Value;
            // Decoding then trimming and re-encoding as UTF-8 drops surrounding whitespace from
            // the title before it goes into the address.
            string title = HttpUtility.UrlDecode(match.Groups[4].Value, Encoding.UTF8).Trim();
            string encodedTitle = HttpUtility.UrlEncode(Encoding.UTF8.GetBytes(title));
            string address = string.Concat(new string[] { ResourceHost.StringLookup.GetString(6326), code, ResourceHost.StringLookup.GetString(6412), part2, ResourceHost.StringLookup.GetString(6418), encodedTitle, ResourceHost.StringLookup.GetString(6424) });
            // The item title is shown only while ProcessItem runs, then the day/page progress text
            // is put back.
            string oldText = this.Text;
            this.Text = this.Text + ResourceHost.StringLookup.GetString(6438) + itemTitle + ResourceHost.StringLookup.GetString(6456);
            HunteeInfo info = new HunteeInfo(time, code, itemTitle, address);
            ProcessItem(info);
            this.Text = oldText;
        }

        //处理一页中的全部公告
        private void ParseDayPage(string content, DateTime day)
        {
            MatchCollection matches = new Regex(ResourceHost.StringLookup.GetString(6468)).Matches(content);
            for (int i = 0; i < matches.Count; i++)
            {
                // Cancellation is checked before each item, so a cancel stops partway through a
                // page.
                if (cancelRequested)
                {
                    return;
                }
                string item = matches[i].Value;
                ParseDayAnnouncement(item, day);
            }
        }

        //逐页获取某一天的公告
        private void FetchPages(DateTime day)
        {
            int page = 0;
            int totalPage = 0;
            // Each page's status is rebuilt from this base, so page numbers do not pile up in the
            // title.
            string baseText = this.Text;
            while (true)
            {
                page++;
                this.Text = string.Concat(new object[] { baseText, ResourceHost.StringLookup.GetString(5338), page, ResourceHost.StringLookup.GetString(5344) });
                // The total is only known after the first download, so page 1 is shown without it.
                if (totalPage > 0)
                {
                    this.Text = string.Concat(new object[] { this.Text, ResourceHost.StringLookup.GetString(5358), totalPage, ResourceHost.StringLookup.GetString(5366) });
                }
                // Example: if the first page reports 3 pages, pages 1, 2 and 3 are fetched and the
                // loop ends when page reaches 3; a cancel returns 0, which the check below handles
                // first.
                totalPage = DownloadPage(day, page);
                if (cancelRequested)
                {
                    return;
                }
                if (page >= totalPage)
                {
                    return;
                }
            }
        }

        //逐日搜索
        private void SearchEachDay(DateTime begin, DateTime end)
        {
            DateTime day = begin;
            while (day < end)
            {
                // When isFullRange is not set, reaching a day past endDate shows a notice, exports
                // the results so far and ends the search without fetching that day.
                if (day > endDate && !isFullRange)
                {
                    this.Text = ResourceHost.StringLookup.GetString(6516) + day.ToString(ResourceHost.StringLookup.GetString(2850)) + ResourceHost.StringLookup.GetString(6528);
                    MessageBox.Show(ResourceHost.StringLookup.GetString(6546) + endDate.ToString(ResourceHost.StringLookup.GetString(6570)) + ResourceHost.StringLookup.GetString(6596), ResourceHost.StringLookup.GetString(6654));
                    ExportResults(null, null);
                    return;
                }
                if (cancelRequested)
                {
                    return;
                }
                this.Text = ResourceHost.StringLookup.GetString(6670) + day.ToString(ResourceHost.StringLookup.GetString(2850)) + ResourceHost.StringLookup.GetString(6702);
                FetchPages(day);
                // Example: begin on the 1st and end on the 4th fetches the 1st, 2nd and 3rd; the
                // 4th fails `day < end`.
                day = day.AddDays(1);
            }
        }
    }
}
