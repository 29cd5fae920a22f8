/*
 * Tests the drawing helpers, colour conversions, LogicLabel and LogicList. The DrawText tests draw
 * on a fresh white bitmap through Draw and compare either the returned rectangles or the red
 * channel of every pixel, which tells black ink from white background. The other tests check
 * single calls or a recorded event sequence.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Fenvato.Controls;
using Xunit;

namespace Fenvato.Tests
{
    public class ControlsTests
    {
        /// <summary>
        /// Long enough to need more than one line in Box, which the wrap-versus-cut comparison
        /// relies on, while "Vault" fits on one line.
        /// </summary>
        private const string LongText = "Vault dwellers gather in the atrium at dawn";
        private static readonly RectangleF Box = new RectangleF(0, 0, 120, 25);

        /// <summary>
        /// DrawText in Box, or a box of the given width, on a new bitmap; the bitmap holds what it drew.
        /// </summary>
        private static RectangleF Draw(DrawStringOverflowModes mode, string text, bool actuallyDraw, out Bitmap bitmap, float? width = null)
        {
            // The bitmap is larger than Box, so the pixel comparisons also cover anything painted
            // outside the box.
            bitmap = new Bitmap(200, 60);
            using (var g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 12, GraphicsUnit.Pixel))
            {
                g.Clear(Color.White);
                // Only the box width varies; its location and 25-pixel height always come from
                // Box.
                return g.DrawText(DrawStringMode.Normal, ContentAlignment.TopLeft, font, Brushes.Black, new RectangleF(Box.Location, new SizeF(width ?? Box.Width, Box.Height)), text, mode, actuallyDraw);
            }
        }

        private static byte[] Pixels(Bitmap bitmap)
        {
            var pixels = new List<byte>();
            // Pixels are read column by column, so two arrays are equal only when every pixel's
            // red value matches at the same place.
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                    pixels.Add(bitmap.GetPixel(x, y).R);
            return pixels.ToArray();
        }

        [Fact]
        public void DrawTextOverflowModesOnTextThatIsTooLong()
        {
            // None wraps the text onto several lines, so its rectangle is taller than the single
            // line that SingleLineCut keeps within the 120-pixel width.
            var wrapped = Draw(DrawStringOverflowModes.None, LongText, false, out _);
            var cut = Draw(DrawStringOverflowModes.SingleLineCut, LongText, false, out _);
            Assert.True(cut.Height < wrapped.Height);
            Assert.True(cut.Width <= Box.Width);

            // SingleLineAllorNothing gives an empty rectangle when the whole text does not fit on
            // one line, and a non-empty one for "Vault", which does.
            Assert.Equal(new RectangleF(), Draw(DrawStringOverflowModes.SingleLineAllorNothing, LongText, false, out _));
            Assert.NotEqual(new RectangleF(), Draw(DrawStringOverflowModes.SingleLineAllorNothing, "Vault", false, out _));

            // Ellipsis takes the same rectangle as None but paints different pixels, so the dots
            // change what is drawn, not the space it takes.
            Assert.Equal(wrapped, Draw(DrawStringOverflowModes.Ellipsis, LongText, true, out var ellipsis));
            Draw(DrawStringOverflowModes.None, LongText, true, out var plain);
            Assert.NotEqual(Pixels(plain), Pixels(ellipsis));
        }

        [Fact]
        public void SingleLineEllipsisEndsInDotsOnlyOnceCut()
        {
            Draw(DrawStringOverflowModes.SingleLineCut, LongText, true, out var cut);
            Draw(DrawStringOverflowModes.SingleLineEllipsis, LongText, true, out var ellipsis);
            Assert.NotEqual(Pixels(cut), Pixels(ellipsis));

            // When nothing is cut, the two single-line modes must paint identical bitmaps, so the
            // dots appear only on overflow.
            Draw(DrawStringOverflowModes.SingleLineCut, "Vault", true, out var whole);
            Draw(DrawStringOverflowModes.SingleLineEllipsis, "Vault", true, out var uncut);
            Assert.Equal(Pixels(whole), Pixels(uncut));
        }

        [Fact]
        public void EllipsisModesPaintInABoxTooNarrowForTheDots()
        {
            // There is no assertion: the test passes as long as neither call throws with a
            // 10-pixel box narrower than the dots.
            Draw(DrawStringOverflowModes.Ellipsis, LongText, true, out _, 10);
            Draw(DrawStringOverflowModes.SingleLineEllipsis, LongText, true, out _, 10);
        }

        [Fact]
        public void RoundedRectangleFallsBackToCapsuleAndRectangle()
        {
            var rect = new RectangleF(0, 0, 40, 20);

            // Radius 10 is half the 20-pixel height, where the rounded rectangle must match the
            // capsule point for point. Radius 0 must give just the four corners, clockwise from
            // the top-left, and radius 5 must add arc points.
            Assert.Equal(GraphicsExtensions.GetCapsulePath(rect).PathPoints,
                GraphicsExtensions.GetRoundedRectanglePath(rect, 10).PathPoints);
            Assert.Equal(new[] { new PointF(0, 0), new PointF(40, 0), new PointF(40, 20), new PointF(0, 20) },
                GraphicsExtensions.GetRoundedRectanglePath(rect, 0).PathPoints);
            Assert.True(GraphicsExtensions.GetRoundedRectanglePath(rect, 5).PointCount > 4);
        }

        [Fact]
        public void ColoursSurviveTheRoundTripThroughUint()
        {
            // Values read as 0xAARRGGBB, so 0x7F112233 has alpha 0x7F and red, green and blue
            // 0x11, 0x22 and 0x33; a low alpha such as 0x05 must survive ToUInt32.
            Assert.Equal(0xFF112233u, 0xFF112233u.ToColor().ToUInt32());
            Assert.Equal(Color.FromArgb(0x7F, 0x11, 0x22, 0x33).ToArgb(), 0x7F112233u.ToColor().ToArgb());
            Assert.Equal(0x05112233u, Color.FromArgb(0x05, 0x11, 0x22, 0x33).ToUInt32());
        }

        /// <summary>
        /// A caption double-clicked as Windows does it: the message, the label's own copy of its
        /// text to the clipboard, then the DoubleClick event.
        /// </summary>
        private class Caption : LogicLabel
        {
            public void DoubleClickIt()
            {
                var message = Message.Create(Handle, 0x0203, IntPtr.Zero, IntPtr.Zero);
                WndProc(ref message);
                Clipboard.SetText(Text);
                OnDoubleClick(EventArgs.Empty);
            }
        }

        [Fact]
        public void LogicLabelPutsTheClipboardBackAfterADoubleClick()
        {
            using (var caption = new Caption { Text = "Caps" })
            {
                // The first double-click runs on an empty clipboard, where there is nothing to put
                // back; only the second, with custom data on the clipboard, is checked.
                Clipboard.Clear();
                caption.DoubleClickIt();

                var note = new DataObject();
                note.SetData("Fenvato.Tests.Note", "kept");
                Clipboard.SetDataObject(note);
                caption.DoubleClickIt();
                Assert.Equal("kept", Clipboard.GetData("Fenvato.Tests.Note"));
            }
        }

        [Fact]
        public void LogicListRaisesItemEventsAfterItemsChanged()
        {
            using (var list = new LogicList())
            {
                var counts = new List<int>();
                // Each handler records Items.Count when it fires, which shows whether the event
                // came after the change.
                list.ItemAdded += (sender, e) => counts.Add(list.Items.Count);
                list.ItemRemoved += (sender, e) => counts.Add(list.Items.Count);
                list.ItemsCleared += (sender, e) => counts.Add(list.Items.Count);

                var kept = new ListViewItem("Ada");
                var listed = new ListViewItem("Ben");
                // The true argument also adds to ItemCollection; without it only Items changes, so
                // ItemCollection holds just kept.
                list.AddItem(kept, true);
                list.AddItem(listed);
                Assert.Equal(new[] { kept }, list.ItemCollection);

                // RemoveItem and ClearItems without true leave ItemCollection alone, while
                // ClearItems(true) empties it.
                list.RemoveItem(kept);
                Assert.Equal(new[] { kept }, list.ItemCollection);
                list.RemoveItem(listed, true);
                list.AddItem(listed, true);
                list.ClearItems();
                Assert.Equal(new[] { kept, listed }, list.ItemCollection);
                list.ClearItems(true);

                // Traced: adding kept gives 1, adding listed 2, removing kept 1, removing listed
                // 0, adding listed 1, clearing 0, and clearing again 0.
                Assert.Equal(new[] { 1, 2, 1, 0, 1, 0, 0 }, counts);
                Assert.Empty(list.ItemCollection);
            }
        }
    }
}
