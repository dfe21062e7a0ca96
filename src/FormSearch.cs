/*
 * Builds the search window and the state behind it: a grid of keyword text boxes, a stock-code map
 * fetched from the web on a background thread, and a machine-bound code that switches the form
 * into full-range mode. The constructor lays out the boxes and starts FetchInBackground.
 * SyncCodeMap later blocks until that thread has set dataLoaded, and reloads the map on the
 * caller's thread if the fetch failed. OnFormLoad derives fileNameSuffix from WMI data and
 * hashedMachineId from that, and only then calls ApplyKeywordFilter, which needs the hash.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Management;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace 上市公司公告搜索
{
    public partial class FormSearch : Form
    {
        private List<TextBox> keywordBoxes = new List<TextBox>();
        private bool showAgreement = true;
        /// <summary>
        /// A fixed date that OnFormLoad formats into messageLabel.
        /// </summary>
        private DateTime endDate = new DateTime(2017, 3, 30);
        private bool dataLoaded;
        private bool fetchCompleted;
        private Dictionary<String, String> codeLookup = new Dictionary<String, String>();
        private String fileNameSuffix;
        private String hashedMachineId;
        private bool isFullRange;
        private String dataFilePath = ResourceHost.StringLookup.GetString(576);
        private List<HunteeInfo> titleModeResults = new List<HunteeInfo>();
        private String titleModeEarliestDate = "";
        private List<HunteeInfo> urlModeResults = new List<HunteeInfo>();
        private String urlModeEarliestDate = "";
        /// <summary>
        /// Set by TryLoadCodeMap: true when the direct connection (proxy disabled) worked, false
        /// when the system proxy was needed.
        /// </summary>
        private bool downloadSucceeded;
        private bool cancelRequested;
        private String defaultFileName = ResourceHost.StringLookup.GetString(604);
        private List<String> keywordList = new List<String>();
        private DateTime titleModeSavedDate;
        private List<String> titleModeSavedEntries = new List<String>();
        private DateTime urlModeSavedDate;
        private List<String> urlModeSavedEntries = new List<String>();
        private String baseUrl = ResourceHost.StringLookup.GetString(632);
        private String downloadTemplatePath = ResourceHost.StringLookup.GetString(732);
        private String summaryTemplatePath = ResourceHost.StringLookup.GetString(1752);
        private IContainer components;
        private GroupBox criteriaGroupBox;
        private TextBox companyCodesBox;
        private GroupBox keywordGroupBox;
        private TableLayoutPanel keywordLayout;
        private GroupBox rangeGroupBox;
        private Label rangeLabel;
        private DateTimePicker endDatePicker;
        private DateTimePicker startDatePicker;
        private FlowLayoutPanel resultsPanel;
        private Button searchButton;
        private Button cancelButton;
        private GroupBox optionsGroupBox;
        private Label titleLabel;
        private Label sourceLabel;
        private Panel radioPanel;
        private RadioButton radioAnyType;
        private RadioButton radioAllTypes;
        private RadioButton pickedRangeRadio;
        private RadioButton listingRadio;
        private Button saveResultsButton;
        private Button reportButton;
        private Label messageLabel;
        private Panel contentPanel;
        private Label keywordLabel;
        private TextBox keywordsTextBox;
        private Label tipLabel;
        private Label errorLabel;
        private Button saveFileButton;
        private Button importButton;
        private Label fileHintLabel;
        private SaveFileDialog saveDialog;
        private OpenFileDialog openDialog;
        private RadioButton bodyMatchRadio;
        private RadioButton bodyMismatchRadio;
        private CheckBox autoSaveCheckBox;
        private CheckBox reportAfterSearchCheckBox;

        public FormSearch()
        {
            InitializeLayout();

            // Each box gets an equal share of the layout's width. For example, 600 px over 3
            // columns gives 200 px per box.
            int width = keywordLayout.Width / keywordLayout.ColumnCount;
            // Boxes are added column by column, so keywordBoxes lists the first column top to
            // bottom, then the next column.
            for (int column = 0; column < keywordLayout.ColumnCount; column++)
            {
                for (int row = 0; row < keywordLayout.RowCount; row++)
                {
                    TextBox txt = new TextBox();
                    txt.Width = width;
                    keywordBoxes.Add(txt);
                    keywordLayout.Controls.Add(txt, column, row);
                }
            }
            // The code map loads off the UI thread so the form can appear at once. SyncCodeMap is
            // the point that waits for it.
            new Thread(new ThreadStart(FetchInBackground)).Start();
        }

        private void LoadCodeMap(bool useSystemProxy)
        {
            using (WebClient wc = new WebClient())
            {
                if (!useSystemProxy)
                    wc.Proxy = null;

                // The response is split on '|' and '"' with empty pieces dropped. The entries used
                // are tokens 1, 4, 7 and so on, stopping before the last token. With 10 tokens,
                // that means indexes 1, 4 and 7.
                String[] lines = wc.DownloadString(ResourceHost.StringLookup.GetString(2700)).Split(
                    new char[] { '|', '"' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 1; i < lines.Length - 1; i += 3)
                {
                    // Each used token must have at least three '-'-separated parts, or an index
                    // exception escapes to the caller. The third part becomes the key and the
                    // second the value, and a repeated key keeps the last value.
                    String[] item = lines[i].Split(new char[] { '-' });
                    codeLookup[item[2]] = item[1];
                }
            }
        }

        private void FetchInBackground()
        {
            // Both flags are cleared first so SyncCodeMap cannot see a previous run's result.
            dataLoaded = false;
            fetchCompleted = false;
            codeLookup.Clear();
            try
            {
                TryLoadCodeMap();
                fetchCompleted = true;
            }
            catch
            {
                MessageBox.Show(ResourceHost.StringLookup.GetString(2804));
            }
            // dataLoaded is set on both success and failure so that SyncCodeMap's wait always
            // ends. Only fetchCompleted tells them apart.
            dataLoaded = true;
        }

        private void SyncCodeMap()
        {
            while (!dataLoaded)
                Thread.Sleep(100);
            if (fetchCompleted)
                return;
            // A failed fetch may have left part of the map filled in, so it is cleared before the
            // retry. Any exception from this retry reaches the caller.
            codeLookup.Clear();
            TryLoadCodeMap();
            fetchCompleted = true;
        }

        private void TryLoadCodeMap()
        {
            try
            {
                // The direct connection is tried first. If it throws, the system proxy is tried,
                // and a failure there propagates.
                LoadCodeMap(false);
                downloadSucceeded = true;
            }
            catch
            {
                LoadCodeMap(true);
                downloadSucceeded = false;
            }
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            LoadSettings(defaultFileName);
            // The range defaults to today through tomorrow and overrides any dates set by
            // LoadSettings.
            startDatePicker.Value = DateTime.Now;
            endDatePicker.Value = DateTime.Now.AddDays(1);
            fileHintLabel.Text = fileHintLabel.Text.Replace(ResourceHost.StringLookup.GetString(2822),
                ResourceHost.StringLookup.GetString(2834) + defaultFileName + ResourceHost.StringLookup.GetString(2834));
            if (showAgreement)
            {
                FormAgree agree = new FormAgree();
                agree.ShowDialog();
                // Ticking the box in the agreement dialog stops it from being shown on later
                // loads.
                showAgreement = !agree.checkBoxNotShowAgain.Checked;
            }
            messageLabel.Text = messageLabel.Text.Replace(ResourceHost.StringLookup.GetString(2840),
                endDate.ToString(ResourceHost.StringLookup.GetString(2850)));
            // The machine id must exist before its hash, and the hash before ApplyKeywordFilter,
            // which compares against it.
            fileNameSuffix = GetMachineId();
            hashedMachineId = HashMachineId(fileNameSuffix);
            ApplyKeywordFilter();
        }

        private String GetMachineId()
        {
            String id = ResourceHost.StringLookup.GetString(2874);
            // If WMI access throws, the id collected so far is kept, so a machine without those
            // values still gets an id.
            try
            {
                foreach (ManagementObject obj in new ManagementClass(ResourceHost.StringLookup.GetString(2890)).GetInstances())
                {
                    id = id + ResourceHost.StringLookup.GetString(2924) + obj.Properties[ResourceHost.StringLookup.GetString(2930)].Value.ToString();
                }
                foreach (ManagementObject obj in new ManagementObjectSearcher(ResourceHost.StringLookup.GetString(2956)).Get())
                {
                    id = id + ResourceHost.StringLookup.GetString(2924) + obj[ResourceHost.StringLookup.GetString(3018)].ToString();
                }
            }
            catch
            {
            }
            // The Base64 form is cut to at most 27 characters. For example, a 30-byte id encodes
            // to 40 characters and keeps only the first 27.
            id = Convert.ToBase64String(Encoding.UTF8.GetBytes(id));
            int length = id.Length > 27 ? 27 : id.Length;
            id = id.Substring(0, length);
            return id;
        }

        private String HashMachineId(String machineId)
        {
            byte[] data = Encoding.UTF8.GetBytes(machineId + ResourceHost.StringLookup.GetString(3046));
            String hash = Convert.ToBase64String(new MD5CryptoServiceProvider().ComputeHash(data));
            // The slice is chosen from the sum of the id's character codes. For a sum of 100,
            // start = 100 % 7 + 3 = 5 and length = 7 + 100 % 5 = 7. The start always falls in 3..9
            // and the length in 7..11, so the slice ends by position 20 of the 24-character Base64
            // MD5 hash.
            int sum = 0;
            for (int i = 0; i < machineId.Length; i++)
                sum += machineId[i];
            int start = sum % 7 + 3;
            int length = 7 + sum % 5;
            return hash.Substring(start, length);
        }

        private void ApplyKeywordFilter()
        {
            // Reset on every call, so only a current match sets full-range mode.
            isFullRange = false;
            String code = keywordsTextBox.Text.Trim();
            if (code.Length == 0)
            {
                // An empty box is filled from keywordList when one of its entries equals the hash,
                // letting a saved code unlock the form without retyping.
                foreach (String saved in keywordList)
                {
                    if (saved == hashedMachineId)
                    {
                        isFullRange = true;
                        keywordsTextBox.Text = saved;
                        break;
                    }
                }
            }
            else if (code == hashedMachineId)
            {
                isFullRange = true;
            }

            if (isFullRange)
            {
                errorLabel.Text = ResourceHost.StringLookup.GetString(3066);
                messageLabel.Text = ResourceHost.StringLookup.GetString(3078);
                // Masks a matching code in the box. '\0' switches the masking off again.
                keywordsTextBox.PasswordChar = '*';
            }
            else
            {
                errorLabel.Text = ResourceHost.StringLookup.GetString(3152);
                keywordsTextBox.PasswordChar = '\0';
            }
        }
    }
}
