using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Fenvato.Controls
{
    /// <summary>
    /// Useful extensions for GDI+ graphics and shapes
    /// </summary>
    public static class GraphicsExtensions
    {
        /// <summary>
        /// Sets opacity of supplied image to specified opacity percent
        /// Makes a copy of the bitmap and returns it
        /// </summary>
        /// <param name="source">Bitmap to set opacity on</param>
        /// <param name="opacityPercent">Percent of opacity</param>
        public static Bitmap SetBitmapOpacity(this Bitmap source, float opacityPercent)
        {
            // Fresh bitmap the size of the source, transparent until drawn on; the source is not
            // changed, and the caller owns the result.
            Bitmap output = new Bitmap(source.Width, source.Height);

            Graphics g = Graphics.FromImage(output);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Opacity is clamped to 0..100 by DrawImageTransparent; at 0 nothing is drawn and the
            // copy stays fully transparent.
            DrawImageTransparent(g, source, new RectangleF(0, 0, source.Width, source.Height), opacityPercent);

            g.Dispose();

            return output;
        }

        /// <summary>
        /// Gets rounded rectangle graphic path
        /// </summary>
        /// <param name="baseRect">Base rectangle to create the rounded rectangle from</param>
        /// <param name="radius">Radius of the arcs</param>
        public static GraphicsPath GetRoundedRectanglePath(RectangleF baseRect, float radius)
        {
            var path = new GraphicsPath();

            // Zero or negative radius gives square corners. A radius of at least half the shorter
            // side would make the arcs meet, so a capsule is returned instead; e.g. a 40x20
            // rectangle with radius 10 or more.
            if (radius <= 0.0F)
            {
                path.AddRectangle(baseRect);
                path.CloseFigure();

                return path;
            }
            else if (radius >= (Math.Min(baseRect.Width, baseRect.Height) / 2.0F))
                return GetCapsulePath(baseRect);
            else
            {
                // Calculate the radius.
                float diameter = radius * 2.0F;

                SizeF sizeF = new SizeF(diameter, diameter);
                // Each corner arc sits in a square box one diameter wide, e.g. radius 5 gives
                // 10x10 boxes. Each later step moves only X or Y of that box, so the arcs must be
                // added clockwise from top left.
                RectangleF arc = new RectangleF(baseRect.Location, sizeF);

                // top left arc
                path.AddArc(arc, 180.0F, 90F);

                // top right arc
                arc.X = baseRect.Right - diameter;
                path.AddArc(arc, 270.0F, 90F);

                // bottom right arc
                arc.Y = baseRect.Bottom - diameter;
                path.AddArc(arc, 0.0F, 90F);

                // bottom left arc 
                arc.X = baseRect.Left;
                path.AddArc(arc, 90.0F, 90F);

                // Closing the figure adds the last straight edge back to the first arc. The other
                // straight edges come from the path joining each arc to the next.
                path.CloseFigure();
                return path;
            }
        }

        public static GraphicsPath GetCirclePath(RectangleF rect)
        {
            var circlePath = new GraphicsPath();
            circlePath.AddEllipse(rect.X, rect.Y, rect.Width, rect.Height);
            return circlePath;
        }

        /// <summary>
        /// Gets half-rounded rectangle, ATTENTION - this is NOT compatible/combinable with the System.Drawing.GraphicsPath.AddArc method!
        /// </summary>
        /// <param name="baseRect">Base rectangle to create the half-rounded rectangle from</param>
        /// <param name="radius">Radius of the arcs</param>
        public static GraphicsPath GetHalfRoundedRectanglePath(RectangleF baseRect, float radius)
        {
            var path = new GraphicsPath();

            // Only the top corners get arcs. Radii at or above half the shorter side still return
            // the full capsule, which is rounded at both ends.
            if (radius <= 0.0F)
            {
                path.AddRectangle(baseRect);
                path.CloseFigure();

                return path;
            }
            else if (radius >= (Math.Min(baseRect.Width, baseRect.Height) / 2.0F))
                return GetCapsulePath(baseRect);
            else
            {
                // Calculate the radius.
                float diameter = radius * 2.0F;

                SizeF sizeF = new SizeF(diameter, diameter);
                RectangleF arc = new RectangleF(baseRect.Location, sizeF);

                // top left arc
                path.AddArc(arc, 180.0F, 90F);

                // top right arc
                arc.X = baseRect.Right - diameter;
                path.AddArc(arc, 270.0F, 90F);

                // bottom left line
                path.AddLine(new PointF(baseRect.Right, baseRect.Bottom), new PointF(baseRect.Left, baseRect.Bottom));

                // The path joins the end of the top-right arc down to the start of the bottom
                // line. Closing the figure joins bottom left back up to the first arc, forming the
                // left edge.
                path.CloseFigure();
                return path;
            }
        }

        /// <summary>
        /// Gets capsule-shaped graphicspath
        /// </summary>
        /// <param name="baseRect">Base rectangle to create capsule from</param>
        public static GraphicsPath GetCapsulePath(RectangleF baseRect)
        {
            GraphicsPath path = new GraphicsPath();
            try
            {
                float diameter;
                SizeF sizeF;

                // Both ends are half circles whose diameter is the shorter side, e.g. 100x30 at
                // the origin gives 30x30 arc boxes at x 0 and x 70.
                if (baseRect.Width > baseRect.Height)
                {
                    // Horizontal capsule
                    diameter = baseRect.Height;
                    sizeF = new SizeF(diameter, diameter);
                    RectangleF arc = new RectangleF(baseRect.Location, sizeF);
                    // The left end sweeps from bottom through left to top, and the right end from
                    // top through right to bottom. The path links them with the straight sides.
                    path.AddArc(arc, 90, 180);
                    arc.X = baseRect.Right - diameter;
                    path.AddArc(arc, 270, 180);
                }
                else if (baseRect.Width < baseRect.Height)
                {
                    // Vertical capsule
                    diameter = baseRect.Width;
                    sizeF = new SizeF(diameter, diameter);
                    RectangleF arc = new RectangleF(baseRect.Location, sizeF);
                    // Top half circle first, then the bottom one, so the path links them with the
                    // vertical sides.
                    path.AddArc(arc, 180, 180);
                    arc.Y = baseRect.Bottom - diameter;
                    path.AddArc(arc, 0, 180);
                }
                else  // a circle
                {
                    path.AddEllipse(baseRect);
                }
            }
            catch (Exception)
            {
                // Any failure while building the arcs falls back to an ellipse in the same bounds.
                path.AddEllipse(baseRect);
            }
            finally
            {
                // Runs on every path out, so the returned figure is always closed.
                path.CloseFigure();
            }

            return path;
        }

        /// <summary>
        /// Method to draw bitmap with specific opacity
        /// </summary>
        /// <param name="source">Image to draw</param>
        /// <param name="opacityPercent">Percent this image should be opaque</param>
        /// <param name="rect">Rectangle to draw image in</param>
        public static void DrawImageTransparent(this Graphics g, Bitmap source, RectangleF rect, float opacityPercent)
        {
            // Clamped to 0..100. At 0 nothing is drawn, and at 100 the plain DrawImage path is
            // used without a color matrix.
            if (opacityPercent > 100) opacityPercent = 100;
            if (opacityPercent < 0) opacityPercent = 0;

            if (opacityPercent == 0.0f)
                return;

            if (opacityPercent == 100.0f)
            {
                g.DrawImage(source, rect);
            }
            else
            {
                ImageAttributes wmSettings = new ImageAttributes();

                // The default ColorMatrix is identity; Matrix33 scales alpha only, e.g. 40 percent
                // multiplies every pixel's alpha by 0.4.
                var colorMatrix = new ColorMatrix() { Matrix33 = (opacityPercent / 100.0F) };
                wmSettings.SetColorMatrix(colorMatrix);

                // Destination corners top left, top right and bottom left. The image keeps its own
                // pixel size, placed at rect's location.
                PointF[] destPara = { new PointF(rect.X, rect.Y), new PointF(rect.X + source.Width, rect.Y),
                                      new PointF(rect.X, rect.Y + source.Height) };

                g.DrawImage(source, destPara, new Rectangle(0, 0, source.Width, source.Height), GraphicsUnit.Pixel, wmSettings);
                wmSettings.Dispose();
            }
        }

        /// <summary>
        /// Method to draw bitmap with specific opacity
        /// </summary>
        /// <param name="source">Image to draw</param>
        /// <param name="x">X part of rectangle to draw image in</param>
        /// <param name="y">Y part of rectangle to draw image in</param>
        /// <param name="opacityPercent">Percent this image should be opaque</param>
        public static void DrawImageTransparent(this Graphics g, Bitmap source, float x, float y, float opacityPercent)
        {
            DrawImageTransparent(g, source, new RectangleF(x, y, source.Width, source.Height), opacityPercent);
        }

        /// <summary>
        /// Draws a string on the graphics, and returns the string rectangle.
        /// </summary>
        public static RectangleF DrawText(this Graphics g, DrawStringMode type, ContentAlignment align, Font font, Brush brush, RectangleF rect, string text, DrawStringOverflowModes overflowMode = DrawStringOverflowModes.Ellipsis, bool actuallyDraw = true)
        {
            // Null text is treated as empty.
            if (text == null) text = "";

            // Calculate size of the string
            SizeF strSize = g.MeasureString(text, font, new SizeF(rect.Width, (rect.Height - 1)));

            // Calculate string rectangle
            RectangleF strRect;
            // First placement uses a measure capped at rect's width and one pixel less than its
            // height. The overflow modes may replace it below.
            strRect = ComputeDrawStringRectangle(align, rect, strSize);

            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            // Set once the cut modes have shortened the text, and kept across passes.
            bool wasCut = false;

            // Left only by break or return. The resize modes may change mode and loop again, and
            // the cut modes drop a character per pass.
            while (true)
            {
                if (overflowMode == DrawStringOverflowModes.None)
                {
                    break;
                }

                int charsFit, linesFit;
                // charsFit and linesFit, measured against the full rectangle, drive every mode
                // below.
                var strSizeOverflow = g.MeasureString(text, font, rect.Size, StringFormat.GenericDefault, out charsFit, out linesFit);

                // All or nothing: an empty rectangle is returned and nothing is drawn when the
                // text needs more than one line or does not fully fit.
                if (overflowMode == DrawStringOverflowModes.SingleLineAllorNothing)
                {
                    if (linesFit > 1 || charsFit != text.Length)
                        return new RectangleF();
                    else
                        break;
                }
                else if (overflowMode == DrawStringOverflowModes.Ellipsis)
                {
                    if (charsFit != text.Length)
                    {
                        text = text.Substring(0, Math.Max(0, charsFit - 3)) + "...";
                        wasCut = true;
                    }
                    break;
                }
                else if (overflowMode == DrawStringOverflowModes.AutoResize)
                {
                    // Shrinks the font one pixel per pass until every character fits. At 7 or
                    // below it switches to Ellipsis for a final pass. New fonts are always in
                    // pixel units, whatever unit the incoming font used.
                    if (charsFit == text.Length)
                    {
                        strRect = ComputeDrawStringRectangle(align, rect, strSizeOverflow);
                        break;
                    }
                    else if (font.Size <= 7)
                    {
                        overflowMode = DrawStringOverflowModes.Ellipsis; continue;
                    }
                    else
                    {
                        font = new Font(font.FontFamily, font.Size - 1, GraphicsUnit.Pixel); continue;
                    }
                }
                else if (overflowMode == DrawStringOverflowModes.SingleLineCut ||
                         overflowMode == DrawStringOverflowModes.SingleLineEllipsis)
                {
                    // Drops one trailing character per pass until the rest fits on a single line.
                    // Empty text stops the loop.
                    if (charsFit == text.Length && linesFit == 1)
                    {
                        if (wasCut)
                            if (overflowMode == DrawStringOverflowModes.SingleLineEllipsis)
                                text = text.Substring(0, Math.Max(0, text.Length - 3)) + "...";
                        strRect = ComputeDrawStringRectangle(align, rect, strSizeOverflow);
                        break;
                    }
                    else if (text.Length == 0)
                    {
                        break;
                    }
                    else
                    {
                        text = text.Substring(0, text.Length - 1);
                        wasCut = true;
                    }
                }
                else if (overflowMode == DrawStringOverflowModes.SingleLineResize)
                {
                    // Like AutoResize but also needs a single line. At 6 or below it falls back to
                    // SingleLineEllipsis.
                    if (charsFit == text.Length && linesFit == 1)
                    {
                        strRect = ComputeDrawStringRectangle(align, rect, strSizeOverflow);
                        break;
                    }
                    else if (font.Size <= 6)
                    {
                        overflowMode = DrawStringOverflowModes.SingleLineEllipsis; continue;
                    }
                    else
                    {
                        font = new Font(font.FontFamily, font.Size - 1, GraphicsUnit.Pixel); continue;
                    }
                }
            }

            // With actuallyDraw false nothing is painted and only the computed rectangle is
            // returned, so callers can measure layout.
            if (actuallyDraw)
            {
                switch (type)
                {
                    case DrawStringMode.Normal: break;
                    case DrawStringMode.AutoEmboss:
                        // AutoEmboss needs a SolidBrush; any other brush throws on this cast. Dark
                        // text (brightness under 0.65) gets a white copy one pixel down and right,
                        // light text a black copy one pixel up.
                        SolidBrush brsh = (SolidBrush)brush;
                        if (brsh.Color.GetBrightness() < 0.65)
                            g.DrawString(text, font, Brushes.White, new RectangleF(strRect.X + 1, strRect.Y + 1, strRect.Width, strRect.Height));
                        else
                            g.DrawString(text, font, Brushes.Black, new RectangleF(strRect.X, strRect.Y - 1, strRect.Width, strRect.Height));
                        break;
                    case DrawStringMode.WhiteOnBlack:
                        // Backdrop: a translucent black box, shifted one pixel left and grown one
                        // pixel on every side, plus two dark copies offset diagonally. All of it
                        // goes under the main text.
                        var bground = new RectangleF(strRect.Location, strRect.Size);
                        bground.X -= 1;
                        using (var shade = new SolidBrush(Color.FromArgb(150, Color.Black)))
                        {
                            g.FillRectangle(shade, bground.Scale(1));
                            g.DrawString(text, font, shade, new RectangleF(strRect.X - 1, strRect.Y - 1, strRect.Width, strRect.Height));
                            g.DrawString(text, font, shade, new RectangleF(strRect.X + 1, strRect.Y + 1, strRect.Width, strRect.Height));
                        }
                        break;
                }
                // Main text is drawn last so it sits over any emboss or backdrop.
                g.DrawString(text, font, brush, strRect);
            }

            return strRect;
        }

        /// <summary>
        /// Places a box of strSize inside rect by alignment. E.g. MiddleCenter with rect 0,0,100,20
        /// and size 40x10 gives 30,5, then 30,6 after the shift below. Unlisted alignments leave an
        /// empty box at the origin.
        /// </summary>
        private static RectangleF ComputeDrawStringRectangle(ContentAlignment align, RectangleF rect, SizeF strSize)
        {
            var f = new RectangleF(0, 0, 0, 0);
            switch (align)
            {
                case ContentAlignment.TopLeft:
                    f = new RectangleF(rect.X, rect.Y, strSize.Width, strSize.Height);
                    break;
                case ContentAlignment.TopCenter:
                    f = new RectangleF(rect.X + rect.Width / 2 - strSize.Width / 2, rect.Y, strSize.Width, strSize.Height);
                    break;
                case ContentAlignment.TopRight:
                    f = new RectangleF(rect.X + rect.Width - strSize.Width, rect.Y, strSize.Width, strSize.Height);
                    break;

                case ContentAlignment.MiddleLeft:
                    f = new RectangleF(rect.X, rect.Y + rect.Height / 2 - strSize.Height / 2, strSize.Width, strSize.Height);
                    break;
                case ContentAlignment.MiddleCenter:
                    f = new RectangleF(rect.X + rect.Width / 2 - strSize.Width / 2, rect.Y + rect.Height / 2 - strSize.Height / 2, strSize.Width, strSize.Height);
                    break;
                case ContentAlignment.MiddleRight:
                    f = new RectangleF(rect.X + rect.Width - strSize.Width, rect.Y + rect.Height / 2 - strSize.Height / 2, strSize.Width, strSize.Height);
                    break;

                case ContentAlignment.BottomLeft:
                    f = new RectangleF(rect.X, rect.Y + rect.Height - strSize.Height, strSize.Width, strSize.Height);
                    break;
                case ContentAlignment.BottomCenter:
                    f = new RectangleF(rect.X + rect.Width / 2 - strSize.Width / 2, rect.Y + rect.Height - strSize.Height, strSize.Width, strSize.Height);
                    break;
                case ContentAlignment.BottomRight:
                    f = new RectangleF(rect.X + rect.Width - strSize.Width, rect.Y + rect.Height - strSize.Height, strSize.Width, strSize.Height);
                    break;
            }

            // Every result, the fallback included, is moved one pixel down.
            f.Y += 1;
            return f;
        }

        /// <summary>
        /// Scales this GraphicsPath to specified pixels smaller/larger
        /// </summary>
        /// <param name="pixels">Pixels smaller/larger that <see cref="path"/> should be</param>
        public static void Scale(this GraphicsPath path, float pixels)
        {
            // Get bounds of path
            var r = path.GetBounds();

            // Transform path to rectangle
            path.Warp(new PointF[] {
                new PointF(r.X - pixels, r.Y - pixels),
                new PointF(r.Right + pixels, r.Y - pixels),
                new PointF(r.X - pixels, r.Bottom + pixels) },
                r);
        }

        /// <summary>
        /// Moves this GraphicsPath <paramref name="xmodifier"/> pixels on x-axis, and <paramref name="ymodifier"/> pixels on the y-axis.
        /// </summary>
        /// <param name="xmodifier">Pixels on x-axis to move</param>
        /// <param name="ymodifier">Pixels on y-axis to move</param>
        public static void Move(this GraphicsPath path, float xmodifier, float ymodifier)
        {
            var m = new Matrix();
            m.Translate(xmodifier, ymodifier);
            // Changes the path in place; translation only.
            path.Transform(m);
        }

        /// <summary>
        /// Draws a shadow on the given graphics
        /// </summary>
        /// <param name="g">Graphics to draw shadow on</param>
        /// <param name="path">Path of shape to draw shadow for</param>
        /// <param name="size">Pixel-size of shadow</param>
        public static void DrawPathShadow(this Graphics g, GraphicsPath path, int size)
        {
            // Zero or negative size draws nothing, which also keeps the division below off zero.
            if (size <= 0) return;

            // Works on a clone, so the caller's path is not changed.
            GraphicsPath pth = (GraphicsPath)path.Clone();
            pth.Scale(size);
            int intensity = 35;
            // Integer division. E.g. size 5 gives step 7: rings go from 5 pixels out at alpha 7,
            // one pixel inward per ring, to 1 pixel out at alpha 35. Sizes over 35 give step 0, so
            // every ring is at 35.
            int distance = intensity / size;

            for (int i = size - 1; i >= 0; i -= 1)
            {
                using (var pen = new Pen(Color.FromArgb(intensity - distance * i, Color.DimGray)))
                    g.DrawPath(pen, pth);

                pth.Scale(-1);
            }
            pth.Dispose();
        }

        public static void DrawPathShadow(this Graphics g, RectangleF rect, int size)
        {
            if (size <= 0) return;

            // Wraps the rectangle in a path and reuses the path overload.
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(rect);
            DrawPathShadow(g, path, size);
            path.Dispose();
        }

        public enum DrawGradientTypes : byte
        {
            ToUpDark,
            ToUpLight,
            ToBottomDark,
            ToBottomLight,
            ToUpDimLight
        }

        /// <summary>
        /// Draws a gradient given type and path
        /// </summary>
        /// <param name="g">Graphics to draw on</param>
        /// <param name="path">Path to draw within</param>
        /// <param name="type">Gradient type to draw</param>
        public static void DrawGradientPath(this Graphics g, RectangleF path, DrawGradientTypes type)
        {
            GraphicsPath p = new GraphicsPath();
            p.AddRectangle(path);
            DrawGradientPath(g, p, type);
            p.Dispose();
        }

        /// <summary>
        /// Draws a gradient given type and path
        /// </summary>
        /// <param name="g">Graphics to draw on</param>
        /// <param name="path">Path to draw within</param>
        /// <param name="type">Gradient type to draw</param>
        public static void DrawGradientPath(this Graphics g, GraphicsPath path, DrawGradientTypes type)
        {
            // Vertical gradients over the path bounds, from a fully transparent color to partly
            // opaque black or white. Up types start at the bottom. Unlisted values fall back to
            // the ToUpLight brush.
            var bnds = path.GetBounds();
            Brush br;

            switch (type)
            {
                case DrawGradientTypes.ToBottomDark: br = new LinearGradientBrush(new PointF(bnds.X, bnds.Top), new PointF(bnds.X, bnds.Bottom), Color.FromArgb(0, 0, 0, 0), Color.FromArgb(80, 0, 0, 0)); break;
                case DrawGradientTypes.ToBottomLight: br = new LinearGradientBrush(new PointF(bnds.X, bnds.Top), new PointF(bnds.X, bnds.Bottom), Color.FromArgb(0, 255, 255, 255), Color.FromArgb(100, 255, 255, 255)); break;
                case DrawGradientTypes.ToUpDark: br = new LinearGradientBrush(new PointF(bnds.X, bnds.Bottom), new PointF(bnds.X, bnds.Top), Color.FromArgb(0, 0, 0, 0), Color.FromArgb(80, 0, 0, 0)); break;
                case DrawGradientTypes.ToUpLight: br = new LinearGradientBrush(new PointF(bnds.X, bnds.Bottom), new PointF(bnds.X, bnds.Top), Color.FromArgb(0, 255, 255, 255), Color.FromArgb(100, 255, 255, 255)); break;
                case DrawGradientTypes.ToUpDimLight: br = new LinearGradientBrush(new PointF(bnds.X, bnds.Bottom), new PointF(bnds.X, bnds.Top), Color.FromArgb(0, 255, 255, 255), Color.FromArgb(40, 255, 255, 255)); break;
                default: br = new LinearGradientBrush(new PointF(bnds.X, bnds.Bottom), new PointF(bnds.X, bnds.Top), Color.FromArgb(0, 255, 255, 255), Color.FromArgb(100, 255, 255, 255)); break;
            }
            g.FillPath(br, path);
            br.Dispose();
        }

        /// <summary>
        /// Draws a gradient given top color and bottom color
        /// </summary>
        /// <param name="g">Graphics to draw on</param>
        /// <param name="path">Path to draw within</param>
        /// <param name="topColor">Color of top of gradient</param>
        /// <param name="bottomColor">Color of bottom of gradient</param>
        public static void DrawGradientPath(this Graphics g, RectangleF path, Color topColor, Color bottomColor)
        {
            GraphicsPath p = new GraphicsPath();
            p.AddRectangle(path);
            DrawGradientPath(g, p, topColor, bottomColor);
            p.Dispose();
        }

        /// <summary>
        /// Draws a gradient given top color and bottom color
        /// </summary>
        /// <param name="g">Graphics to draw on</param>
        /// <param name="path">Path to draw within</param>
        /// <param name="topColor">Color of top of gradient</param>
        /// <param name="bottomColor">Color of bottom of gradient</param>
        public static void DrawGradientPath(this Graphics g, GraphicsPath path, Color topColor, Color bottomColor)
        {
            var bnd = path.GetBounds();
            // Both gradient points share x, so the blend is purely vertical across the bounds.
            var br = new LinearGradientBrush(new PointF(bnd.X, bnd.Y), new PointF(bnd.X, bnd.Bottom), topColor, bottomColor);
            g.FillPath(br, path);
            br.Dispose();
        }

        /// <summary>
        /// Draws a gradient given top color, bottom color, and split off "point" in percent rounded down
        /// </summary>
        /// <param name="g">Graphics to draw on</param>
        /// <param name="path">Path to draw within</param>
        /// <param name="topcolor">Color of top of gradient</param>
        /// <param name="bottomcolor">Color of bottom of gradient</param>
        public static void DrawGradientPath(this Graphics g, GraphicsPath path, Color topcolor, Color bottomcolor, int percentSplitFromTop)
        {
            #region Split

            // Split is clamped to 0..100 percent of the height.
            if (percentSplitFromTop < 0) percentSplitFromTop = 0;
            if (percentSplitFromTop > 100) percentSplitFromTop = 100;

            // Example: 35% => (35/100) = .35

            float p = (float)percentSplitFromTop / 100;

            #endregion

            var bnd = path.GetBounds();
            // The gradient starts at the split, e.g. 35 on a 200-high path starts it 70 pixels
            // below the top. The path is first filled solid with topcolor, and the gradient is
            // painted over that.
            LinearGradientBrush gbrTop = new LinearGradientBrush(new PointF(bnd.X, bnd.Y + p * bnd.Height), new PointF(bnd.X, bnd.Bottom), topcolor, bottomcolor);
            using (var top = new SolidBrush(topcolor))
                g.FillPath(top, path);
            g.FillPath(gbrTop, path);
            gbrTop.Dispose();
        }

        /// <summary>
        /// Instead of calling RectangleF.Inflate(), this func returns a new RectangleF, which is the original one inflated on the given argument
        /// </summary>
        /// <param name="rect">Rectangle to inflate</param>
        /// <param name="amount">Amount to inflate</param>
        public static RectangleF Scale(this RectangleF rect, float amount)
        {
            // Grows every side by amount, e.g. 2 on 10,10,20,20 gives 8,8,24,24. A negative amount
            // shrinks it.
            return new RectangleF(rect.X - amount, rect.Y - amount, rect.Width + amount * 2, rect.Height + amount * 2);
        }
    }
}
