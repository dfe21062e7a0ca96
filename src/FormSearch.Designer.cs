using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace 上市公司公告搜索
{
    public partial class FormSearch : Form
    {
        private void InitializeLayout()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormSearch));
            this.criteriaGroupBox = new GroupBox();
            this.companyCodesBox = new TextBox();
            this.keywordGroupBox = new GroupBox();
            this.bodyMismatchRadio = new RadioButton();
            this.bodyMatchRadio = new RadioButton();
            this.keywordLayout = new TableLayoutPanel();
            this.rangeGroupBox = new GroupBox();
            this.listingRadio = new RadioButton();
            this.pickedRangeRadio = new RadioButton();
            this.rangeLabel = new Label();
            this.endDatePicker = new DateTimePicker();
            this.startDatePicker = new DateTimePicker();
            this.resultsPanel = new FlowLayoutPanel();
            this.searchButton = new Button();
            this.cancelButton = new Button();
            this.optionsGroupBox = new GroupBox();
            this.radioPanel = new Panel();
            this.radioAnyType = new RadioButton();
            this.radioAllTypes = new RadioButton();
            this.sourceLabel = new Label();
            this.titleLabel = new Label();
            this.saveResultsButton = new Button();
            this.reportButton = new Button();
            this.messageLabel = new Label();
            this.contentPanel = new Panel();
            this.errorLabel = new Label();
            this.keywordsTextBox = new TextBox();
            this.tipLabel = new Label();
            this.keywordLabel = new Label();
            this.saveFileButton = new Button();
            this.importButton = new Button();
            this.fileHintLabel = new Label();
            this.saveDialog = new SaveFileDialog();
            this.openDialog = new OpenFileDialog();
            this.autoSaveCheckBox = new CheckBox();
            this.reportAfterSearchCheckBox = new CheckBox();
            this.criteriaGroupBox.SuspendLayout();
            this.keywordGroupBox.SuspendLayout();
            this.rangeGroupBox.SuspendLayout();
            this.optionsGroupBox.SuspendLayout();
            this.radioPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();

            this.criteriaGroupBox.BackColor = Color.Transparent;
            this.criteriaGroupBox.Controls.Add(this.companyCodesBox);
            this.criteriaGroupBox.Location = new Point(19, 61);
            this.criteriaGroupBox.Name = ResourceHost.StringLookup.GetString(8968);
            this.criteriaGroupBox.Size = new Size(418, 71);
            this.criteriaGroupBox.TabIndex = 2;
            this.criteriaGroupBox.TabStop = false;
            this.criteriaGroupBox.Text = ResourceHost.StringLookup.GetString(8990);

            this.companyCodesBox.Location = new Point(6, 45);
            this.companyCodesBox.Name = ResourceHost.StringLookup.GetString(9182);
            this.companyCodesBox.Size = new Size(406, 20);
            this.companyCodesBox.TabIndex = 3;

            this.keywordGroupBox.BackColor = Color.Transparent;
            this.keywordGroupBox.Controls.Add(this.bodyMismatchRadio);
            this.keywordGroupBox.Controls.Add(this.bodyMatchRadio);
            this.keywordGroupBox.Controls.Add(this.keywordLayout);
            this.keywordGroupBox.Location = new Point(19, 151);
            this.keywordGroupBox.Name = ResourceHost.StringLookup.GetString(9210);
            this.keywordGroupBox.Size = new Size(418, 456);
            this.keywordGroupBox.TabIndex = 3;
            this.keywordGroupBox.TabStop = false;
            this.keywordGroupBox.Text = ResourceHost.StringLookup.GetString(9232);

            this.bodyMismatchRadio.AutoSize = true;
            this.bodyMismatchRadio.Location = new Point(6, 86);
            this.bodyMismatchRadio.Name = ResourceHost.StringLookup.GetString(9496);
            this.bodyMismatchRadio.Size = new Size(343, 30);
            this.bodyMismatchRadio.TabIndex = 1;
            this.bodyMismatchRadio.Text = ResourceHost.StringLookup.GetString(9536);
            this.bodyMismatchRadio.UseVisualStyleBackColor = true;

            this.bodyMatchRadio.AutoSize = true;
            this.bodyMatchRadio.Checked = true;
            this.bodyMatchRadio.Location = new Point(6, 63);
            this.bodyMatchRadio.Name = ResourceHost.StringLookup.GetString(9634);
            this.bodyMatchRadio.Size = new Size(373, 17);
            this.bodyMatchRadio.TabIndex = 1;
            this.bodyMatchRadio.TabStop = true;
            this.bodyMatchRadio.Text = ResourceHost.StringLookup.GetString(9670);
            this.bodyMatchRadio.UseVisualStyleBackColor = true;
            this.bodyMatchRadio.CheckedChanged += new System.EventHandler(this.UpdateCheckBoxState);

            this.keywordLayout.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.keywordLayout.ColumnCount = 1;
            this.keywordLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.keywordLayout.Dock = DockStyle.Bottom;
            this.keywordLayout.Location = new Point(3, 142);
            this.keywordLayout.Name = ResourceHost.StringLookup.GetString(9732);
            this.keywordLayout.RowCount = 10;
            this.keywordLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.keywordLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.keywordLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.keywordLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.keywordLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.keywordLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.keywordLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.keywordLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.keywordLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.keywordLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.keywordLayout.Size = new Size(412, 311);
            this.keywordLayout.TabIndex = 0;

            this.rangeGroupBox.BackColor = Color.White;
            this.rangeGroupBox.Controls.Add(this.listingRadio);
            this.rangeGroupBox.Controls.Add(this.pickedRangeRadio);
            this.rangeGroupBox.Controls.Add(this.rangeLabel);
            this.rangeGroupBox.Controls.Add(this.endDatePicker);
            this.rangeGroupBox.Controls.Add(this.startDatePicker);
            this.rangeGroupBox.Location = new Point(484, 38);
            this.rangeGroupBox.Name = ResourceHost.StringLookup.GetString(9770);
            this.rangeGroupBox.Size = new Size(418, 93);
            this.rangeGroupBox.TabIndex = 6;
            this.rangeGroupBox.TabStop = false;
            this.rangeGroupBox.Text = ResourceHost.StringLookup.GetString(9792);

            this.listingRadio.AutoSize = true;
            this.listingRadio.Location = new Point(19, 26);
            this.listingRadio.Name = ResourceHost.StringLookup.GetString(9804);
            this.listingRadio.Size = new Size(295, 17);
            this.listingRadio.TabIndex = 5;
            this.listingRadio.Text = ResourceHost.StringLookup.GetString(5634);
            this.listingRadio.UseVisualStyleBackColor = true;

            this.pickedRangeRadio.AutoSize = true;
            this.pickedRangeRadio.Checked = true;
            this.pickedRangeRadio.Location = new Point(19, 58);
            this.pickedRangeRadio.Name = ResourceHost.StringLookup.GetString(9858);
            this.pickedRangeRadio.Size = new Size(109, 17);
            this.pickedRangeRadio.TabIndex = 4;
            this.pickedRangeRadio.TabStop = true;
            this.pickedRangeRadio.Text = ResourceHost.StringLookup.GetString(9902);
            this.pickedRangeRadio.UseVisualStyleBackColor = true;

            this.rangeLabel.AutoSize = true;
            this.rangeLabel.Location = new Point(269, 63);
            this.rangeLabel.Name = ResourceHost.StringLookup.GetString(434);
            this.rangeLabel.Size = new Size(19, 13);
            this.rangeLabel.TabIndex = 3;
            this.rangeLabel.Text = ResourceHost.StringLookup.GetString(4518);

            this.endDatePicker.Location = new Point(294, 58);
            this.endDatePicker.Name = ResourceHost.StringLookup.GetString(9920);
            this.endDatePicker.Size = new Size(118, 20);
            this.endDatePicker.TabIndex = 2;

            this.startDatePicker.Location = new Point(136, 58);
            this.startDatePicker.Name = ResourceHost.StringLookup.GetString(9958);
            this.startDatePicker.Size = new Size(118, 20);
            this.startDatePicker.TabIndex = 2;

            this.resultsPanel.AutoScroll = true;
            this.resultsPanel.BorderStyle = BorderStyle.FixedSingle;
            this.resultsPanel.Location = new Point(484, 188);
            this.resultsPanel.Name = ResourceHost.StringLookup.GetString(10000);
            this.resultsPanel.Size = new Size(418, 516);
            this.resultsPanel.TabIndex = 7;

            this.searchButton.Location = new Point(484, 137);
            this.searchButton.Name = ResourceHost.StringLookup.GetString(10036);
            this.searchButton.Size = new Size(75, 23);
            this.searchButton.TabIndex = 1;
            this.searchButton.Text = ResourceHost.StringLookup.GetString(5462);
            this.searchButton.UseVisualStyleBackColor = true;
            this.searchButton.Click += new System.EventHandler(this.SearchButtonClick);

            this.cancelButton.Enabled = false;
            this.cancelButton.Location = new Point(580, 137);
            this.cancelButton.Name = ResourceHost.StringLookup.GetString(10062);
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = ResourceHost.StringLookup.GetString(10096);
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);

            this.optionsGroupBox.BackColor = Color.White;
            this.optionsGroupBox.Controls.Add(this.radioPanel);
            this.optionsGroupBox.Controls.Add(this.criteriaGroupBox);
            this.optionsGroupBox.Controls.Add(this.keywordGroupBox);
            this.optionsGroupBox.Location = new Point(12, 82);
            this.optionsGroupBox.Name = ResourceHost.StringLookup.GetString(10108);
            this.optionsGroupBox.Size = new Size(453, 622);
            this.optionsGroupBox.TabIndex = 5;
            this.optionsGroupBox.TabStop = false;
            this.optionsGroupBox.Text = ResourceHost.StringLookup.GetString(10130);

            this.radioPanel.BackColor = Color.Transparent;
            this.radioPanel.Controls.Add(this.radioAnyType);
            this.radioPanel.Controls.Add(this.radioAllTypes);
            this.radioPanel.Controls.Add(this.sourceLabel);
            this.radioPanel.Location = new Point(19, 18);
            this.radioPanel.Margin = new Padding(0);
            this.radioPanel.Name = ResourceHost.StringLookup.GetString(10142);
            this.radioPanel.Size = new Size(418, 31);
            this.radioPanel.TabIndex = 1;

            this.radioAnyType.AutoSize = true;
            this.radioAnyType.Location = new Point(363, 7);
            this.radioAnyType.Name = ResourceHost.StringLookup.GetString(10158);
            this.radioAnyType.Size = new Size(37, 17);
            this.radioAnyType.TabIndex = 11;
            this.radioAnyType.Text = ResourceHost.StringLookup.GetString(10212);
            this.radioAnyType.UseVisualStyleBackColor = true;

            this.radioAllTypes.AutoSize = true;
            this.radioAllTypes.Checked = true;
            this.radioAllTypes.Location = new Point(312, 7);
            this.radioAllTypes.Name = ResourceHost.StringLookup.GetString(10218);
            this.radioAllTypes.Size = new Size(37, 17);
            this.radioAllTypes.TabIndex = 11;
            this.radioAllTypes.TabStop = true;
            this.radioAllTypes.Text = ResourceHost.StringLookup.GetString(10274);
            this.radioAllTypes.UseVisualStyleBackColor = true;

            this.sourceLabel.AutoSize = true;
            this.sourceLabel.Location = new Point(7, 9);
            this.sourceLabel.Name = ResourceHost.StringLookup.GetString(10280);
            this.sourceLabel.Size = new Size(275, 13);
            this.sourceLabel.TabIndex = 10;
            this.sourceLabel.Text = ResourceHost.StringLookup.GetString(10296);

            this.titleLabel.AutoSize = true;
            this.titleLabel.Location = new Point(686, 172);
            this.titleLabel.Name = ResourceHost.StringLookup.GetString(10350);
            this.titleLabel.Size = new Size(55, 13);
            this.titleLabel.TabIndex = 10;
            this.titleLabel.Text = ResourceHost.StringLookup.GetString(10366);

            this.saveResultsButton.Location = new Point(686, 137);
            this.saveResultsButton.Name = ResourceHost.StringLookup.GetString(10378);
            this.saveResultsButton.Size = new Size(98, 23);
            this.saveResultsButton.TabIndex = 11;
            this.saveResultsButton.Text = ResourceHost.StringLookup.GetString(10424);
            this.saveResultsButton.UseVisualStyleBackColor = true;
            this.saveResultsButton.Click += new System.EventHandler(this.OnSaveResultsClicked);

            this.reportButton.Location = new Point(812, 137);
            this.reportButton.Name = ResourceHost.StringLookup.GetString(10440);
            this.reportButton.Size = new Size(75, 23);
            this.reportButton.TabIndex = 12;
            this.reportButton.Text = ResourceHost.StringLookup.GetString(10468);
            this.reportButton.UseVisualStyleBackColor = true;
            this.reportButton.Click += new System.EventHandler(this.OnReportClicked);

            this.messageLabel.Anchor = AnchorStyles.Left;
            this.messageLabel.AutoSize = true;
            this.messageLabel.Location = new Point(12, 5);
            this.messageLabel.Name = ResourceHost.StringLookup.GetString(10480);
            this.messageLabel.Size = new Size(346, 13);
            this.messageLabel.TabIndex = 0;
            this.messageLabel.Text = ResourceHost.StringLookup.GetString(10502);

            this.contentPanel.BackColor = Color.White;
            this.contentPanel.Controls.Add(this.errorLabel);
            this.contentPanel.Controls.Add(this.keywordsTextBox);
            this.contentPanel.Controls.Add(this.tipLabel);
            this.contentPanel.Controls.Add(this.keywordLabel);
            this.contentPanel.Controls.Add(this.messageLabel);
            this.contentPanel.Location = new Point(12, 6);
            this.contentPanel.Margin = new Padding(0);
            this.contentPanel.Name = ResourceHost.StringLookup.GetString(10566);
            this.contentPanel.Size = new Size(892, 23);
            this.contentPanel.TabIndex = 10;

            this.errorLabel.AutoSize = true;
            this.errorLabel.Location = new Point(798, 5);
            this.errorLabel.Name = ResourceHost.StringLookup.GetString(10582);
            this.errorLabel.Size = new Size(55, 13);
            this.errorLabel.TabIndex = 4;
            this.errorLabel.Text = ResourceHost.StringLookup.GetString(3152);

            this.keywordsTextBox.Location = new Point(692, 2);
            this.keywordsTextBox.Name = ResourceHost.StringLookup.GetString(10602);
            this.keywordsTextBox.Size = new Size(100, 20);
            this.keywordsTextBox.TabIndex = 3;
            this.keywordsTextBox.DoubleClick += new System.EventHandler(this.OpenResultFile);

            this.tipLabel.AutoSize = true;
            this.tipLabel.Location = new Point(643, 5);
            this.tipLabel.Name = ResourceHost.StringLookup.GetString(10626);
            this.tipLabel.Size = new Size(43, 13);
            this.tipLabel.TabIndex = 2;
            this.tipLabel.Text = ResourceHost.StringLookup.GetString(10642);

            this.keywordLabel.AutoSize = true;
            this.keywordLabel.Font = new Font(ResourceHost.StringLookup.GetString(90), 8.25f, FontStyle.Underline, GraphicsUnit.Point, (byte)0);
            this.keywordLabel.ForeColor = Color.Blue;
            this.keywordLabel.Location = new Point(410, 5);
            this.keywordLabel.Name = ResourceHost.StringLookup.GetString(10652);
            this.keywordLabel.Size = new Size(223, 13);
            this.keywordLabel.TabIndex = 1;
            this.keywordLabel.Text = ResourceHost.StringLookup.GetString(10672);
            this.keywordLabel.Click += new System.EventHandler(this.ExportResults);

            this.saveFileButton.Location = new Point(41, 40);
            this.saveFileButton.Name = ResourceHost.StringLookup.GetString(10712);
            this.saveFileButton.Size = new Size(93, 23);
            this.saveFileButton.TabIndex = 13;
            this.saveFileButton.Text = ResourceHost.StringLookup.GetString(10750);
            this.saveFileButton.UseVisualStyleBackColor = true;
            this.saveFileButton.Click += new System.EventHandler(this.ChooseSaveFile);

            this.importButton.Location = new Point(160, 40);
            this.importButton.Name = ResourceHost.StringLookup.GetString(10766);
            this.importButton.Size = new Size(88, 23);
            this.importButton.TabIndex = 13;
            this.importButton.Text = ResourceHost.StringLookup.GetString(10804);
            this.importButton.UseVisualStyleBackColor = true;
            this.importButton.Click += new System.EventHandler(this.ChooseInputFile);

            this.fileHintLabel.Location = new Point(277, 38);
            this.fileHintLabel.Name = ResourceHost.StringLookup.GetString(10820);
            this.fileHintLabel.Size = new Size(166, 30);
            this.fileHintLabel.TabIndex = 14;
            this.fileHintLabel.Text = ResourceHost.StringLookup.GetString(10858);

            this.openDialog.FileName = ResourceHost.StringLookup.GetString(10896);

            this.autoSaveCheckBox.AutoSize = true;
            this.autoSaveCheckBox.Location = new Point(799, 165);
            this.autoSaveCheckBox.Name = ResourceHost.StringLookup.GetString(10930);
            this.autoSaveCheckBox.Size = new Size(100, 17);
            this.autoSaveCheckBox.TabIndex = 15;
            this.autoSaveCheckBox.Text = ResourceHost.StringLookup.GetString(10964);
            this.autoSaveCheckBox.UseVisualStyleBackColor = true;

            this.reportAfterSearchCheckBox.AutoSize = true;
            this.reportAfterSearchCheckBox.Location = new Point(484, 165);
            this.reportAfterSearchCheckBox.Name = ResourceHost.StringLookup.GetString(10988);
            this.reportAfterSearchCheckBox.Size = new Size(170, 17);
            this.reportAfterSearchCheckBox.TabIndex = 16;
            this.reportAfterSearchCheckBox.Text = ResourceHost.StringLookup.GetString(11036);
            this.reportAfterSearchCheckBox.UseVisualStyleBackColor = true;

            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(913, 716);
            this.Controls.Add(this.reportAfterSearchCheckBox);
            this.Controls.Add(this.autoSaveCheckBox);
            this.Controls.Add(this.fileHintLabel);
            this.Controls.Add(this.importButton);
            this.Controls.Add(this.saveFileButton);
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.reportButton);
            this.Controls.Add(this.saveResultsButton);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.optionsGroupBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.searchButton);
            this.Controls.Add(this.resultsPanel);
            this.Controls.Add(this.rangeGroupBox);
            this.Icon = (Icon)resources.GetObject(ResourceHost.StringLookup.GetString(11064));
            this.Name = ResourceHost.StringLookup.GetString(11088);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = ResourceHost.StringLookup.GetString(11112);
            this.FormClosing += new FormClosingEventHandler(this.HandleFormClosing);
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.criteriaGroupBox.ResumeLayout(false);
            this.criteriaGroupBox.PerformLayout();
            this.keywordGroupBox.ResumeLayout(false);
            this.keywordGroupBox.PerformLayout();
            this.rangeGroupBox.ResumeLayout(false);
            this.rangeGroupBox.PerformLayout();
            this.optionsGroupBox.ResumeLayout(false);
            this.radioPanel.ResumeLayout(false);
            this.radioPanel.PerformLayout();
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
