namespace takesnapshot
{
    partial class TakeMultipecamfastFrame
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TakeMultipecamfastFrame));
            this.initBtn = new System.Windows.Forms.Button();
            this.takeFrameBtn = new System.Windows.Forms.Button();
            this.displayBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.RepeatTB = new System.Windows.Forms.TextBox();
            this.LoopTestBtn = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.label2 = new System.Windows.Forms.Label();
            this.ExposureTB = new System.Windows.Forms.TextBox();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // initBtn
            // 
            this.initBtn.Location = new System.Drawing.Point(148, 7);
            this.initBtn.Name = "initBtn";
            this.initBtn.Size = new System.Drawing.Size(90, 23);
            this.initBtn.TabIndex = 2;
            this.initBtn.Text = "Init";
            this.initBtn.UseVisualStyleBackColor = true;
            this.initBtn.Click += new System.EventHandler(this.initBtn_Click);
            // 
            // takeFrameBtn
            // 
            this.takeFrameBtn.Location = new System.Drawing.Point(244, 7);
            this.takeFrameBtn.Name = "takeFrameBtn";
            this.takeFrameBtn.Size = new System.Drawing.Size(90, 23);
            this.takeFrameBtn.TabIndex = 3;
            this.takeFrameBtn.Text = "Take Frames";
            this.takeFrameBtn.UseVisualStyleBackColor = true;
            this.takeFrameBtn.Click += new System.EventHandler(this.takeFrameBtn_Click);
            // 
            // displayBtn
            // 
            this.displayBtn.Location = new System.Drawing.Point(340, 7);
            this.displayBtn.Name = "displayBtn";
            this.displayBtn.Size = new System.Drawing.Size(90, 23);
            this.displayBtn.TabIndex = 4;
            this.displayBtn.Text = "Display Frames";
            this.displayBtn.UseVisualStyleBackColor = true;
            this.displayBtn.Click += new System.EventHandler(this.displayBtn_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "loop repeat";
            // 
            // RepeatTB
            // 
            this.RepeatTB.Location = new System.Drawing.Point(87, 9);
            this.RepeatTB.Name = "RepeatTB";
            this.RepeatTB.Size = new System.Drawing.Size(55, 20);
            this.RepeatTB.TabIndex = 6;
            this.RepeatTB.Text = "1";
            this.RepeatTB.TextChanged += new System.EventHandler(this.RepeatTB_TextChanged);
            // 
            // LoopTestBtn
            // 
            this.LoopTestBtn.Location = new System.Drawing.Point(148, 33);
            this.LoopTestBtn.Name = "LoopTestBtn";
            this.LoopTestBtn.Size = new System.Drawing.Size(90, 23);
            this.LoopTestBtn.TabIndex = 7;
            this.LoopTestBtn.Text = "Loop Test";
            this.LoopTestBtn.UseVisualStyleBackColor = true;
            this.LoopTestBtn.Click += new System.EventHandler(this.LoopTestBtn_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 66);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(490, 22);
            this.statusStrip1.TabIndex = 8;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(200, 16);
            this.toolStripProgressBar1.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Exposure (ms):";
            // 
            // ExposureTB
            // 
            this.ExposureTB.Location = new System.Drawing.Point(87, 35);
            this.ExposureTB.Name = "ExposureTB";
            this.ExposureTB.Size = new System.Drawing.Size(55, 20);
            this.ExposureTB.TabIndex = 10;
            this.ExposureTB.Text = "15";
            // 
            // TakeMultipecamfastFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(490, 88);
            this.Controls.Add(this.ExposureTB);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.LoopTestBtn);
            this.Controls.Add(this.RepeatTB);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.displayBtn);
            this.Controls.Add(this.takeFrameBtn);
            this.Controls.Add(this.initBtn);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TakeMultipecamfastFrame";
            this.Text = "Take Multiple cam fast frame";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button initBtn;
        private System.Windows.Forms.Button takeFrameBtn;
        private System.Windows.Forms.Button displayBtn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox RepeatTB;
        private System.Windows.Forms.Button LoopTestBtn;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox ExposureTB;
    }
}
