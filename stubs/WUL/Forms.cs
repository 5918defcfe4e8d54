// Stand-in for WUL.Forms of WUL, the skinned UI library that no registry serves. Skins are kept
// by name only and not drawn; the form itself is a plain Windows Forms Form.
using System;
using System.Windows.Forms;

namespace WUL.Forms
{
    public class GHostForm : Form
    {
        /// <summary>The controls hosted on the form; they show as its own controls.</summary>
        public Control.ControlCollection GControls
        {
            get { return Controls; }
        }

        public bool FullSkin { get; set; }

        public string SkinName { get; set; }

        /// <summary>Keeps MinimumSize, which Mono leaves to a window manager.</summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, Math.Max(width, MinimumSize.Width), Math.Max(height, MinimumSize.Height), specified);
        }
    }
}
