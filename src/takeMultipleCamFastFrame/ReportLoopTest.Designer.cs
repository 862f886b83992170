namespace takesnapshot
{
    partial class ReportLoopTest
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportLoopTest));
            this.reportRTB = new System.Windows.Forms.RichTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.totalTimeTB = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.nbLoopTB = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // reportRTB
            // 
            this.reportRTB.Location = new System.Drawing.Point(12, 32);
            this.reportRTB.Name = "reportRTB";
            this.reportRTB.ReadOnly = true;
            this.reportRTB.Size = new System.Drawing.Size(375, 284);
            this.reportRTB.TabIndex = 0;
            this.reportRTB.Text = "";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "It took";
            // 
            // totalTimeTB
            // 
            this.totalTimeTB.Location = new System.Drawing.Point(52, 6);
            this.totalTimeTB.Name = "totalTimeTB";
            this.totalTimeTB.ReadOnly = true;
            this.totalTimeTB.Size = new System.Drawing.Size(102, 20);
            this.totalTimeTB.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(160, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(166, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "to proceed with all requested loop";
            // 
            // nbLoopTB
            // 
            this.nbLoopTB.Location = new System.Drawing.Point(332, 6);
            this.nbLoopTB.Name = "nbLoopTB";
            this.nbLoopTB.ReadOnly = true;
            this.nbLoopTB.Size = new System.Drawing.Size(55, 20);
            this.nbLoopTB.TabIndex = 4;
            // 
            // ReportLoopTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(399, 329);
            this.Controls.Add(this.nbLoopTB);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.totalTimeTB);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.reportRTB);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ReportLoopTest";
            this.Text = "ReportLoopTest";
            this.Load += new System.EventHandler(this.ReportLoopTest_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RichTextBox reportRTB;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox totalTimeTB;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox nbLoopTB;
    }
}
