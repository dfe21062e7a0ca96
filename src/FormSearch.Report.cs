using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
namespace 上市公司公告搜索
{
	public partial class FormSearch : Form
	{
		private void WriteSummaryReport()
		{
			List<HunteeInfo> list = new List<HunteeInfo>();
			foreach (HunteeInfo current in this.urlModeResults)
			{
				list.Add(current);
			}
			// The sort order comes from HunteeInfo's own comparison; grouping below scans every
			// later entry, so it does not depend on matching codes being adjacent.
			list.Sort();
			string path = ResourceHost.StringLookup.GetString(6996);
			// A plain file at the output path would make CreateDirectory fail, so it is removed
			// first.
			if (File.Exists(path))
			{
				File.Delete(path);
			}
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
			string text = File.ReadAllText(this.summaryTemplatePath);
			text = text.Replace(ResourceHost.StringLookup.GetString(7024), this.baseUrl);
			string text2 = "";
			for (int i = 0; i < list.Count; i++)
			{
				HunteeInfo hunteeInfo = list[i];
				// touched marks entries already written as part of an earlier company's group, so
				// each entry appears once, under the first entry with its code. The flag is set on
				// the shared HunteeInfo objects, not on copies.
				if (hunteeInfo.touched)
				{
					continue;
				}
				text2 += this.BuildHunteeSummary(hunteeInfo);
				for (int k = i + 1; k < list.Count; k++)
				{
					if (hunteeInfo.code == list[k].code)
					{
						text2 += this.BuildHunteeSummary(list[k]);
						list[k].touched = true;
					}
					// Lets the form repaint and handle input during the nested loop, which is
					// quadratic in the number of results.
					Application.DoEvents();
				}
				text2 += ResourceHost.StringLookup.GetString(7040);
			}
			text = text.Replace(ResourceHost.StringLookup.GetString(7210), text2);
			text = text.Replace(ResourceHost.StringLookup.GetString(7226), ResourceHost.StringLookup.GetString(7238) + DateTime.Now.ToString(ResourceHost.StringLookup.GetString(7264)));
			// The file name takes its timestamp from the same format as the report header, so a
			// report and its name stay matched.
			string path2 = path + ResourceHost.StringLookup.GetString(7296) + DateTime.Now.ToString(ResourceHost.StringLookup.GetString(7264)) + ResourceHost.StringLookup.GetString(7322);
			StreamWriter streamWriter = new StreamWriter(path2);
			streamWriter.Write(text);
			streamWriter.Close();
			this.Text = ResourceHost.StringLookup.GetString(7334);
			Process.Start(path2);
		}
		private void WriteDownloadReport()
		{
			List<HunteeInfo> list = new List<HunteeInfo>();
			foreach (HunteeInfo current in this.titleModeResults)
			{
				list.Add(current);
			}
			list.Sort();
			string path = ResourceHost.StringLookup.GetString(6996);
			if (File.Exists(path))
			{
				File.Delete(path);
			}
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
			string text = File.ReadAllText(this.downloadTemplatePath);
			text = text.Replace(ResourceHost.StringLookup.GetString(7024), this.baseUrl);
			string text2 = "";
			int num = 0;
			for (int i = 0; i < list.Count; i++)
			{
				HunteeInfo hunteeInfo = list[i];
				if (hunteeInfo.touched)
				{
					continue;
				}
				text2 += this.BuildAnnouncementRecord(path, hunteeInfo);
				num++;
				for (int k = i + 1; k < list.Count; k++)
				{
					if (hunteeInfo.code == list[k].code)
					{
						text2 += this.BuildAnnouncementRecord(path, list[k]);
						list[k].touched = true;
						num++;
					}
					// Integer percent of entries written so far, e.g. 3 of 12 gives 25. list.Count
					// is at least 1 inside this loop.
					this.Text = ResourceHost.StringLookup.GetString(7420) + num * 100 / list.Count + ResourceHost.StringLookup.GetString(7478);
					Application.DoEvents();
				}
				text2 += ResourceHost.StringLookup.GetString(7512);
			}
			text = text.Replace(ResourceHost.StringLookup.GetString(7210), text2);
			text = text.Replace(ResourceHost.StringLookup.GetString(7226), ResourceHost.StringLookup.GetString(7738) + DateTime.Now.ToString(ResourceHost.StringLookup.GetString(7264)));
			string path2 = path + ResourceHost.StringLookup.GetString(7764) + DateTime.Now.ToString(ResourceHost.StringLookup.GetString(7264)) + ResourceHost.StringLookup.GetString(7322);
			StreamWriter streamWriter = new StreamWriter(path2);
			streamWriter.Write(text);
			streamWriter.Close();
			this.Text = ResourceHost.StringLookup.GetString(7334);
			Process.Start(path2);
		}
		private void SaveTextToFile(string data, string outcsvpath, string head)
		{
			try
			{
				string str = head + ResourceHost.StringLookup.GetString(5536);
				// Entities are decoded before the pattern replacement, so the pattern sees plain
				// text.
				str += HttpUtility.HtmlDecode(data);
				str = Regex.Replace(str, ResourceHost.StringLookup.GetString(7790), this.baseUrl);
				// FileMode.Create overwrites any existing file at the path.
				using (FileStream fileStream = new FileStream(outcsvpath, FileMode.Create))
				{
					using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
					{
						streamWriter.Write(str);
					}
				}
			}
			catch
			{
				// Passed on, so that the caller counts a failed save as a failed download.
				throw;
			}
		}
		private static string ExtractPdfText(string path)
		{
			using (iTextSharp.text.pdf.PdfReader pdfReader = new iTextSharp.text.pdf.PdfReader(path))
			{
				StringBuilder stringBuilder = new StringBuilder();
				// iTextSharp page numbers start at 1.
				for (int num = 1; num <= pdfReader.NumberOfPages; num++)
				{
					string[] array = iTextSharp.text.pdf.parser.PdfTextExtractor.GetTextFromPage(pdfReader, num).Split(new char[]
					{
						'\n',
						'\r'
					}, StringSplitOptions.RemoveEmptyEntries);
					// Counts consecutive whitespace-only lines. Fully empty lines are already
					// dropped by the split, so in a run of three blank lines only the first is
					// kept.
					int num2 = 0;
					for (int i = 0; i < array.Length; i++)
					{
						string text = array[i];
						if (text.Trim().Length != 0)
						{
							num2 = 0;
						}
						else
						{
							num2++;
						}
						if (num2 < 2)
						{
							stringBuilder.AppendLine(text.Replace(ResourceHost.StringLookup.GetString(3380), ""));
						}
					}
					stringBuilder.AppendLine("");
					// A page marker follows every page, including the last one.
					stringBuilder.AppendLine(ResourceHost.StringLookup.GetString(7934) + num + ResourceHost.StringLookup.GetString(7958));
				}
				return stringBuilder.ToString();
			}
		}
		private string BuildHunteeSummary(HunteeInfo o)
		{
			string text = ResourceHost.StringLookup.GetString(7980);
			text = text + ResourceHost.StringLookup.GetString(8054) + HttpUtility.HtmlEncode(o.date) + ResourceHost.StringLookup.GetString(8066);
			text = text + ResourceHost.StringLookup.GetString(8054) + HttpUtility.HtmlEncode(o.code) + ResourceHost.StringLookup.GetString(8066);
			text = string.Concat(new string[]
			{
				text,
				ResourceHost.StringLookup.GetString(8080),
				HttpUtility.HtmlAttributeEncode(o.url),
				ResourceHost.StringLookup.GetString(8136),
				HttpUtility.HtmlEncode(o.title),
				ResourceHost.StringLookup.GetString(8142)
			});
			text += ResourceHost.StringLookup.GetString(8164);
			return text;
		}
	}
}
