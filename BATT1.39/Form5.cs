/*
 * A fixed help page. One label holds the whole text, and the single button closes the form.
 * Because that button is both AcceptButton and CancelButton, Enter and Esc close the form too.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BATT1._39
{
    /// <summary>
    /// Help: what the main window shows and what its three buttons do.
    /// </summary>
    public class Form5 : Form
    {
        private Label label1;
        private Button button1;
        private IContainer components = null;

        public Form5()
        {
            InitializeComponent();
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
            this.Close();
        }

        private void InitializeComponent()
        {
            label1 = new System.Windows.Forms.Label();
            button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(12, 12);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(448, 290);
            label1.TabIndex = 0;
            label1.Text = "MiviRo reads a smart battery through the USB SMBus adapter and shows its registers.\r\n\r\n" +
                "The picture behind the window tells the state: no adapter found, adapter found but no battery, or battery read.\r\n\r\n" +
                "While no adapter answers, the port being tried is shown at the bottom; it is hidden once the adapter is found.\r\n\r\n" +
                "The value boxes show temperature, voltage, current, max error, relative and absolute state of charge, remaining and full charge capacity, cycle count, average time to full, charging current, design capacity and voltage, manufacture date, serial number, device name and chemistry. N/A means no value could be read. The box read last is marked in another colour.\r\n\r\n" +
                "Setup: choose the folder where logs are saved.\r\n" +
                "View Log: show the values as text and save them as <serial number>.txt in that folder.\r\n" +
                "Help: this page.";
            // 
            // button1
            // 
            button1.Location = new System.Drawing.Point(380, 310);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(80, 25);
            button1.TabIndex = 1;
            button1.Text = "OK";
            button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // Form5
            // 
            AcceptButton = button1;
            CancelButton = button1;
            ClientSize = new System.Drawing.Size(472, 347);
            Controls.Add(button1);
            Controls.Add(label1);
            Font = new System.Drawing.Font("Arial", 9F);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Form5";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Help";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
