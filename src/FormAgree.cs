using System.Drawing;
using System.Windows.Forms;

namespace 上市公司公告搜索
{
    /// <summary>
    /// The agreement dialog shown by OnFormLoad. The agreement's own text is not in this source.
    /// </summary>
    public class FormAgree : Form
    {
        public CheckBox checkBoxNotShowAgain;
        private Button agreeButton;

        public FormAgree()
        {
            checkBoxNotShowAgain = new CheckBox();
            checkBoxNotShowAgain.AutoSize = true;
            checkBoxNotShowAgain.Location = new Point(12, 20);
            checkBoxNotShowAgain.Text = "Do not show again";

            // On a modal form, a button with a DialogResult closes the form.
            agreeButton = new Button();
            agreeButton.Location = new Point(12, 50);
            agreeButton.Text = "OK";
            agreeButton.DialogResult = DialogResult.OK;

            ClientSize = new Size(260, 90);
            Controls.Add(checkBoxNotShowAgain);
            Controls.Add(agreeButton);
            AcceptButton = agreeButton;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
