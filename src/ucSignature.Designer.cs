namespace GSignatureApplication
{
    partial class ucSignature
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucSignature));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelHeaderRight = new System.Windows.Forms.Panel();
            this.btnSwitchToMCASign = new System.Windows.Forms.Button();
            this.picBtnClose = new GSignatureApplication.Controls.PicButton();
            this.imageListClose = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.axCamViewOCX1 = new AxCamView.AxCamViewOCX();
            this.panelHeaderLeft = new System.Windows.Forms.Panel();
            this.picBtnSaveFile = new GSignatureApplication.Controls.PicButton();
            this.imageListSave = new System.Windows.Forms.ImageList(this.components);
            this.picbtnOpenFile = new GSignatureApplication.Controls.PicButton();
            this.imageListOpen = new System.Windows.Forms.ImageList(this.components);
            this.picbtnSign = new GSignatureApplication.Controls.PicButton();
            this.imageListSign = new System.Windows.Forms.ImageList(this.components);
            this.picbtnBatSign = new GSignatureApplication.Controls.PicButton();
            this.imageListBatSign = new System.Windows.Forms.ImageList(this.components);
            this.picbtnSubmit = new GSignatureApplication.Controls.PicButton();
            this.imageListSubmit = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.panelHeaderRight.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axCamViewOCX1)).BeginInit();
            this.panelHeaderLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 246F));
            this.tableLayoutPanel1.Controls.Add(this.panelHeaderRight, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panelHeaderLeft, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(800, 462);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panelHeaderRight
            // 
            this.panelHeaderRight.Controls.Add(this.btnSwitchToMCASign);
            this.panelHeaderRight.Controls.Add(this.picBtnClose);
            this.panelHeaderRight.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeaderRight.Location = new System.Drawing.Point(557, 3);
            this.panelHeaderRight.Name = "panelHeaderRight";
            this.panelHeaderRight.Size = new System.Drawing.Size(240, 40);
            this.panelHeaderRight.TabIndex = 3;
            // 
            // btnSwitchToMCASign
            // 
            this.btnSwitchToMCASign.BackColor = System.Drawing.Color.CornflowerBlue;
            this.btnSwitchToMCASign.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSwitchToMCASign.ForeColor = System.Drawing.Color.White;
            this.btnSwitchToMCASign.Location = new System.Drawing.Point(140, 10);
            this.btnSwitchToMCASign.Margin = new System.Windows.Forms.Padding(0);
            this.btnSwitchToMCASign.Name = "btnSwitchToMCASign";
            this.btnSwitchToMCASign.Size = new System.Drawing.Size(75, 23);
            this.btnSwitchToMCASign.TabIndex = 7;
            this.btnSwitchToMCASign.Text = "移动CA签章";
            this.btnSwitchToMCASign.UseVisualStyleBackColor = false;
            this.btnSwitchToMCASign.Click += new System.EventHandler(this.btnSwitchToMCASign_Click);
            // 
            // picBtnClose
            // 
            this.picBtnClose.BackColor = System.Drawing.Color.Transparent;
            this.picBtnClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picBtnClose.BackgroundImage")));
            this.picBtnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picBtnClose.ForeColor = System.Drawing.SystemColors.Window;
            this.picBtnClose.ImageList = this.imageListClose;
            this.picBtnClose.ImeMode = System.Windows.Forms.ImeMode.On;
            this.picBtnClose.Location = new System.Drawing.Point(33, 7);
            this.picBtnClose.Margin = new System.Windows.Forms.Padding(4);
            this.picBtnClose.Name = "picBtnClose";
            this.picBtnClose.Size = new System.Drawing.Size(97, 27);
            this.picBtnClose.TabIndex = 4;
            // 
            // imageListClose
            // 
            this.imageListClose.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListClose.ImageStream")));
            this.imageListClose.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListClose.Images.SetKeyName(0, "forbidden.png");
            this.imageListClose.Images.SetKeyName(1, "hover.png");
            this.imageListClose.Images.SetKeyName(2, "click.png");
            this.imageListClose.Images.SetKeyName(3, "default.png");
            // 
            // panel2
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel2, 2);
            this.panel2.Controls.Add(this.axCamViewOCX1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 49);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(794, 410);
            this.panel2.TabIndex = 2;
            // 
            // axCamViewOCX1
            // 
            this.axCamViewOCX1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axCamViewOCX1.Location = new System.Drawing.Point(0, 0);
            this.axCamViewOCX1.Name = "axCamViewOCX1";
            this.axCamViewOCX1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axCamViewOCX1.OcxState")));
            this.axCamViewOCX1.Size = new System.Drawing.Size(794, 410);
            this.axCamViewOCX1.TabIndex = 0;
            // 
            // panelHeaderLeft
            // 
            this.panelHeaderLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelHeaderLeft.Controls.Add(this.picBtnSaveFile);
            this.panelHeaderLeft.Controls.Add(this.picbtnOpenFile);
            this.panelHeaderLeft.Controls.Add(this.picbtnSign);
            this.panelHeaderLeft.Controls.Add(this.picbtnBatSign);
            this.panelHeaderLeft.Controls.Add(this.picbtnSubmit);
            this.panelHeaderLeft.Location = new System.Drawing.Point(3, 3);
            this.panelHeaderLeft.Name = "panelHeaderLeft";
            this.panelHeaderLeft.Size = new System.Drawing.Size(548, 40);
            this.panelHeaderLeft.TabIndex = 1;
            // 
            // picBtnSaveFile
            // 
            this.picBtnSaveFile.BackColor = System.Drawing.Color.Transparent;
            this.picBtnSaveFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picBtnSaveFile.BackgroundImage")));
            this.picBtnSaveFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picBtnSaveFile.ForeColor = System.Drawing.SystemColors.Window;
            this.picBtnSaveFile.ImageList = this.imageListSave;
            this.picBtnSaveFile.ImeMode = System.Windows.Forms.ImeMode.On;
            this.picBtnSaveFile.Location = new System.Drawing.Point(444, 8);
            this.picBtnSaveFile.Margin = new System.Windows.Forms.Padding(4);
            this.picBtnSaveFile.Name = "picBtnSaveFile";
            this.picBtnSaveFile.Size = new System.Drawing.Size(97, 27);
            this.picBtnSaveFile.TabIndex = 5;
            this.picBtnSaveFile.Click += new System.EventHandler(this.picBtnSaveFile_Click);
            // 
            // imageListSave
            // 
            this.imageListSave.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSave.ImageStream")));
            this.imageListSave.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListSave.Images.SetKeyName(0, "default.png");
            this.imageListSave.Images.SetKeyName(1, "hover.png");
            this.imageListSave.Images.SetKeyName(2, "click.png");
            this.imageListSave.Images.SetKeyName(3, "forbidden.png");
            // 
            // picbtnOpenFile
            // 
            this.picbtnOpenFile.BackColor = System.Drawing.Color.Transparent;
            this.picbtnOpenFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picbtnOpenFile.BackgroundImage")));
            this.picbtnOpenFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picbtnOpenFile.ForeColor = System.Drawing.SystemColors.Window;
            this.picbtnOpenFile.ImageList = this.imageListOpen;
            this.picbtnOpenFile.ImeMode = System.Windows.Forms.ImeMode.On;
            this.picbtnOpenFile.Location = new System.Drawing.Point(10, 8);
            this.picbtnOpenFile.Margin = new System.Windows.Forms.Padding(5);
            this.picbtnOpenFile.Name = "picbtnOpenFile";
            this.picbtnOpenFile.Size = new System.Drawing.Size(97, 27);
            this.picbtnOpenFile.TabIndex = 1;
            this.picbtnOpenFile.Click += new System.EventHandler(this.picbtnOpenFile_Click);
            // 
            // imageListOpen
            // 
            this.imageListOpen.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListOpen.ImageStream")));
            this.imageListOpen.TransparentColor = System.Drawing.Color.WhiteSmoke;
            this.imageListOpen.Images.SetKeyName(0, "default.png");
            this.imageListOpen.Images.SetKeyName(1, "hover.png");
            this.imageListOpen.Images.SetKeyName(2, "click.png");
            this.imageListOpen.Images.SetKeyName(3, "forbidden.png");
            // 
            // picbtnSign
            // 
            this.picbtnSign.BackColor = System.Drawing.Color.Transparent;
            this.picbtnSign.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picbtnSign.BackgroundImage")));
            this.picbtnSign.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picbtnSign.ForeColor = System.Drawing.SystemColors.Window;
            this.picbtnSign.ImageList = this.imageListSign;
            this.picbtnSign.ImeMode = System.Windows.Forms.ImeMode.On;
            this.picbtnSign.Location = new System.Drawing.Point(117, 8);
            this.picbtnSign.Margin = new System.Windows.Forms.Padding(5);
            this.picbtnSign.Name = "picbtnSign";
            this.picbtnSign.Size = new System.Drawing.Size(97, 27);
            this.picbtnSign.TabIndex = 2;
            this.picbtnSign.Click += new System.EventHandler(this.picbtnSign_Click);
            // 
            // imageListSign
            // 
            this.imageListSign.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSign.ImageStream")));
            this.imageListSign.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListSign.Images.SetKeyName(0, "default.png");
            this.imageListSign.Images.SetKeyName(1, "hover.png");
            this.imageListSign.Images.SetKeyName(2, "click.png");
            this.imageListSign.Images.SetKeyName(3, "forbidden.png");
            // 
            // picbtnBatSign
            // 
            this.picbtnBatSign.BackColor = System.Drawing.Color.Transparent;
            this.picbtnBatSign.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picbtnBatSign.BackgroundImage")));
            this.picbtnBatSign.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picbtnBatSign.ForeColor = System.Drawing.SystemColors.Window;
            this.picbtnBatSign.ImageList = this.imageListBatSign;
            this.picbtnBatSign.ImeMode = System.Windows.Forms.ImeMode.On;
            this.picbtnBatSign.Location = new System.Drawing.Point(226, 8);
            this.picbtnBatSign.Margin = new System.Windows.Forms.Padding(4);
            this.picbtnBatSign.Name = "picbtnBatSign";
            this.picbtnBatSign.Size = new System.Drawing.Size(97, 27);
            this.picbtnBatSign.TabIndex = 3;
            this.picbtnBatSign.Click += new System.EventHandler(this.picbtnBatSign_Click);
            // 
            // imageListBatSign
            // 
            this.imageListBatSign.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBatSign.ImageStream")));
            this.imageListBatSign.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListBatSign.Images.SetKeyName(0, "default.png");
            this.imageListBatSign.Images.SetKeyName(1, "hover.png");
            this.imageListBatSign.Images.SetKeyName(2, "click.png");
            this.imageListBatSign.Images.SetKeyName(3, "forbidden.png");
            // 
            // picbtnSubmit
            // 
            this.picbtnSubmit.BackColor = System.Drawing.Color.Transparent;
            this.picbtnSubmit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picbtnSubmit.BackgroundImage")));
            this.picbtnSubmit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picbtnSubmit.ForeColor = System.Drawing.SystemColors.Window;
            this.picbtnSubmit.ImageList = this.imageListSubmit;
            this.picbtnSubmit.ImeMode = System.Windows.Forms.ImeMode.On;
            this.picbtnSubmit.Location = new System.Drawing.Point(335, 8);
            this.picbtnSubmit.Margin = new System.Windows.Forms.Padding(4);
            this.picbtnSubmit.Name = "picbtnSubmit";
            this.picbtnSubmit.Size = new System.Drawing.Size(97, 27);
            this.picbtnSubmit.TabIndex = 4;
            this.picbtnSubmit.Click += new System.EventHandler(this.picbtnSubmit_Click);
            // 
            // imageListSubmit
            // 
            this.imageListSubmit.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSubmit.ImageStream")));
            this.imageListSubmit.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListSubmit.Images.SetKeyName(0, "default.png");
            this.imageListSubmit.Images.SetKeyName(1, "hover.png");
            this.imageListSubmit.Images.SetKeyName(2, "click.png");
            this.imageListSubmit.Images.SetKeyName(3, "forbidden.png");
            // 
            // ucSignature
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ucSignature";
            this.Size = new System.Drawing.Size(800, 462);
            this.Load += new System.EventHandler(this.ucSignature_Load);
            this.Resize += new System.EventHandler(this.ucSignature_Resize);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panelHeaderRight.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axCamViewOCX1)).EndInit();
            this.panelHeaderLeft.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panelHeaderLeft;
        private System.Windows.Forms.Panel panel2;
        private AxCamView.AxCamViewOCX axCamViewOCX1;
        private System.Windows.Forms.ImageList imageListClose;
        private Controls.PicButton picbtnBatSign;
        internal Controls.PicButton picbtnSubmit;
        private System.Windows.Forms.ImageList imageListOpen;
        private System.Windows.Forms.ImageList imageListSign;
        private System.Windows.Forms.ImageList imageListSubmit;
        private GSignatureApplication.Controls.PicButton picbtnSign;
        private System.Windows.Forms.ImageList imageListBatSign;
        private GSignatureApplication.Controls.PicButton picbtnOpenFile;
        internal GSignatureApplication.Controls.PicButton picBtnSaveFile;
        private System.Windows.Forms.ImageList imageListSave;
        private System.Windows.Forms.Panel panelHeaderRight;
        public Controls.PicButton picBtnClose;
        public System.Windows.Forms.Button btnSwitchToMCASign;
    }
}
