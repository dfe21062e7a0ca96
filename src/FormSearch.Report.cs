/*
 * Builds HTML reports from search results and saves extracted announcement text. Both report
 * writers copy and sort a result collection and fill a template read from disk by plain string
 * replacement. They group results sharing a code value and write the page into a shared output
 * folder under a timestamped name. The page is then opened with the shell. The summary writer
 * renders rows with BuildHunteeSummary, while the download writer calls BuildAnnouncementRecord
 * per result and reports percent progress in the window title.
 */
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
			// Copying into a list allows sorting with HunteeInfo's own comparison and indexed
			// look-ahead without reordering urlModeResults itself.
			List<HunteeInfo> list = new List<HunteeInfo>();
			foreach (HunteeInfo current in this.urlModeResults)
			{
				list.Add(current);
			}
			list.Sort();
			string folder = ResourceHost.StringLookup.GetString(6996);
			// A plain file sitting at the folder path would make the directory impossible to
			// create, so it is removed first.
			if (File.Exists(folder))
			{
				File.Delete(folder);
			}
			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}
			string report = File.ReadAllText(this.summaryTemplatePath);
			report = report.Replace(ResourceHost.StringLookup.GetString(7024), this.baseUrl);
			string rows = "";
			for (int i = 0; i < list.Count; i++)
			{
				HunteeInfo hunteeInfo = list[i];
				// touched marks an item already written as part of an earlier group with the same
				// code; the flag is set on the objects themselves, which urlModeResults also
				// holds.
				if (hunteeInfo.touched)
				{
					continue;
				}
				rows += this.BuildHunteeSummary(hunteeInfo);
				// Later items with the same code are written right after the first one, so codes
				// A, B, A produce A row, A row, separator, B row, separator.
				for (int k = i + 1; k < list.Count; k++)
				{
					if (hunteeInfo.code == list[k].code)
					{
						rows += this.BuildHunteeSummary(list[k]);
						list[k].touched = true;
					}
					// Pumping the message loop keeps the window responsive during this quadratic
					// scan.
					Application.DoEvents();
				}
				rows += ResourceHost.StringLookup.GetString(7040);
			}
			report = report.Replace(ResourceHost.StringLookup.GetString(7210), rows);
			report = report.Replace(ResourceHost.StringLookup.GetString(7226), ResourceHost.StringLookup.GetString(7238) + DateTime.Now.ToString(ResourceHost.StringLookup.GetString(7264)));
			// The file name joins the folder, a prefix, the current time in the lookup format and
			// an extension; Process.Start then opens it with the shell's default handler.
			string reportPath = folder + ResourceHost.StringLookup.GetString(7296) + DateTime.Now.ToString(ResourceHost.StringLookup.GetString(7264)) + ResourceHost.StringLookup.GetString(7322);
			StreamWriter streamWriter = new StreamWriter(reportPath);
			streamWriter.Write(report);
			streamWriter.Close();
			this.Text = ResourceHost.StringLookup.GetString(7334);
			Process.Start(reportPath);
		}
		private void WriteDownloadReport()
		{
			List<HunteeInfo> list = new List<HunteeInfo>();
			foreach (HunteeInfo current in this.titleModeResults)
			{
				list.Add(current);
			}
			list.Sort();
			string folder = ResourceHost.StringLookup.GetString(6996);
			if (File.Exists(folder))
			{
				File.Delete(folder);
			}
			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}
			string report = File.ReadAllText(this.downloadTemplatePath);
			report = report.Replace(ResourceHost.StringLookup.GetString(7024), this.baseUrl);
			string rows = "";
			int written = 0;
			for (int i = 0; i < list.Count; i++)
			{
				HunteeInfo hunteeInfo = list[i];
				if (hunteeInfo.touched)
				{
					continue;
				}
				rows += this.BuildAnnouncementRecord(folder, hunteeInfo);
				written++;
				for (int k = i + 1; k < list.Count; k++)
				{
					if (hunteeInfo.code == list[k].code)
					{
						rows += this.BuildAnnouncementRecord(folder, list[k]);
						list[k].touched = true;
						written++;
					}
					// Integer percent of the sorted list written so far: 3 of 12 gives 300 / 12 =
					// 25. It is refreshed only inside the look-ahead loop, so it does not update
					// for the last item.
					this.Text = ResourceHost.StringLookup.GetString(7420) + written * 100 / list.Count + ResourceHost.StringLookup.GetString(7478);
					Application.DoEvents();
				}
				rows += ResourceHost.StringLookup.GetString(7512);
			}
			report = report.Replace(ResourceHost.StringLookup.GetString(7210), rows);
			report = report.Replace(ResourceHost.StringLookup.GetString(7226), ResourceHost.StringLookup.GetString(7738) + DateTime.Now.ToString(ResourceHost.StringLookup.GetString(7264)));
			string reportPath = folder + ResourceHost.StringLookup.GetString(7764) + DateTime.Now.ToString(ResourceHost.StringLookup.GetString(7264)) + ResourceHost.StringLookup.GetString(7322);
			StreamWriter streamWriter = new StreamWriter(reportPath);
			streamWriter.Write(report);
			streamWriter.Close();
			this.Text = ResourceHost.StringLookup.GetString(7334);
			Process.Start(reportPath);
		}
		private void SaveTextToFile(string data, string path, string head)
		{
			try
			{
				// The saved text is head, a lookup separator, then the HTML-decoded data, after
				// which every match of a looked-up regex is replaced by baseUrl.
				string text = head + ResourceHost.StringLookup.GetString(5536);
				text += HttpUtility.HtmlDecode(data);
				text = Regex.Replace(text, ResourceHost.StringLookup.GetString(7790), this.baseUrl);
				// FileMode.Create truncates any existing file, and the writer emits UTF-8 with its
				// preamble.
				using (FileStream fileStream = new FileStream(path, FileMode.Create))
				{
					using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
					{
						streamWriter.Write(text);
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
				// iTextSharp numbers pages from 1, hence the inclusive bound.
				for (int page = 1; page <= pdfReader.NumberOfPages; page++)
				{
					// Splitting on both \r and \n with RemoveEmptyEntries drops empty strings,
					// including the one between \r and \n, so only whitespace-only lines count as
					// blank below.
					string[] lines = iTextSharp.text.pdf.parser.PdfTextExtractor.GetTextFromPage(pdfReader, page).Split(new char[]
					{
						'\n',
						'\r'
					}, StringSplitOptions.RemoveEmptyEntries);
					int blankRun = 0;
					for (int i = 0; i < lines.Length; i++)
					{
						string line = lines[i];
						if (line.Trim().Length != 0)
						{
							blankRun = 0;
						}
						else
						{
							blankRun++;
						}
						// Only the first line of each run of whitespace-only lines is kept: "a", "
						// ", " ", "b" yields "a", " ", "b". blankRun restarts on each page.
						if (blankRun < 2)
						{
							stringBuilder.AppendLine(line.Replace(ResourceHost.StringLookup.GetString(3380), ""));
						}
					}
					stringBuilder.AppendLine("");
					// Each page ends with an empty line and a marker built from lookup strings
					// around the page number.
					stringBuilder.AppendLine(ResourceHost.StringLookup.GetString(7934) + page + ResourceHost.StringLookup.GetString(7958));
				}
				return stringBuilder.ToString();
			}
		}
		private string BuildHunteeSummary(HunteeInfo item)
		{
			string row = ResourceHost.StringLookup.GetString(7980);
			row = row + ResourceHost.StringLookup.GetString(8054) + HttpUtility.HtmlEncode(item.date) + ResourceHost.StringLookup.GetString(8066);
			row = row + ResourceHost.StringLookup.GetString(8054) + HttpUtility.HtmlEncode(item.code) + ResourceHost.StringLookup.GetString(8066);
			// The url is attribute-encoded and the other values HTML-encoded, so characters such
			// as < or quotes in result data cannot break the row markup.
			row = string.Concat(new string[]
			{
				row,
				ResourceHost.StringLookup.GetString(8080),
				HttpUtility.HtmlAttributeEncode(item.url),
				ResourceHost.StringLookup.GetString(8136),
				HttpUtility.HtmlEncode(item.title),
				ResourceHost.StringLookup.GetString(8142)
			});
			row += ResourceHost.StringLookup.GetString(8164);
			return row;
		}
	}
}
