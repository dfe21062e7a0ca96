/*
 * Reads announcement lists from list.cninfo.com.cn for a date range, scrapes each listed item out
 * of the returned HTML with regular expressions and hands each one to ProcessItem as a HunteeInfo.
 * ReadIOListFromNet walks the pages one by one through FetchPageCount, which retries FetchPage,
 * reads the page total and then parses that page's items. All requests share the downloadSucceeded
 * flag, which turns off the default proxy, and the multi-page path stops when cancelRequested is
 * set. DownloadAnnouncements is a separate single-request GET path for a range that fits on one
 * page.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;

namespace 上市公司公告搜索
{
    public partial class FormSearch : Form
    {
        #region 读取列表

        /// <summary>
        /// 从网上读取公告列表
        /// </summary>
        /// <param name="dtStart"></param>
        /// <param name="dtEnd"></param>
        private void DownloadAnnouncements(DateTime dtStart, DateTime dtEnd)
        {
            string url = "http://list.cninfo.com.cn/search";
            url += @"?fulltext=";
            url = url + @"&startdate=" + dtStart.ToString("yyyy-MM-dd") + @"&enddate=" + dtEnd.ToString("yyyy-MM-dd") + "&pageNum=1";
            url += "&pageSize=30";
            Encoding.GetEncoding("utf-8");

            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
            // Setting Proxy to null skips the default proxy lookup, but only once
            // downloadSucceeded is true.
            if (downloadSucceeded)
                request.Proxy = null;
            request.Method = "GET";
            request.UserAgent = "Mozilla/5.0";
            using (WebResponse response = request.GetResponse())
            {
                using (StreamReader sr = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8))
                {
                    string htmlStr = sr.ReadToEnd();
                    int maxPage = ParseTotalCount(htmlStr);
                    // Only a result of exactly 1 is parsed: above 1 the range is logged as a
                    // warning and nothing is read, and 0 reads nothing.
                    if (maxPage > 1)
                    {
                        Log("从" + dtStart.ToString("yyyy-MM-dd") + "到" + dtEnd.ToString("yyyy-MM-dd") + "的件数超过1页内容，记录为警告");
                        return;
                    }
                    else if (maxPage == 0)
                    {
                        return;
                    }
                    else
                    {
                        // Any exception while extracting items is swallowed, so a malformed page
                        // ends this call quietly.
                        try
                        {
                            ExtractItems(htmlStr);
                        }
                        catch (Exception)
                        {
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends the message, with the time, as one line to the log file in the program's folder.
        /// </summary>
        /// <param name="message"></param>
        private void Log(string message)
        {
            // AppendAllText creates log.txt if it is missing, and each call adds one line such as
            // "yyyy-MM-dd HH:mm:ss message".
            File.AppendAllText(Path.Combine(Application.StartupPath, "log.txt"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
        }

        /// <summary>
        /// 获取页数最大值
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private int ParseTotalPages(string str)
        {
            //类似于这个的文字totalpage:36
            int iRetMax = 1;
            // For "totalpages:36," the group is "36" and 36 is returned; when there is no match
            // the conversion fails and the default of 1 stays.
            Match mc = Regex.Match(str, @"totalpages:(\d{1,}),");
            try
            {
                iRetMax = Convert.ToInt32(mc.Groups[1].Value);
            }
            catch (Exception)
            {
            }
            return iRetMax;
        }
        /// <summary>
        /// 获取Hub的信息
        /// </summary>
        /// <param name="str"></param>
        private void ParseAnnouncement(string str)
        {
            // The security code is the six digits right after hint='. Any pattern that fails to
            // match yields an empty value rather than an error.
            Match mc = Regex.Match(str, @"hint='(\d{6})");
            string strSecCode = mc.Groups[1].Value;
            mc = Regex.Match(str, @"hint=(.*?)class=""""item""""");
            // The document link is the static host followed by the raw text between hint= and the
            // item class marker.
            string strUrl = "http://static.cninfo.com.cn/" + mc.Groups[1].Value;
            mc = Regex.Match(str, @"alt='(.*?)'");
            string strTitle = mc.Groups[1].Value;
            string strType = ResolveAnnouncementType(strTitle);
            HunteeInfo hi = new HunteeInfo(strSecCode, strType, strTitle, strUrl);
            ProcessItem(hi);
        }
        /// <summary>
        /// 获取公告类型
        /// </summary>
        /// <param name="str"></param>
        private string ResolveAnnouncementType(string str)
        {
            // The code map is synced before every lookup, so codeLookup reflects the current
            // mapping.
            SyncCodeMap();
            // The type key is the part of the title before the first full-width colon, with "公告"
            // removed. For a title "年度报告：摘要", "年度报告" is looked up, and an unknown key gives
            // "other".
            string strTemp = str.Split('：')[0];
            strTemp = strTemp.Replace(@"公告", "");
            if (codeLookup.ContainsKey(strTemp))
            {
                return codeLookup[strTemp];
            }
            else
            {
                return "other";
            }
        }

        /// <summary>
        /// 从网上加载列表
        /// </summary>
        /// <param name="str"></param>
        private void ParseAnnouncements(string str)
        {
            // The text is cut from the list marker up to the first "orgId". After that, removing
            // "href=" lets each item match as hint=...</a></div>.
            int iStart = str.IndexOf(@"class=""""ahover calue""""");
            int iEnd = str.IndexOf(@"orgId");
            str = str.Substring(iStart + 10, iEnd - iStart);
            str = str.Replace("href=", "");
            MatchCollection mcs = Regex.Matches(str, @"hint=.*?</a></div>");
            for (int i = 0; i < mcs.Count; i++)
            {
                string strItem = mcs[i].Value;
                // Parsing stops at the first matched item that contains "announceId=", so later
                // items on the page are not processed.
                if (strItem.Contains("announceId="))
                    return;
                ParseAnnouncement(strItem);
            }
        }

        /// <summary>
        /// 加载网上列表
        /// </summary>
        /// <param name="dtStart"></param>
        /// <param name="dtEnd"></param>
        /// <param name="iPageNo"></param>
        /// <returns></returns>
        private string FetchPage(DateTime dtStart, DateTime dtEnd, int iPageNo)
        {
            string url = "http://list.cninfo.com.cn/search";
            Encoding coder = Encoding.GetEncoding("utf-8");
            HttpWebRequest netRequest = (HttpWebRequest)HttpWebRequest.Create(url);
            if (downloadSucceeded)
                netRequest.Proxy = null;
            netRequest.KeepAlive = false;
            // With KeepAlive off and Expect100Continue off, the form body is sent at once on a
            // fresh connection, without waiting for a 100-Continue reply.
            netRequest.ServicePoint.Expect100Continue = false;
            netRequest.Method = "POST";
            netRequest.ContentType = "application/x-www-form-urlencoded; charset=" + coder.WebName;
            // The body is fulltext=&pageNum=N&startdate=yyyy-MM-dd&enddate=yyyy-MM-dd&pageSize=30,
            // encoded as UTF-8 to match the declared charset.
            string postData = string.Format("fulltext=&pageNum={0}", iPageNo);
            postData += @"&startdate=";
            postData = postData + dtStart.ToString("yyyy-MM-dd") + @"&enddate=";
            postData = postData + dtEnd.ToString("yyyy-MM-dd") + "&pageSize=30";
            byte[] data = coder.GetBytes(postData);
            using (Stream reqStream = netRequest.GetRequestStream())
            {
                reqStream.Write(data, 0, data.Length);
                reqStream.Close();
            }

            string sNetSource = "";
            using (WebResponse response = netRequest.GetResponse())
            {
                using (StreamReader sr = new StreamReader(response.GetResponseStream(), coder))
                {
                    sNetSource = sr.ReadToEnd();
                }
            }
            return sNetSource;
        }

        /// <summary>
        /// 从网站读取公告列表（任意范围）
        /// </summary>
        /// <param name="dtStart"></param>
        /// <param name="dtEnd"></param>
        /// <param name="iPageNo"></param>
        /// <returns></returns>
        private int FetchPageCount(DateTime dtStart, DateTime dtEnd, int iPageNo)
        {
            string sNetSource = "";
            string sError = "";
            // The fetch is tried up to 1000 times and stops at the first success. sError keeps
            // only the latest failure and is cleared on success.
            int iRetryMax = 1000;
            for (int i = 0; i < iRetryMax; i++)
            {
                bool bOk = true;
                try
                {
                    sNetSource = FetchPage(dtStart, dtEnd, iPageNo);
                    bOk = true;
                    sError = "";
                }
                catch (Exception ex)
                {
                    bOk = false;
                    sError = "第" + i + "次读取失败：" + ex.ToString();
                }
                if (bOk)
                    break;
                // DoEvents keeps the form responsive between attempts and lets a cancel click set
                // cancelRequested, which returns 0 with nothing parsed.
                Application.DoEvents();
                if (cancelRequested)
                    return 0;
            }
            // If every attempt failed, the last error is rethrown to the caller.
            if (sError.Length > 0)
                throw new Exception(sError);
            // The page total is read before the items, and it is returned so the caller's loop
            // knows when to stop.
            int iPageMax = ParseTotalPages(sNetSource);
            ParseAnnouncements(sNetSource);
            return iPageMax;
        }

        /// <summary>
        /// 全部网上数据读取
        /// </summary>
        /// <param name="dtStart"></param>
        /// <param name="dtEnd"></param>
        private void ReadIOListFromNet(DateTime dtStart, DateTime dtEnd)
        {
            int iPageNo = 0;
            int iPageMax = 0;
            // The base title is saved once so the page suffixes replace each other instead of
            // piling up.
            string sTitle = this.Text;
            do
            {
                iPageNo++;
                this.Text = sTitle + " 第" + iPageNo + "页";
                // On the first pass iPageMax is still 0, so only the page number is shown; later
                // passes add the total.
                if (iPageMax > 0)
                    this.Text = this.Text + "/共" + iPageMax + "页";
                iPageMax = FetchPageCount(dtStart, dtEnd, iPageNo);
                if (cancelRequested)
                    return;
            } while (iPageNo < iPageMax);
        }

        #endregion
    }
}
