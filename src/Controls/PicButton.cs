/*
 * A WinForms image button that swaps its background among four keyed images from an embedded
 * ImageList as the mouse enters, presses, releases and leaves, with a separate image while
 * disabled. Each paint rebuilds a rounded-rectangle region from the current size, so the corners
 * follow resizing. The constructor's InitializeComponent call loads the images, sets their keys
 * and wires every handler the rest depends on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GSignatureApplication.Controls
{
    public class PicButton : UserControl
    {
        private IContainer components;
        /// <summary>
        /// Also exposed through the ImageList property; handlers look images up by key, so a
        /// replacement list needs default.png, hover.png, click.png and forbidden.png.
        /// </summary>
        public ImageList imgs;

        public PicButton()
        {
            InitializeComponent();
        }

        public ImageList ImageList
        {
            get
            {
                return this.imgs;
            }
            set
            {
                this.imgs = value;
            }
        }

        private void PicButton_MouseLeave(object sender, EventArgs e)
        {
            if (this.Enabled)
            {
                // Images change only while enabled, so a disabled button keeps the forbidden image
                // set in EnabledChanged.
                this.BackgroundImage = imgs.Images["default.png"];
            }
        }

        private void PicButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.Enabled)
            {
                this.BackgroundImage = imgs.Images["click.png"];
            }
        }

        private void PicButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.Enabled)
            {
                this.BackgroundImage = imgs.Images["default.png"];
            }
        }

        private void PicButton_EnabledChanged(object sender, EventArgs e)
        {
            if (this.Enabled)
            {
                this.BackgroundImage = imgs.Images["default.png"];
            }
            else
            {
                this.BackgroundImage = imgs.Images["forbidden.png"];
            }
        }

        private void PicButton_MouseEnter(object sender, EventArgs e)
        {
            if (this.Enabled)
            {
                this.BackgroundImage = imgs.Images["hover.png"];
            }
        }



        //设置圆角
        public void SetWindowRegion()
        {
            // Size minus one keeps the right and bottom edges on the last pixel inside the
            // control; a 100x40 control gives a rectangle ending at 99,39.
            Rectangle rect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            using (GraphicsPath formPath = GetRoundedRectPath(rect, 15))
            {
                Region oldRegion = this.Region;
                this.Region = new Region(formPath);
                // The previous region is released only after the new one is assigned.
                oldRegion?.Dispose();
            }
        }
        private GraphicsPath GetRoundedRectPath(Rectangle rect, int radius)
        {
            // Each corner arc sits in a square whose side equals the radius argument, so 15 gives
            // 15x15 corner boxes.
            int diameter = radius;
            Rectangle arcRect = new Rectangle(rect.Location, new Size(diameter, diameter));
            GraphicsPath path = new GraphicsPath();

            //     左上角

            path.AddArc(arcRect, 185, 90);    //旋转角度从185到275

            //     右上角

            arcRect.X = rect.Right - diameter;

            path.AddArc(arcRect, 275, 90);　　//旋转角度从275到和365

            //     右下角

            arcRect.Y = rect.Bottom - diameter;

            path.AddArc(arcRect, 356, 90);　　//旋转角度从356到446

            //     左下角

            arcRect.X = rect.Left;
            path.AddArc(arcRect, 90, 90);　　//旋转角度从90到180

            // Closing the figure joins the last arc back to the first, forming the left edge.
            path.CloseFigure();
            return path;
        }

        private void PicButton_Paint(object sender, PaintEventArgs e)
        {
            // Rebuilding here picks up size changes without a separate Resize handler.
            SetWindowRegion();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PicButton));
            this.imgs = new ImageList(this.components);
            this.SuspendLayout();
            // 
            // imgs
            // 
            this.imgs.ImageStream = ((ImageListStreamer)(resources.GetObject("imgs.ImageStream")));
            this.imgs.TransparentColor = Color.White;
            this.imgs.Images.SetKeyName(0, "default.png");
            this.imgs.Images.SetKeyName(1, "hover.png");
            this.imgs.Images.SetKeyName(2, "click.png");
            this.imgs.Images.SetKeyName(3, "forbidden.png");
            // 
            // PicButton
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.ForeColor = SystemColors.Window;
            this.Name = "PicButton";
            this.EnabledChanged += new EventHandler(this.PicButton_EnabledChanged);
            this.Paint += new PaintEventHandler(this.PicButton_Paint);
            this.MouseDown += new MouseEventHandler(this.PicButton_MouseDown);
            this.MouseEnter += new EventHandler(this.PicButton_MouseEnter);
            this.MouseLeave += new EventHandler(this.PicButton_MouseLeave);
            this.MouseUp += new MouseEventHandler(this.PicButton_MouseUp);
            this.ResumeLayout(false);
        }
    }
}
