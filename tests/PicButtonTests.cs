/*
 * Checks that PicButton changes its background picture as the pointer enters, presses, releases
 * and leaves, and as Enabled changes. A nested subclass raises the protected mouse handlers
 * directly. The test swaps in an image list of single-colour bitmaps under the same keys. After
 * each step it reads one pixel to tell which picture is showing.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GSignatureApplication.Controls;
using Xunit;

namespace GSignatureApplication.Tests
{
    public class PicButtonTests
    {
        /// <summary>
        /// Subclassed only to reach PicButton's protected On handlers, so mouse events can be
        /// raised without a window or real input.
        /// </summary>
        private class Pointer : PicButton
        {
            public void PointerIn() { OnMouseEnter(EventArgs.Empty); }
            public void PointerOut() { OnMouseLeave(EventArgs.Empty); }
            public void Press() { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)); }
            public void Release() { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)); }
            /// <summary>
            /// One pixel is enough because every replacement bitmap is filled with a single colour;
            /// the cast expects BackgroundImage to be a Bitmap.
            /// </summary>
            public Color Shown { get { return ((Bitmap)BackgroundImage).GetPixel(0, 0); } }
        }

        [Fact]
        public void Picture_follows_hover_press_and_enabled_state()
        {
            using (var button = new Pointer())
            {
                // Pins the four keys and their order, which the Zip below depends on to pair each
                // key with a colour.
                Assert.Equal(new[] { "default.png", "hover.png", "click.png", "forbidden.png" }, button.ImageList.Images.Keys.Cast<string>());

                var images = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
                var colors = new[] { Color.Red, Color.Lime, Color.Blue, Color.Black };
                // Zip pairs by position: default gets Red, hover Lime, click Blue and forbidden
                // Black.
                foreach (var state in button.ImageList.Images.Keys.Cast<string>().Zip(colors, (key, color) => new { key, color }))
                {
                    var image = new Bitmap(16, 16);
                    using (var g = Graphics.FromImage(image))
                    {
                        g.Clear(state.color);
                    }
                    images.Images.Add(state.key, image);
                }
                button.ImageList = images;

                button.PointerIn();
                Assert.Equal(Color.Lime.ToArgb(), button.Shown.ToArgb());
                button.Press();
                Assert.Equal(Color.Blue.ToArgb(), button.Shown.ToArgb());
                button.Release();
                // After release the default picture returns, not the hover one, even though the
                // pointer never left.
                Assert.Equal(Color.Red.ToArgb(), button.Shown.ToArgb());
                button.PointerIn();
                button.PointerOut();
                Assert.Equal(Color.Red.ToArgb(), button.Shown.ToArgb());

                button.Enabled = false;
                Assert.Equal(Color.Black.ToArgb(), button.Shown.ToArgb());
                button.PointerIn();
                button.Press();
                // While disabled, hover and press do not replace the forbidden picture.
                Assert.Equal(Color.Black.ToArgb(), button.Shown.ToArgb());
                button.Enabled = true;
                Assert.Equal(Color.Red.ToArgb(), button.Shown.ToArgb());
            }
        }
    }
}
