/*
 * Runs the day-by-day search loop, saves and restores the form's settings in a line-based text
 * file, and reads and writes the per-mode result files. SaveSettings writes fields in a fixed
 * order that LoadSettings reads back one line at a time. A parse failure while loading copies the
 * settings file aside under a timestamped name. TryLoadSavedEntries fills one of two entry lists,
 * chosen by bodyMatchRadio, together with its date, and WriteResultsFile writes those entries back
 * only when that date still matches. The cancel button sets cancelRequested, which the search loop
 * checks between its steps.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace 上市公司公告搜索
{
    public partial class FormSearch : System.Windows.Forms.Form
    {
        /// <summary>
        /// Visits every day from startDate to stopDate inclusive, running SearchDateRange and then
        /// ReadIOListFromNet on that single day; for the 1st through the 3rd that is three passes,
        /// and if stopDate is before startDate nothing runs.
        /// </summary>
        private void SearchEachDayInBothLists(System.DateTime startDate, System.DateTime stopDate)
        {
            System.DateTime day = startDate;
            while (day <= stopDate)
            {
                // Once the loop passes endDate and isFullRange is false, it shows a message naming
                // endDate, exports what has been found so far, and returns without searching the
                // remaining days.
                if (day > endDate && !isFullRange)
                {
                    this.Text = string.Concat(ResourceHost.StringLookup.GetString(6516), day.ToString(ResourceHost.StringLookup.GetString(2850)), ResourceHost.StringLookup.GetString(6528));
                    MessageBox.Show(string.Concat(ResourceHost.StringLookup.GetString(6546), endDate.ToString(ResourceHost.StringLookup.GetString(6570)), ResourceHost.StringLookup.GetString(6596)), ResourceHost.StringLookup.GetString(6654));
                    ExportResults(null, null);
                    return;
                }
                // cancelRequested is never reset here, so once it is set, every later call returns
                // at this point until something else clears it.
                if (cancelRequested)
                {
                    return;
                }
                this.Text = string.Concat(ResourceHost.StringLookup.GetString(6724), day.ToString(ResourceHost.StringLookup.GetString(2850)), ResourceHost.StringLookup.GetString(6528));
                SearchDateRange(day, day);
                // Checking again after SearchDateRange means a cancel during that step skips
                // ReadIOListFromNet for the same day.
                if (cancelRequested)
                {
                    return;
                }
                this.Text = string.Concat(ResourceHost.StringLookup.GetString(6744), day.ToString(ResourceHost.StringLookup.GetString(2850)), ResourceHost.StringLookup.GetString(6528));
                ReadIOListFromNet(day, day);
                day = day.AddDays(1.0);
            }
        }

        private void OnLinkLabelClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(((System.Windows.Forms.LinkLabel)sender).Text);
        }

        private void OnCancelClicked(object sender, System.EventArgs e)
        {
            MessageBox.Show(ResourceHost.StringLookup.GetString(6764));
            // Only the flag is set, so the search step already running finishes first and the loop
            // stops at its next check.
            cancelRequested = true;
        }

        private void OccasionallyOpenPage()
        {
            // Needs more than five controls in resultsPanel; after that, Next(0, 50) yields 0 to
            // 49, and only the value 10 continues, a 1-in-50 chance.
            if (resultsPanel.Controls.Count <= 5)
            {
                return;
            }
            if (new System.Random().Next(0, 50) != 10)
            {
                return;
            }
            Process.Start(ResourceHost.StringLookup.GetString(6780));
        }

        private void HandleFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            OccasionallyOpenPage();
            // Settings are written on close only when defaultFileName does not exist yet, so an
            // existing file is never overwritten here.
            if (File.Exists(defaultFileName))
            {
                return;
            }
            SaveSettings(defaultFileName);
        }

        private void SaveSettings(string path)
        {
            // The line order below must match LoadSettings: agreement flag, keyword line, company
            // codes, four booleans, then the keyword box texts.
            System.IO.StreamWriter writer = File.CreateText(path);
            writer.WriteLine(showAgreement.ToString());
            string text = "";
            foreach (string keyword in keywordList)
            {
                text = string.Concat(text, keyword, ResourceHost.StringLookup.GetString(6418));
            }
            // The text box keyword is appended only in full-range mode and only if it is not
            // already in keywordList, with no separator after it.
            if (!keywordList.Contains(keywordsTextBox.Text.Trim()) && isFullRange)
            {
                text = text + keywordsTextBox.Text.Trim();
            }
            writer.WriteLine(text);
            writer.WriteLine(companyCodesBox.Text.Trim());
            writer.WriteLine(radioAllTypes.Checked.ToString());
            writer.WriteLine(bodyMatchRadio.Checked.ToString());
            writer.WriteLine(listingRadio.Checked.ToString());
            writer.WriteLine(reportAfterSearchCheckBox.Checked.ToString());
            writer.WriteLine(autoSaveCheckBox.Checked.ToString());
            // Empty boxes are skipped, so box positions are not kept: LoadSettings refills the
            // boxes from index 0, which closes any gaps.
            foreach (System.Windows.Forms.TextBox box in keywordBoxes)
            {
                string boxText = box.Text.Trim();
                if (boxText.Length == 0)
                {
                    continue;
                }
                writer.WriteLine(boxText);
            }
            writer.Close();
        }

        private void LoadSettings(string path)
        {
            // Keywords and boxes are cleared before the file check, so a missing file leaves them
            // empty while every other control keeps its value.
            keywordList.Clear();
            using (List<System.Windows.Forms.TextBox>.Enumerator enumerator = keywordBoxes.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.Text = "";
                }
            }
            if (!File.Exists(path))
            {
                return;
            }
            System.IO.StreamReader streamReader = new System.IO.StreamReader(path);
            try
            {
                string text = streamReader.ReadLine();
                // bool.Parse throws on anything but True or False, and a missing line arrives as
                // null and throws too; either way control jumps to the catch, and the fields
                // already assigned keep their new values.
                showAgreement = bool.Parse(text);
                char[] separator = new char[]
                {
                    ','
                };
                text = streamReader.ReadLine();
                // The keyword line is split on commas, and empty pieces are dropped.
                string[] array = text.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < array.Length; i++)
                {
                    string text2 = array[i];
                    keywordList.Add(text2);
                }
                text = streamReader.ReadLine();
                companyCodesBox.Text = text;
                text = streamReader.ReadLine();
                radioAllTypes.Checked = bool.Parse(text);
                // Each stored boolean sets a radio pair to opposite states.
                radioAnyType.Checked = !bool.Parse(text);
                text = streamReader.ReadLine();
                bodyMatchRadio.Checked = bool.Parse(text);
                bodyMismatchRadio.Checked = !bool.Parse(text);
                text = streamReader.ReadLine();
                listingRadio.Checked = bool.Parse(text);
                pickedRangeRadio.Checked = !bool.Parse(text);
                text = streamReader.ReadLine();
                reportAfterSearchCheckBox.Checked = bool.Parse(text);
                text = streamReader.ReadLine();
                autoSaveCheckBox.Checked = bool.Parse(text);
                int num = 0;
                // All remaining lines fill the keyword boxes in order; lines beyond
                // keywordBoxes.Count are read and ignored.
                while ((text = streamReader.ReadLine()) != null)
                {
                    if (num < keywordBoxes.Count)
                    {
                        keywordBoxes[num].Text = text;
                        num++;
                    }
                }
            }
            catch
            {
                // On any failure, the file is copied, overwriting any earlier copy, to a name
                // built from resource strings, the current timestamp and the original path; the
                // partially loaded settings stay in place.
                File.Copy(path, string.Concat(new string[]
                {
                    ResourceHost.StringLookup.GetString(6848), 
                    DateTime.Now.ToString(ResourceHost.StringLookup.GetString(6854)), 
                    ResourceHost.StringLookup.GetString(6848), 
                    path, 
                    ResourceHost.StringLookup.GetString(6888)
                }), true);
            }
            finally
            {
                streamReader.Close();
            }
        }

        /// <summary>
        /// bodyMatchRadio selects the title-mode file and list, and otherwise the URL-mode pair;
        /// the result is whatever TryReadEntries returns.
        /// </summary>
        private bool TryLoadSavedEntries()
        {
            string str = dataFilePath;
            if (bodyMatchRadio.Checked)
            {
                str += ResourceHost.StringLookup.GetString(6898);
                return TryReadEntries(str, titleModeSavedEntries, ref titleModeSavedDate);
            }
            str += ResourceHost.StringLookup.GetString(6914);
            return TryReadEntries(str, urlModeSavedEntries, ref urlModeSavedDate);
        }

        /// <summary>
        /// Returns false if the file is missing or reading fails. The first line becomes lastDate.
        /// Every later line is trimmed and added only if not already present, so duplicates
        /// collapse to one entry.
        /// </summary>
        private static bool TryReadEntries(string path, List<string> entries, ref DateTime lastDate)
        {
            bool result;
            if (!File.Exists(path))
            {
                result = false;
            }
            else
            {
                // The list is cleared only when the file exists, so a failed read can leave it
                // partly filled.
                entries.Clear();
                StreamReader streamReader = new StreamReader(path);
                try
                {
                    string text = streamReader.ReadLine();
                    lastDate = DateTime.Parse(text);
                    while ((text = streamReader.ReadLine()) != null)
                    {
                        if (!entries.Contains(text.Trim()))
                        {
                            entries.Add(text.Trim());
                        }
                    }
                    result = true;
                }
                catch
                {
                    result = false;
                }
                finally
                {
                    streamReader.Close();
                }
            }
            return result;
        }

        private void OnSaveResultsClicked(object sender, System.EventArgs e)
        {
            // There is nothing to save when neither mode has an earliest date.
            if (titleModeEarliestDate == "" && urlModeEarliestDate == "")
            {
                MessageBox.Show(ResourceHost.StringLookup.GetString(6934));
                return;
            }
            // Each call writes nothing if its date text is empty, so only the modes that have
            // results produce a file.
            WriteResultsFile(dataFilePath + ResourceHost.StringLookup.GetString(6898), titleModeEarliestDate, titleModeResults, titleModeSavedDate, titleModeSavedEntries);
            WriteResultsFile(dataFilePath + ResourceHost.StringLookup.GetString(6914), urlModeEarliestDate, urlModeResults, urlModeSavedDate, urlModeSavedEntries);
            MessageBox.Show(ResourceHost.StringLookup.GetString(6954));
        }

        private static void WriteResultsFile(string path, string dateText, List<HunteeInfo> results, DateTime lastDate, List<string> entries)
        {
            if (dateText != "")
            {
                // File.CreateText replaces any earlier file at this path.
                StreamWriter streamWriter = File.CreateText(path);
                streamWriter.WriteLine(dateText);
                foreach (HunteeInfo current in results)
                {
                    // Only results whose date string exactly equals dateText are written.
                    if (dateText == current.date)
                    {
                        streamWriter.WriteLine(current.ToString());
                    }
                }
                // Previously saved entries are carried over only when they belong to the same day
                // as dateText, so a file written again for that day keeps its earlier lines;
                // DateTime.Parse throws if dateText is not a date.
                if (lastDate == DateTime.Parse(dateText))
                {
                    foreach (string s in entries)
                    {
                        streamWriter.WriteLine(s);
                    }
                }
                streamWriter.Close();
            }
        }

        private void OnReportClicked(object sender, System.EventArgs e)
        {
            // A report needs at least one pending result list. titleModeResults takes priority when
            // both are non-empty.
            if (titleModeResults.Count == 0 && urlModeResults.Count == 0)
            {
                MessageBox.Show(ResourceHost.StringLookup.GetString(6978));
                return;
            }
            // Both buttons stay disabled until the report is written, because it is written on the
            // UI thread inside this handler.
            reportButton.Enabled = false;
            searchButton.Enabled = false;
            if (titleModeResults.Count > 0)
            {
                WriteDownloadReport();
            }
            else
            {
                WriteSummaryReport();
            }
            reportButton.Enabled = true;
            searchButton.Enabled = true;
        }
    }
}
