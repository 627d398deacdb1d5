/*
 * A modal dialog for choosing the data folder. The constructor fills the text box from
 * Form1.sCurrentFilePath, and Browse opens a folder picker at that text and copies back the chosen
 * path. OK persists the trimmed path first, then updates the shared static, then creates the
 * directory. Both buttons set DialogResult before closing, so the caller that opened the dialog
 * can tell the two outcomes apart.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace BATT1._39
{
    /// <summary>
    /// Setup: the data folder. Its path is the first line of pwer.DDL in Form1.sAppPath, as
    /// Form1_Load reads and writes it. OK stores the new path and creates the folder; Cancel
    /// changes nothing.
    /// </summary>
    public class Form3 : Form
    {
        private Label label1;
        private TextBox textBox1;
        private Button button1;
        private Button button2;
        private Button button3;
        private FolderBrowserDialog folderBrowserDialog1;
        private IContainer components = null;

        public Form3()
        {
            InitializeComponent();
            // The box is filled with the folder already in use, so pressing OK without editing
            // rewrites the same path.
            textBox1.Text = Form1.sCurrentFilePath;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.SelectedPath = textBox1.Text;
            // If the picker is cancelled, the typed text is left as it was.
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                textBox1.Text = folderBrowserDialog1.SelectedPath;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            string sPath = textBox1.Text.Trim();
            // An empty or all-blank entry returns with the dialog still open, so this handler
            // never writes a blank path into pwer.DDL.
            if (sPath == "") return;
            // Passing false overwrites the file, so the path becomes its only line. An IO
            // exception here leaves sCurrentFilePath and the folder untouched.
            StreamWriter wpwer = new StreamWriter(Form1.sAppPath + "\\pwer.DDL", false);
            wpwer.WriteLine(sPath);
            wpwer.Flush();
            wpwer.Close();
            Form1.sCurrentFilePath = sPath;
            if (!Directory.Exists(sPath))
            {
                Directory.CreateDirectory(sPath);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void InitializeComponent()
        {
            label1 = new System.Windows.Forms.Label();
            textBox1 = new System.Windows.Forms.TextBox();
            button1 = new System.Windows.Forms.Button();
            button2 = new System.Windows.Forms.Button();
            button3 = new System.Windows.Forms.Button();
            folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 15);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(70, 15);
            label1.TabIndex = 0;
            label1.Text = "Data folder";
            // 
            // textBox1
            // 
            textBox1.Location = new System.Drawing.Point(12, 36);
            textBox1.Name = "textBox1";
            textBox1.Size = new System.Drawing.Size(360, 21);
            textBox1.TabIndex = 1;
            // 
            // button1
            // 
            button1.Location = new System.Drawing.Point(380, 34);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(80, 25);
            button1.TabIndex = 2;
            button1.Text = "Browse...";
            button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            button2.Location = new System.Drawing.Point(294, 72);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(80, 25);
            button2.TabIndex = 3;
            button2.Text = "OK";
            button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            button3.Location = new System.Drawing.Point(380, 72);
            button3.Name = "button3";
            button3.Size = new System.Drawing.Size(80, 25);
            button3.TabIndex = 4;
            button3.Text = "Cancel";
            button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // Form3
            // 
            AcceptButton = button2;
            CancelButton = button3;
            ClientSize = new System.Drawing.Size(472, 109);
            Controls.Add(button3);
            Controls.Add(button2);
            Controls.Add(button1);
            Controls.Add(textBox1);
            Controls.Add(label1);
            Font = new System.Drawing.Font("Arial", 9F);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Form3";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Setup";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
