namespace GSignatureApplication
{
    partial class ucQRCodeSignature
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucQRCodeSignature));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.axiStylePDF = new AxiStylePDF.AxSPApplication();
            this.panelHeaderRight = new System.Windows.Forms.Panel();
            this.imageListClose = new System.Windows.Forms.ImageList(this.components);
            this.btnSwitchToCASign = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnQRCodeSign = new System.Windows.Forms.Button();
            this.panelHeaderLeft = new System.Windows.Forms.Panel();
            this.imageListSave = new System.Windows.Forms.ImageList(this.components);
            this.imageListOpen = new System.Windows.Forms.ImageList(this.components);
            this.imageListSubmit = new System.Windows.Forms.ImageList(this.components);
            this.imageListSign = new System.Windows.Forms.ImageList(this.components);
            this.imageListBatSign = new System.Windows.Forms.ImageList(this.components);
            this.picBtnClose = new GSignatureApplication.Controls.PicButton();
            this.picBtnSaveFile = new GSignatureApplication.Controls.PicButton();
            this.picbtnOpenFile = new GSignatureApplication.Controls.PicButton();
            this.picBtnSub = new GSignatureApplication.Controls.PicButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axiStylePDF)).BeginInit();
            this.panelHeaderRight.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelHeaderLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 251F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panelHeaderRight, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panelHeaderLeft, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(800, 462);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel1, 2);
            this.panel1.Controls.Add(this.axiStylePDF);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 89);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(794, 370);
            this.panel1.TabIndex = 4;
            // 
            // axiStylePDF
            // 
            this.axiStylePDF.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axiStylePDF.Enabled = true;
            this.axiStylePDF.Location = new System.Drawing.Point(0, 0);
            this.axiStylePDF.Name = "axiStylePDF";
            this.axiStylePDF.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axiStylePDF.OcxState")));
            this.axiStylePDF.Size = new System.Drawing.Size(794, 370);
            this.axiStylePDF.TabIndex = 0;
            // 
            // panelHeaderRight
            // 
            this.panelHeaderRight.Controls.Add(this.picBtnClose);
            this.panelHeaderRight.Controls.Add(this.btnSwitchToCASign);
            this.panelHeaderRight.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeaderRight.Location = new System.Drawing.Point(552, 3);
            this.panelHeaderRight.Name = "panelHeaderRight";
            this.panelHeaderRight.Size = new System.Drawing.Size(245, 40);
            this.panelHeaderRight.TabIndex = 3;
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
            // btnSwitchToCASign
            // 
            this.btnSwitchToCASign.BackColor = System.Drawing.Color.CornflowerBlue;
            this.btnSwitchToCASign.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSwitchToCASign.ForeColor = System.Drawing.Color.White;
            this.btnSwitchToCASign.Location = new System.Drawing.Point(147, 10);
            this.btnSwitchToCASign.Margin = new System.Windows.Forms.Padding(0);
            this.btnSwitchToCASign.Name = "btnSwitchToCASign";
            this.btnSwitchToCASign.Size = new System.Drawing.Size(75, 23);
            this.btnSwitchToCASign.TabIndex = 0;
            this.btnSwitchToCASign.Text = "实体CA签章";
            this.btnSwitchToCASign.UseVisualStyleBackColor = false;
            this.btnSwitchToCASign.Click += new System.EventHandler(this.btnSwitchToCASign_Click);
            // 
            // panel2
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel2, 2);
            this.panel2.Controls.Add(this.btnQRCodeSign);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 49);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(794, 34);
            this.panel2.TabIndex = 2;
            // 
            // btnQRCodeSign
            // 
            this.btnQRCodeSign.BackColor = System.Drawing.Color.CornflowerBlue;
            this.btnQRCodeSign.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQRCodeSign.ForeColor = System.Drawing.Color.White;
            this.btnQRCodeSign.Location = new System.Drawing.Point(4, 7);
            this.btnQRCodeSign.Margin = new System.Windows.Forms.Padding(0);
            this.btnQRCodeSign.Name = "btnQRCodeSign";
            this.btnQRCodeSign.Size = new System.Drawing.Size(75, 23);
            this.btnQRCodeSign.TabIndex = 1;
            this.btnQRCodeSign.Text = "扫码签章";
            this.btnQRCodeSign.UseVisualStyleBackColor = false;
            this.btnQRCodeSign.Click += new System.EventHandler(this.btnQRCodeSign_Click);
            // 
            // panelHeaderLeft
            // 
            this.panelHeaderLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelHeaderLeft.Controls.Add(this.picBtnSaveFile);
            this.panelHeaderLeft.Controls.Add(this.picbtnOpenFile);
            this.panelHeaderLeft.Controls.Add(this.picBtnSub);
            this.panelHeaderLeft.Location = new System.Drawing.Point(3, 3);
            this.panelHeaderLeft.Name = "panelHeaderLeft";
            this.panelHeaderLeft.Size = new System.Drawing.Size(447, 40);
            this.panelHeaderLeft.TabIndex = 1;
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
            // imageListOpen
            // 
            this.imageListOpen.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListOpen.ImageStream")));
            this.imageListOpen.TransparentColor = System.Drawing.Color.WhiteSmoke;
            this.imageListOpen.Images.SetKeyName(0, "default.png");
            this.imageListOpen.Images.SetKeyName(1, "hover.png");
            this.imageListOpen.Images.SetKeyName(2, "click.png");
            this.imageListOpen.Images.SetKeyName(3, "forbidden.png");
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
            // imageListSign
            // 
            this.imageListSign.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSign.ImageStream")));
            this.imageListSign.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListSign.Images.SetKeyName(0, "default.png");
            this.imageListSign.Images.SetKeyName(1, "hover.png");
            this.imageListSign.Images.SetKeyName(2, "click.png");
            this.imageListSign.Images.SetKeyName(3, "forbidden.png");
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
            // picBtnClose
            // 
            this.picBtnClose.BackColor = System.Drawing.Color.Transparent;
            this.picBtnClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picBtnClose.BackgroundImage")));
            this.picBtnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picBtnClose.ForeColor = System.Drawing.SystemColors.Window;
            this.picBtnClose.ImageList = this.imageListClose;
            this.picBtnClose.ImeMode = System.Windows.Forms.ImeMode.On;
            this.picBtnClose.Location = new System.Drawing.Point(41, 8);
            this.picBtnClose.Margin = new System.Windows.Forms.Padding(4);
            this.picBtnClose.Name = "picBtnClose";
            this.picBtnClose.Size = new System.Drawing.Size(97, 27);
            this.picBtnClose.TabIndex = 5;
            this.picBtnClose.Click += new System.EventHandler(this.picBtnClose_Click);
            // 
            // picBtnSaveFile
            // 
            this.picBtnSaveFile.BackColor = System.Drawing.Color.Transparent;
            this.picBtnSaveFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picBtnSaveFile.BackgroundImage")));
            this.picBtnSaveFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picBtnSaveFile.ForeColor = System.Drawing.SystemColors.Window;
            this.picBtnSaveFile.ImageList = this.imageListSave;
            this.picBtnSaveFile.ImeMode = System.Windows.Forms.ImeMode.On;
            this.picBtnSaveFile.Location = new System.Drawing.Point(233, 8);
            this.picBtnSaveFile.Margin = new System.Windows.Forms.Padding(4);
            this.picBtnSaveFile.Name = "picBtnSaveFile";
            this.picBtnSaveFile.Size = new System.Drawing.Size(97, 27);
            this.picBtnSaveFile.TabIndex = 7;
            this.picBtnSaveFile.Click += new System.EventHandler(this.picBtnSaveFile_Click);
            // 
            // picbtnOpenFile
            // 
            this.picbtnOpenFile.BackColor = System.Drawing.Color.Transparent;
            this.picbtnOpenFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picbtnOpenFile.BackgroundImage")));
            this.picbtnOpenFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picbtnOpenFile.ForeColor = System.Drawing.SystemColors.Window;
            this.picbtnOpenFile.ImageList = this.imageListOpen;
            this.picbtnOpenFile.ImeMode = System.Windows.Forms.ImeMode.On;
            this.picbtnOpenFile.Location = new System.Drawing.Point(127, 8);
            this.picbtnOpenFile.Margin = new System.Windows.Forms.Padding(5);
            this.picbtnOpenFile.Name = "picbtnOpenFile";
            this.picbtnOpenFile.Size = new System.Drawing.Size(97, 27);
            this.picbtnOpenFile.TabIndex = 2;
            this.picbtnOpenFile.Click += new System.EventHandler(this.picbtnOpenFile_Click);
            // 
            // picBtnSub
            // 
            this.picBtnSub.BackColor = System.Drawing.Color.Transparent;
            this.picBtnSub.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picBtnSub.BackgroundImage")));
            this.picBtnSub.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picBtnSub.ForeColor = System.Drawing.SystemColors.Window;
            this.picBtnSub.ImageList = this.imageListSubmit;
            this.picBtnSub.ImeMode = System.Windows.Forms.ImeMode.On;
            this.picBtnSub.Location = new System.Drawing.Point(21, 8);
            this.picBtnSub.Margin = new System.Windows.Forms.Padding(4);
            this.picBtnSub.Name = "picBtnSub";
            this.picBtnSub.Size = new System.Drawing.Size(97, 27);
            this.picBtnSub.TabIndex = 6;
            this.picBtnSub.Click += new System.EventHandler(this.picBtnSub_Click);
            // 
            // ucQRCodeSignature
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ucQRCodeSignature";
            this.Size = new System.Drawing.Size(800, 462);
            this.Load += new System.EventHandler(this.ucQRCodeSignature_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axiStylePDF)).EndInit();
            this.panelHeaderRight.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panelHeaderLeft.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panelHeaderLeft;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panelHeaderRight;
        private System.Windows.Forms.ImageList imageListClose;
        private System.Windows.Forms.ImageList imageListOpen;
        private System.Windows.Forms.ImageList imageListSign;
        private System.Windows.Forms.ImageList imageListSubmit;
        private System.Windows.Forms.ImageList imageListBatSign;
        private System.Windows.Forms.ImageList imageListSave;
        public System.Windows.Forms.Button btnSwitchToCASign;
        internal GSignatureApplication.Controls.PicButton picBtnSub;
        public GSignatureApplication.Controls.PicButton picBtnClose;
        private GSignatureApplication.Controls.PicButton picbtnOpenFile;
        internal GSignatureApplication.Controls.PicButton picBtnSaveFile;
        private System.Windows.Forms.Panel panel1;
        private AxiStylePDF.AxSPApplication axiStylePDF;
        public System.Windows.Forms.Button btnQRCodeSign;
    }
}
