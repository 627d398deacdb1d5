/*
 * A dialog that shows the text Form1 built from its last reading and can write that same text to a
 * file named after the battery serial number. The constructor copies Form1.SmBusDataTxt once, so
 * the box does not change while the dialog is open. Save writes the static, not the box, and
 * reports either the path or the exception message in label1 instead of throwing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace BATT1._39
{
    /// <summary>
    /// View Log: shows Form1.SmBusDataTxt read-only. Save writes it as BattSn.txt in the data
    /// folder, Form1.sCurrentFilePath, and shows the file's path.
    /// </summary>
    public class Form4 : Form
    {
        private TextBox textBox1;
        private Label label1;
        private Button button1;
        private Button button2;
        private IContainer components = null;

        public Form4()
        {
            InitializeComponent();
            textBox1.Text = Form1.SmBusDataTxt;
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
            // For example, folder C:\Data and BattSn 12345 give C:\Data\12345.txt.
            string sFile = Form1.sCurrentFilePath + "\\" + Form1.BattSn + ".txt";
            try
            {
                // Passing false overwrites an earlier log for the same serial number.
                StreamWriter wlog = new StreamWriter(sFile, false);
                wlog.Write(Form1.SmBusDataTxt);
                wlog.Flush();
                wlog.Close();
                label1.Text = "Saved to " + sFile;
            }
            catch (Exception ex)
            {
                label1.Text = "Not saved: " + ex.Message;
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            textBox1 = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            button1 = new System.Windows.Forms.Button();
            button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            textBox1.Font = new System.Drawing.Font("Courier New", 9F);
            textBox1.Location = new System.Drawing.Point(12, 12);
            textBox1.Multiline = true;
            textBox1.Name = "textBox1";
            textBox1.ReadOnly = true;
            textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            textBox1.Size = new System.Drawing.Size(448, 300);
            textBox1.TabIndex = 0;
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(12, 320);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(448, 30);
            label1.TabIndex = 1;
            // 
            // button1
            // 
            button1.Location = new System.Drawing.Point(294, 356);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(80, 25);
            button1.TabIndex = 2;
            button1.Text = "Save";
            button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            button2.Location = new System.Drawing.Point(380, 356);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(80, 25);
            button2.TabIndex = 3;
            button2.Text = "Close";
            button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Form4
            // 
            CancelButton = button2;
            ClientSize = new System.Drawing.Size(472, 393);
            Controls.Add(button2);
            Controls.Add(button1);
            Controls.Add(label1);
            Controls.Add(textBox1);
            Font = new System.Drawing.Font("Arial", 9F);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Form4";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "View Log";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
