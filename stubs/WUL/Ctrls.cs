// Stand-in for WUL.Ctrls of WUL, the skinned UI library that no registry serves. The controls
// hand on to Windows Forms' Button, Label and PictureBox; button skins are kept by name only.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WUL.Ctrls
{
    /// <summary>What the message forms read of any skinned control.</summary>
    public interface GControl
    {
        int Left { get; set; }
        int Width { get; set; }
        string Text { get; }
        Font Font { get; }
        Control Parent { get; }
    }

    public class GButton : Button, GControl
    {
        public string BackgroundSkin { get; set; }
    }

    public class GLabel : Label
    {
        /// <summary>When true, Height follows the text wrapped at the label's Width.</summary>
        public bool AutoHeight { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitHeight();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            FitHeight();
        }

        void FitHeight()
        {
            if (AutoHeight)
            {
                Height = TextRenderer.MeasureText(Text, Font, new Size(Width, int.MaxValue),
                    TextFormatFlags.WordBreak).Height;
            }
        }
    }

    public class GImage : PictureBox
    {
        string skinName;

        /// <summary>Names the skin image Skin/&lt;SkinName&gt;.png beside the program, shown when it exists.</summary>
        public string SkinName
        {
            get { return skinName; }
            set
            {
                skinName = value;
                if (IsSkinValid)
                {
                    Image = Image.FromFile(SkinPath);
                }
            }
        }

        public bool IsSkinValid
        {
            get { return File.Exists(SkinPath); }
        }

        string SkinPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Skin", skinName + ".png"); }
        }
    }

    public static class SkinUtils
    {
        /// <summary>The screen's horizontal DPI.</summary>
        public static int PixelsPerInch
        {
            get
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                {
                    return (int)g.DpiX;
                }
            }
        }
    }
}
