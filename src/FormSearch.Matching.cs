/*
 * Decides which announcements are kept and shown, and fetches and trims result pages. DownloadPage
 * and SearchDateRange repeat a failing download up to 1000 times, pumping UI messages between
 * tries and giving up quietly once cancelRequested is set. ExtractItems splits a page into item
 * fragments, ParseRangeAnnouncement turns each fragment into a HunteeInfo, and ProcessItem records
 * the earliest date seen, filters the item through ShouldKeepItem and lists it through
 * CategorizeItem. bodyMatchRadio picks which result list, saved entries and earliest date are
 * used, and whether keywords are tested against the title or the decoded URL.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Net;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Web;

namespace 上市公司公告搜索
{
    public partial class FormSearch : Form
    {
        /// <summary>
        /// Reads group 1 of the pattern as the count; when the pattern does not match, the group is
        /// empty, int.Parse throws, and 0 is returned.
        /// </summary>
        private int ParseTotalCount(string str)
        {
            Match match = new Regex(ResourceHost.StringLookup.GetString(3164)).Match(str);
            int result = 0;
            try
            {
                result = int.Parse(match.Groups[1].Value);
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Case-sensitive ordinal substring tests: every included word must occur and no excluded
        /// word may. Two empty lists give true.
        /// </summary>
        private bool MatchesKeywords(string str, List<string> wordsIncluded, List<string> wordsExcluded)
        {
            foreach (string text in wordsIncluded)
            {
                if (!str.Contains(text))
                {
                    return false;
                }
            }
            foreach (string text2 in wordsExcluded)
            {
                if (str.Contains(text2))
                {
                    return false;
                }
            }
            return true;
        }

        private bool MatchesCode(string code)
        {
            // The company box lists codes separated by spaces or commas; an empty box sets no
            // condition.
            string[] codes = companyCodesBox.Text.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            // A code must equal one entry exactly, so "600000,000001" accepts "000001" but not
            // "00001".
            return codes.Length == 0 || codes.Contains(code);
        }

        private bool MatchesTitle(string title)
        {
            // Each filled keyword box is one condition: its words must appear, and its words that
            // start with '-' must not. Any one box is enough; with no box filled there is no
            // condition.
            bool anyFilled = false;
            foreach (TextBox box in keywordBoxes)
            {
                string[] words = box.Text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                anyFilled = true;
                List<string> included = new List<string>();
                List<string> excluded = new List<string>();
                foreach (string word in words)
                {
                    if (word.StartsWith("-"))
                    {
                        // A bare "-" adds an empty excluded word, which every string contains, so
                        // that box can never match.
                        excluded.Add(word.Substring(1));
                    }
                    else
                    {
                        included.Add(word);
                    }
                }
                if (MatchesKeywords(title, included, excluded))
                {
                    return true;
                }
            }
            // Reached only when no filled box matched, so the result is true just when every box
            // was blank.
            return !anyFilled;
        }

        private bool MatchesUrl(string url)
        {
            // The title is carried UTF-8-encoded in the URL.
            return MatchesTitle(HttpUtility.UrlDecode(url, System.Text.Encoding.UTF8));
        }

        /// <summary>
        /// Returns the cut-down page text, or "" when cancelled or when the page starts with a
        /// marker, which is first reported in a message box.
        /// </summary>
        private string DownloadPage(string str)
        {
            string html = "";
            string errorMessage = "";
            int index;
            int retryCount = 0;
            while (retryCount < 1000)
            {
                bool succeeded = false;
                try
                {
                    using (WebClient webClient = new WebClient())
                    {
                        // After a download has succeeded once, later clients get a null proxy and
                        // so connect directly.
                        if (downloadSucceeded)
                        {
                            webClient.Proxy = null;
                        }
                        html = webClient.DownloadString(str);
                    }
                    succeeded = true;
                    // Clearing the message matters because the check after the loop throws only
                    // when the last attempt failed.
                    errorMessage = "";
                }
                catch (Exception ex)
                {
                    succeeded = false;
                    errorMessage = string.Concat(ResourceHost.StringLookup.GetString(3212), str, ResourceHost.StringLookup.GetString(3230), ex.ToString());
                }
                if (succeeded)
                {
                    break;
                }
                // Lets the form process events, so a cancel click can set cancelRequested between
                // tries.
                Application.DoEvents();
                if (cancelRequested)
                {
                    return "";
                }
                retryCount++;
            }
            if (errorMessage.Length > 0)
            {
                throw new Exception(errorMessage);
            }
            index = html.IndexOf(ResourceHost.StringLookup.GetString(3238));
            // Position 0 only: the marker appearing later in the page does not stop processing.
            if (index == 0)
            {
                MessageBox.Show(string.Concat(this.Text, ResourceHost.StringLookup.GetString(3250), str, ResourceHost.StringLookup.GetString(3274)));
                return "";
            }
            // Skips 11 characters from the start of the opening marker; if that marker is absent,
            // IndexOf gives -1 and the cut starts at character 10.
            index = html.IndexOf(ResourceHost.StringLookup.GetString(3322)) + 11;
            html = html.Substring(index);
            index = html.IndexOf(ResourceHost.StringLookup.GetString(3346));
            html = html.Substring(0, index);
            html = html.Replace(ResourceHost.StringLookup.GetString(3362), "");
            html = html.Replace(ResourceHost.StringLookup.GetString(3368), "");
            html = html.Replace(ResourceHost.StringLookup.GetString(3374), "");
            // This is the same string AddResultLink places between fields, so it cannot survive
            // inside the returned text.
            html = html.Replace(ResourceHost.StringLookup.GetString(3380), "");
            return html;
        }

        /// <summary>
        /// Only listing mode checks saved results. An item dated after the saved date for the
        /// current mode counts as new without a lookup; otherwise its ToString form is looked up.
        /// DateTime.Parse throws on an unreadable item date.
        /// </summary>
        private bool IsAlreadySaved(HunteeInfo item)
        {
            if (!listingRadio.Checked)
            {
                return false;
            }
            if (bodyMatchRadio.Checked)
            {
                if (!(DateTime.Parse(item.date) <= titleModeSavedDate))
                {
                    return false;
                }
                return titleModeSavedEntries.Contains(item.ToString());
            }
            if (!(DateTime.Parse(item.date) <= urlModeSavedDate))
            {
                return false;
            }
            return urlModeSavedEntries.Contains(item.ToString());
        }

        private bool ShouldKeepItem(HunteeInfo item)
        {
            // In listing mode an item already in the saved results is rejected here.
            if (IsAlreadySaved(item))
            {
                return false;
            }
            bool codeMatched = MatchesCode(item.code);
            bool textMatched = false;
            if (bodyMatchRadio.Checked)
            {
                textMatched = MatchesTitle(item.title);
            }
            else
            {
                textMatched = MatchesUrl(item.url);
            }
            // Both tests are always evaluated, since & and | do not short-circuit; radioAllTypes
            // chooses between requiring both and accepting either.
            if (radioAllTypes.Checked)
            {
                return codeMatched & textMatched;
            }
            return codeMatched | textMatched;
        }

        private void ParseRangeAnnouncement(string html)
        {
            // The combined pattern yields date in group 1, URL in group 2, code in group 3 and
            // title in group 4; with no match all four are empty strings.
            Match match = new Regex(ResourceHost.StringLookup.GetString(3386) + ResourceHost.StringLookup.GetString(3432) + ResourceHost.StringLookup.GetString(3472) + ResourceHost.StringLookup.GetString(3532) + ResourceHost.StringLookup.GetString(3576)).Match(html);
            string date = match.Groups[1].Value;
            string code = match.Groups[3].Value;
            string title = match.Groups[4].Value;
            string url = match.Groups[2].Value;
            // The fragment's URL has one string removed and a fixed prefix added to make the
            // stored link.
            url = ResourceHost.StringLookup.GetString(3584) + url.Replace(ResourceHost.StringLookup.GetString(3636), "");
            HunteeInfo item = new HunteeInfo(date, code, title, url);
            ProcessItem(item);
        }

        private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ((LinkLabel)sender).LinkVisited = true;
            Uri uri;
            // Only absolute http or https addresses are handed to the shell; other link data is
            // ignored after the label is marked visited.
            if (Uri.TryCreate(e.Link.LinkData.ToString(), UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(uri.AbsoluteUri);
            }
        }

        private void AddResultLink(HunteeInfo item)
        {
            LinkLabel linkLabel = new LinkLabel();
            linkLabel.AutoSize = true;
            // Shows date, code and title joined by one separator string; the whole text is a
            // single link carrying the URL.
            linkLabel.Text = string.Concat(new string[] { item.date, ResourceHost.StringLookup.GetString(3380), item.code, ResourceHost.StringLookup.GetString(3380), item.title });
            linkLabel.Links.Add(0, linkLabel.Text.Length, item.url);
            linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(OnLinkClicked);
            resultsPanel.Controls.Add(linkLabel);
        }

        private void CategorizeItem(HunteeInfo item)
        {
            if (bodyMatchRadio.Checked)
            {
                titleModeResults.Add(item);
            }
            else
            {
                urlModeResults.Add(item);
            }
            AddResultLink(item);
        }

        private void ProcessItem(HunteeInfo item)
        {
            // The earliest date is updated before filtering, so it covers every item seen,
            // including rejected ones.
            if (bodyMatchRadio.Checked)
            {
                UpdateEarliestDate(item, ref titleModeEarliestDate);
            }
            else
            {
                UpdateEarliestDate(item, ref urlModeEarliestDate);
            }
            if (ShouldKeepItem(item))
            {
                CategorizeItem(item);
            }
            // Pumps UI messages after each item so new links appear and cancellation is noticed
            // during long pages.
            Application.DoEvents();
        }

        /// <summary>
        /// Keeps the earlier of the two dates. If either date fails to parse, the catch replaces
        /// minimumDate with the item's date, so an empty starting value takes the first item's
        /// date.
        /// </summary>
        private static void UpdateEarliestDate(HunteeInfo item, ref string minimumDate)
        {
            try
            {
                DateTime d = DateTime.Parse(minimumDate);
                if (DateTime.Parse(item.date) < d)
                {
                    minimumDate = item.date;
                }
            }
            catch
            {
                minimumDate = item.date;
            }
        }

        private void ExtractItems(string str)
        {
            // Takes group 1 of the first match as the region that holds the items.
            string nowHtml = new Regex(ResourceHost.StringLookup.GetString(3642)).Match(str).Groups[1].Value;
            int end = nowHtml.IndexOf(ResourceHost.StringLookup.GetString(3676));
            // Keeps the text up to and including a five-character closing marker; if the marker is
            // missing, end is -1 and only the first four characters remain.
            nowHtml = nowHtml.Substring(0, end + 5);
            MatchCollection matchCollection = new Regex(ResourceHost.StringLookup.GetString(3692)).Matches(nowHtml);
            for (int i = 0; i < matchCollection.Count; i++)
            {
                if (cancelRequested)
                {
                    return;
                }
                string itemHtml = matchCollection[i].Value;
                // Drops the first and last character of each match; a 10-character match leaves
                // its middle 8 characters.
                itemHtml = itemHtml.Substring(1, itemHtml.Length - 2);
                ParseRangeAnnouncement(itemHtml);
            }
        }

        /// <summary>
        /// Repeats DownloadAnnouncements for the range until it returns without throwing, at most
        /// 1000 attempts. Cancellation between attempts returns without an error; after the last
        /// failure the exception message includes the attempt index.
        /// </summary>
        private void SearchDateRange(DateTime dateStart, DateTime dateEnd)
        {
            string errorMessage = "";
            int maxRetries = 1000;
            int retryCount = 0;
            while (retryCount < maxRetries)
            {
                // Starts as true but is always set in both the try and catch branches before it is
                // read.
                bool succeeded = true;
                try
                {
                    DownloadAnnouncements(dateStart, dateEnd);
                    succeeded = true;
                    errorMessage = "";
                }
                catch (Exception ex)
                {
                    succeeded = false;
                    errorMessage = string.Concat(new object[] { ResourceHost.StringLookup.GetString(3212), retryCount, ResourceHost.StringLookup.GetString(3230), ex.ToString() });
                }
                if (succeeded)
                {
                    break;
                }
                Application.DoEvents();
                if (cancelRequested)
                {
                    return;
                }
                retryCount++;
            }
            if (errorMessage.Length > 0)
            {
                throw new Exception(errorMessage);
            }
        }
    }
}
