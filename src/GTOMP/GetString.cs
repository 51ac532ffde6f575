/*
 * A multiline text box with an OK button that only closes the form, so callers read the public
 * textBox1 once it closes.
 */
using System;
using System.Windows.Forms;

namespace GTOMP
{
    /// <summary>
    /// Simple modal text-entry dialog; the caller reads textBox1 after OK closes it.
    /// </summary>
    public class GetString : Form
    {
        private System.ComponentModel.IContainer components;
        private Button button1;
        public TextBox textBox1;

        public GetString()
        {
            InitializeComponent();
        }
        private void button1_Click(object sender, EventArgs e)
        {
            // Closing leaves textBox1's contents in place for the caller.
            Close();
        }

        private void GetString_Activated(object sender, EventArgs e)
        {
            // Puts focus on the text box every time the dialog activates, so typing can start at
            // once.
            textBox1.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GetString));
            this.button1 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(159, 116);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(112, 36);
            this.button1.TabIndex = 0;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(15, 13);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(255, 92);
            this.textBox1.TabIndex = 1;
            // 
            // GetString
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 164);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GetString";
            this.Text = "GTO / Enter string.";
            this.Activated += new System.EventHandler(this.GetString_Activated);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
