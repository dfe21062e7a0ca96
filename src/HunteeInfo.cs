using System;
using System.IO;

namespace 上市公司公告搜索
{
    /// <summary>
    /// One announcement found by a search.
    /// </summary>
    public class HunteeInfo : IComparable<HunteeInfo>
    {
        public string date;
        public string code;
        public string title;
        public string url;
        // Set by the report code once the item is written under an earlier item's group.
        public bool touched;

        public HunteeInfo(string date, string code, string title, string url)
        {
            this.date = date;
            this.code = code;
            this.title = title;
            this.url = url;
        }

        // The line stored in the data files and compared with the stored lines, so the same
        // item always gives the same line.
        public override string ToString()
        {
            return date + "\t" + code + "\t" + title + "\t" + url;
        }

        // A file name with no folder and no extension for the downloaded announcement.
        public string GetFileName()
        {
            string name = date + "_" + code + "_" + title;
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c.ToString(), "");
            }
            return name;
        }

        // By date, then code.
        public int CompareTo(HunteeInfo other)
        {
            int result = string.CompareOrdinal(date, other.date);
            if (result != 0)
            {
                return result;
            }
            return string.CompareOrdinal(code, other.code);
        }
    }
}
