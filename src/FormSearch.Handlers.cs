/*
 * Handles the search form's downloads, export, settings dialogs and option boxes.
 * BuildAnnouncementRecord downloads one announcement, can extract its PDF text, and returns a text
 * record; it reuses the proxy choice stored in downloadSucceeded by the background code-map fetch.
 * autoSaveCheckBox, which UpdateCheckBoxState keeps in step with bodyMatchRadio, decides whether
 * text is saved and which file-name fields enter the record. OpenResultFile relies on
 * ApplyKeywordFilter to recompute isFullRange before deciding whether to persist settings.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace
上市公司公告搜索
{
    public partial class FormSearch : Form
    {
        private string BuildAnnouncementRecord(string directory, HunteeInfo info)
        {
            string copyPath;
            string savePath;
            WebClient client;
            bool downloaded;
            string tempPath;
            string record;
            int attempt;

            // Both target paths are built from the directory and the announcement's own file name,
            // so each announcement gets its own files there.
            copyPath = directory + $"{""}" + info.GetFileName() + $"{""}";
            savePath = directory + $"{""}" + info.GetFileName() + $"{""}";
            client = new WebClient();
            // downloadSucceeded is true only when the code map loaded with the proxy turned off,
            // so this download makes the same connection choice.
            if (downloadSucceeded == true)
            {
                client.Proxy = null;
            }
            downloaded = false;
            tempPath = directory + $"{""}";
            attempt = 0;
            // Makes up to 10000 attempts with a 100 ms pause between them, so a persistently
            // failing URL keeps this loop running for over 1000 seconds.
            while (attempt < 10000)
            {
                try
                {
                    // A throw from the download or from text extraction and saving is swallowed
                    // and counts as a failed attempt. If the download works but saving throws, the
                    // whole file is fetched again.
                    client.DownloadFile(info.url, tempPath);
                    if (autoSaveCheckBox.Checked == true)
                    {
                        SaveTextToFile(ExtractPdfText(tempPath), savePath, info.url);
                    }
                    downloaded = true;
                }
                catch
                {
                }
                if (downloaded == true)
                {
                    break;
                }
                Thread.Sleep(100);
                attempt = attempt + 1;
            }
            client.Dispose();
            // Only a finished download has left this announcement's file to copy.
            if (downloaded == true)
            {
                File.Copy(tempPath, copyPath, true);
            }
            // Starts with the date, code, URL and title. Both branches below then add exactly two
            // more pieces, so the record has the same number of parts whether or not the download
            // worked.
            record = $"{""}";
            record = record + $"{""}" + info.date + $"{""}";
            record = record + $"{""}" + info.code + $"{""}";
            record = record + $"{""}" + info.url + $"{""}" + info.title + $"{""}";
            if (downloaded == true)
            {
                record = record + $"{""}" + info.GetFileName() + $"{""}";
                if (autoSaveCheckBox.Checked == true)
                {
                    record = record + $"{""}" + info.GetFileName() + $"{""}";
                }
                else
                {
                    record = record + $"{""}";
                }
            }
            else
            {
                // Reports the failed announcement to the user but still returns a record, so the
                // caller gets one record per announcement.
                MessageBox.Show($"{""}" + info.ToString());
                record = record + $"{""}";
                record = record + $"{""}";
            }
            record = record + $"{""}";
            return record;
        }

        private void ExportResults(object sender, EventArgs e)
        {
            // The writer is closed before the processes start, so the written content is flushed
            // to disk first.
            StreamWriter writer = new StreamWriter($"{""}");
            string content = $"{""}";
            content = content + $"{""}";
            content = content + $"{""}";
            content = content + $"{""}";
            content = content + $"{""}" + baseUrl + $"{""}";
            content = content + $"{""}" + fileNameSuffix;
            writer.Write(content);
            writer.Close();
            Process.Start($"{""}", $"{""}");
            // With a URL string, Process.Start on .NET Framework opens it through the shell's
            // default handler.
            Process.Start(baseUrl);
        }


        private void OpenResultFile(object sender, EventArgs e)
        {
            // The state is captured before ApplyKeywordFilter resets and recomputes isFullRange,
            // so a change can be detected.
            bool wasFullRange = isFullRange;
            ApplyKeywordFilter();
            if (wasFullRange == true)
            {
                return;
            }
            // Settings are written to the default file only when the code has just matched. An
            // earlier match or no match writes nothing.
            if (isFullRange == true)
            {
                SaveSettings(defaultFileName);
            }
        }


        private void ChooseSaveFile(object sender, EventArgs e)
        {
            saveDialog.FileName = defaultFileName;
            saveDialog.InitialDirectory = Application.StartupPath;
            saveDialog.RestoreDirectory = true;
            // A cancelled dialog leaves the settings unchanged. RestoreDirectory puts the
            // process's current directory back after the dialog closes.
            if (saveDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            SaveSettings(saveDialog.FileName);
            MessageBox.Show($"{""}");
        }
        private void ChooseInputFile(object sender, EventArgs e)
        {
            openDialog.InitialDirectory = Application.StartupPath;
            openDialog.RestoreDirectory = true;
            openDialog.FileName = defaultFileName;
            if (openDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            LoadSettings(openDialog.FileName);
            MessageBox.Show($"{""}");
        }

        private void UpdateCheckBoxState(object sender, EventArgs e)
        {
            // Keeps auto-save tied to the body-match option, which controls whether
            // BuildAnnouncementRecord extracts and saves PDF text.
            if (bodyMatchRadio.Checked == true)
            {
                autoSaveCheckBox.Checked = true;
            }
            else
            {
                autoSaveCheckBox.Checked = false;
            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


    }

}
