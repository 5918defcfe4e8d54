/*
 * Builds skinned modal message dialogs and keeps every dialog it shows in one static list, so
 * CloseAll and CloseRecoveryBox can close them from anywhere while ShowDialog is still blocking.
 * MsgBox.Show maps a MsgBoxType to a MessageForm subclass, picks an owner, shows the form and
 * removes it from the list once it closes. When a MessageForm loads, AdjustBoxSize first fits the
 * window to the message text. InitMessageStyle then runs: each subclass override chooses the
 * visible buttons, their DialogResults, the default button and its blue skin, and lays the buttons
 * out from right to left. It ends by calling the base version, which sets the icon.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WUL.Ctrls;
using WUL.Forms;
using WUL.Localization;

namespace Syromex.DrFone.Common.MsgBox
{
    public enum MsgBoxType
    {
        OkCancel,
        OK,
        YesNo,
        YesNoCacel
    }
    public static class MsgBox
    {
        /// <summary>
        /// Shared by every Show call and by AddInstanceForm. Show removes its own form when the
        /// dialog closes; forms added through AddInstanceForm stay listed until CloseRecoveryBox or
        /// CloseAll removes them.
        /// </summary>
        static List<GHostForm> messageFormList = new List<GHostForm>();

        /// <summary>
        /// The caption is always empty here, because every subclass constructor passes "" as the
        /// caption.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string message,MsgBoxType type, MessageBoxIcon icon)
        {
            GHostForm box;

            switch (type)
            {
                case MsgBoxType.OkCancel: box = new OKCancelMessageForm(message, icon); break;
                case MsgBoxType.OK: box = new OkMessageForm(message, icon); break;
                case MsgBoxType.YesNo: box = new YesNoMessageForm(message, icon); break;
                case MsgBoxType.YesNoCacel: box = new YesNoCancelMessageForm(message, icon); break;
                // Any MsgBoxType value outside the four named ones falls back to a single OK
                // button.
                default: box = new OkMessageForm(message, icon);break;
            }
            
            return Show(owner, box);
        }

        /// <summary>
        /// The box is disposed when this call returns, so a caller must not reuse a form it passes
        /// in here.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, GHostForm box)
        {
            try
            {
                // A null owner, an owner whose handle is zero, or an exception while reading the
                // handle all fall back to the currently active form.
                if (owner == null || owner.Handle == IntPtr.Zero)
                    owner = Form.ActiveForm;
            }
            catch
            {
                owner = Form.ActiveForm;
            }
            using (box)
            {
                // The form is listed before ShowDialog because ShowDialog blocks until the form
                // closes. CloseAll and CloseRecoveryBox can reach it only through this list. Once
                // it has closed it leaves the list, before it is disposed.
                messageFormList.Add(box);
                try
                {
                    // Blocks until the form closes, then returns the DialogResult the form holds
                    // at that moment.
                    return box.ShowDialog(owner);
                }
                finally
                {
                    // Runs even if ShowDialog throws, so the list never keeps a form that this
                    // method is about to dispose.
                    messageFormList.Remove(box);
                }
            }
        }

        /// <summary>
        /// Registers a form shown some other way so that the two close methods can reach it. A form
        /// that is already listed is not added a second time.
        /// </summary>
        public static void AddInstanceForm(GHostForm form)
        {
            if (!messageFormList.Contains(form))
                messageFormList.Add(form);
        }

        public static void CloseRecoveryBox()
        {
            // Walks from the end of the list so that removing entry i does not shift the entries
            // still to be visited.
            for (int i = messageFormList.Count - 1; i >= 0; i--)
            {
                GHostForm gh = messageFormList[i];
                // Only forms whose Tag holds the int 99 are closed. Forms with a null Tag are
                // skipped.
                if (gh != null && gh.Tag != null && (int)gh.Tag == 99)
                {
                    try
                    {
                        // Setting Opacity to 0 makes the form fully transparent before Close runs.
                        gh.Opacity = 0;
                        gh.Close();
                    }
                    catch
                    {
                        // If closing fails, the form stays in the list, so a later call can try it
                        // again.
                        continue;
                    }
                    messageFormList.Remove(gh);

                }
            }
        }

        /// <summary>
        /// Exceptions from each close are swallowed so that one failing form does not stop the
        /// others from closing.
        /// </summary>
        public static void CloseAll()
        {
            foreach(GHostForm gh in messageFormList)
            {
                if (gh != null)
                {
                    try
                    {
                        gh.Opacity = 0;
                        gh.Close();
                    }
                    catch
                    {
                        
                    }
                    
                }
                
            }
            // The list is cleared even for forms that failed to close, so neither close method can
            // reach them afterward.
            messageFormList.Clear();
        }
    }


    public partial class MessageForm : GHostForm
    {
        /// <summary>
        /// Stored by the constructor and read later in InitMessageStyle, when the form loads.
        /// </summary>
        protected MessageBoxIcon icon;
        /// <summary>
        /// Subclasses switch on this value to decide which button gets focus and the blue skin.
        /// </summary>
        protected MessageBoxDefaultButton defaultButton;

        private MessageForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The buttons argument is not read here; subclasses set up their buttons in their
        /// InitMessageStyle overrides.
        /// </summary>
        public MessageForm(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
            : this()
        {
            this.icon = icon;
            this.defaultButton = defaultButton;
            this.Text = caption;
            this.lblMessage.Text = message;
        }

        /// <summary>
        /// Hand, Warning and Information all use the same skin image. Each falls back to its own
        /// system icon when that skin is not valid. Because Error and Stop share Hand's enum value,
        /// and Exclamation shares Warning's, those icons land in the same cases.
        /// </summary>
        protected virtual void InitMessageStyle()
        {
            switch (icon)
            {
                case MessageBoxIcon.Hand:
                    imgIcon.SkinName = "MsgBoxWarningMarkImage";
                    if (!imgIcon.IsSkinValid)
                    {
                        imgIcon.Image = SystemIcons.Error.ToBitmap();
                    }
                    break;
                case MessageBoxIcon.Warning:
                    imgIcon.SkinName = "MsgBoxWarningMarkImage";
                    if (!imgIcon.IsSkinValid)
                    {
                        imgIcon.Image = SystemIcons.Warning.ToBitmap();
                    }
                    break;
                case MessageBoxIcon.Information:
                    imgIcon.SkinName = "MsgBoxWarningMarkImage";
                    if (!imgIcon.IsSkinValid)
                    {
                        imgIcon.Image = SystemIcons.Information.ToBitmap();
                    }
                    break;
                case MessageBoxIcon.Question:
                    imgIcon.SkinName = "MsgBoxQuestionMarkImage";
                    if (!imgIcon.IsSkinValid)
                    {
                        imgIcon.Image = SystemIcons.Question.ToBitmap();
                    }
                    break;
                // With no icon, the label is centered across the form's current width, which is
                // already final because AdjustBoxSize and the subclass have run first.
                default:
                    imgIcon.Visible = false;
                    // Example: a form 540 wide with a label 426 wide gives the label a Left of
                    // (540-426)/2 = 57.
                    lblMessage.Left = (this.Width - lblMessage.Width) / 2;
                    lblMessage.TextAlign = ContentAlignment.MiddleCenter;
                    break;
            }
        }

        /// <summary>
        /// The order matters. The window must have its final size before the subclass positions the
        /// buttons and before the label is centered.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            AdjustBoxSize();
            InitMessageStyle();
        }

        /// <summary>
        /// When the text is narrower than the label, the form shrinks so the label ends where the
        /// text ends, keeping the same right margin. Example: Width 550, label Left 75 and Width
        /// 426 give a margin of 49; a text 200 wide gives 75+200+49 = 324, which MinimumSize then
        /// raises to 400.
        /// </summary>
        void AdjustBoxSize()
        {
            int textWidth = TextRenderer.MeasureText(lblMessage.Text, lblMessage.Font).Width;
            if (textWidth < lblMessage.Width)
            {
                this.Width = lblMessage.Left + textWidth
                    + (this.Width - lblMessage.Left - lblMessage.Width);
            }
            else
            {
                // Ensures the label's top is at least half of the icon's top. With the designer
                // values, the label's top is 31 and half of 16 is 8, so nothing changes.
                if (lblMessage.Top < imgIcon.Top / 2)
                {
                    lblMessage.Top = imgIcon.Top / 2;
                }

                // Keeps at least 52 DPI-scaled pixels below the label for the buttons. Example: at
                // 96 DPI, a label with Top 31 and Height 70 needs 31+70+52 = 153, so a 139-high
                // client area grows to 153.
                if (this.ClientSize.Height < lblMessage.Top + lblMessage.Height + ScaleDpi(52))
                {
                    this.ClientSize = new Size(this.ClientSize.Width,
                    lblMessage.Top + lblMessage.Height + ScaleDpi(52));
                }
            }
            this.CenterToParent();
        }

        /// <summary>
        /// Hidden buttons are left alone. A visible button is widened to fit its text plus 24,
        /// keeping its right edge where it is. prevBtn is then pushed left to leave a scaled gap of
        /// 12.
        /// </summary>
        protected void AdjustButton(GButton btn,GButton prevBtn = null)
        {
            if (!btn.Visible)
                return;
            AdjustPositionAndWidth(btn,HorizontalAlignment.Right, 24, false);
            if(prevBtn != null)
                AdjustCtrlLeft(btn, prevBtn, 12);
        }

        /// <summary>
        /// Shared by every button. Closing the form ends the ShowDialog call in MsgBox.Show.
        /// </summary>
        void btn_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Integer math truncates. Example: 52 at 144 pixels per inch gives 52*144/96 = 78, and 5
        /// at 120 gives 6.
        /// </summary>
        static int ScaleDpi(int value)
        {
            return value * SkinUtils.PixelsPerInch / 96;
        }
        /// <summary>
        /// Only ever grows a control. Example: width 112, offset 24 and a text 120 wide gives 120
        /// &gt; 88; with Right alignment, Left moves by 120+24-112 = 32 and Width becomes 144.
        /// Center alignment re-centers the control only when its parent is a GControl.
        /// </summary>
        static void AdjustPositionAndWidth(GControl ctrl, HorizontalAlignment align = HorizontalAlignment.Left,
            int offSet = 24, bool bold = false)
        {
            int textWidth = GetControlTextWidth(ctrl, bold);
            if (textWidth > ctrl.Width - offSet)
            {
                if (align == HorizontalAlignment.Right)
                {
                    ctrl.Left = ctrl.Left - (textWidth + offSet - ctrl.Width);
                }
                ctrl.Width = textWidth + offSet;
                if (align == HorizontalAlignment.Center)
                {
                    GControl gCtrlParent = ctrl.Parent as GControl;
                    if (gCtrlParent != null)
                    {
                        ctrl.Left = (gCtrlParent.Width - ctrl.Width) / 2;
                    }
                }
            }
        }
        static int GetControlTextWidth(GControl ctrl, bool bold = false)
        {
            // A temporary font of the same family and size, bold if requested, is created for the
            // measurement and disposed afterward.
            using (Font font = bold ? new Font(ctrl.Font.FontFamily, ctrl.Font.Size, FontStyle.Bold)
                : new Font(ctrl.Font.FontFamily, ctrl.Font.Size))
            {
                return TextRenderer.MeasureText(ctrl.Text, font).Width;
            }
        }
        /// <summary>
        /// Only pushes prev, the control on ctrl's left, further left, to at least the scaled gap
        /// before ctrl's left edge. It never moves prev right.
        /// </summary>
        static void AdjustCtrlLeft(GControl ctrl, GControl prev, int space = 6)
        {
            // Example: ctrl.Left 394, prev.Left 270, prev.Width 144 and space 12 at 96 DPI give
            // 426 > 394, so prev.Left becomes 394-144-12 = 238.
            if (ctrl.Left < prev.Left + prev.Width + ScaleDpi(space))
            {
                prev.Left = ctrl.Left - prev.Width - ScaleDpi(space);
            }
        }
    }

    /// <summary>
    /// btnOK serves as Yes and btnCancel as No. yesFocus chooses whether Button1 or Button2 is the
    /// default.
    /// </summary>
    public class YesNoMessageForm : MessageForm
    {
        public YesNoMessageForm(string message, MessageBoxIcon icon,
            string yesText = "", string noText = "",bool yesFocus = true )
            : base(message,"", MessageBoxButtons.YesNo, icon, yesFocus ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2)
        {
            // Null or empty custom text falls back to the ML.GetText value for the given key.
            this.btnOK.Text = string.IsNullOrEmpty(yesText) ? ML.GetText("INF_Yes", "Yes") : yesText;
            this.btnCancel.Text = string.IsNullOrEmpty(noText) ? ML.GetText("INF_No", "No") : noText;
        }

        protected override void InitMessageStyle()
        {
            // Visibility must be set before the AdjustButton calls, because AdjustButton skips
            // buttons that are hidden.
            base.btnYes.Visible = false;
            base.btnOK.Visible = true;
            base.btnCancel.Visible = true;
            this.btnOK.DialogResult = DialogResult.Yes;
            this.btnCancel.DialogResult = DialogResult.No;
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;

            // The rightmost button is sized first and btnOK is pushed clear of it. btnOK is then
            // widened leftward.
            base.AdjustButton(this.btnCancel, this.btnOK);
            base.AdjustButton(this.btnOK);

            // The default button gets both focus and the blue skin; the other button gets the
            // plain skin.
            switch (defaultButton)
            {
                case MessageBoxDefaultButton.Button2:
                    this.btnCancel.Focus();
                    this.btnOK.BackgroundSkin = "MsgBoxButton";
                    this.btnCancel.BackgroundSkin = "MsgBoxBlueButton";
                    break;
                default:
                    this.btnOK.Focus();
                    this.btnOK.BackgroundSkin = "MsgBoxBlueButton";
                    this.btnCancel.BackgroundSkin = "MsgBoxButton";
                    break;
            }

            // If widening the buttons pushed the leftmost one past the icon's left edge, the
            // client area grows by that overlap. Example: btnOK.Left 10 with the icon at 24 adds
            // 14.
            if (this.btnOK.Left < imgIcon.Left)
            {
                this.ClientSize = new Size(this.ClientSize.Width + imgIcon.Left - btnOK.Left, this.ClientSize.Height);
            }

            // Called last so the icon, or the centered label when there is no icon, works from the
            // final width.
            base.InitMessageStyle();
        }
    }

    /// <summary>
    /// Same layout as the Yes/No form, but with OK and Cancel text and results.
    /// </summary>
    public class OKCancelMessageForm : MessageForm
    {
        public OKCancelMessageForm(string message, MessageBoxIcon icon
            , string okText = "", string cancelText = "", bool okFocus = true)
            : base(message, "", MessageBoxButtons.OKCancel, icon, okFocus ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2)
        {
            this.btnOK.Text = string.IsNullOrEmpty(okText) ? ML.GetText("INF_OK", "OK") : okText;
            this.btnCancel.Text = string.IsNullOrEmpty(cancelText) ? ML.GetText("INF_Cancel", "Cancel") : cancelText;
        }

        protected override void InitMessageStyle()
        {
            base.btnYes.Visible = false;
            this.btnOK.Visible = true;
            this.btnCancel.Visible = true;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;

            base.AdjustButton(btnCancel, btnOK);
            base.AdjustButton(btnOK);

            switch (defaultButton)
            {
                case MessageBoxDefaultButton.Button2:
                    this.btnCancel.Focus();
                    this.btnOK.BackgroundSkin = "MsgBoxButton";
                    this.btnCancel.BackgroundSkin = "MsgBoxBlueButton";
                    break;
                default:
                    this.btnOK.Focus();
                    this.btnOK.BackgroundSkin = "MsgBoxBlueButton";
                    this.btnCancel.BackgroundSkin = "MsgBoxButton";
                    break;
            }

            if (this.btnOK.Left < imgIcon.Left)
            {
                this.ClientSize = new Size(this.ClientSize.Width + imgIcon.Left - btnOK.Left, this.ClientSize.Height);
            }

            base.InitMessageStyle();
        }
    }

    /// <summary>
    /// Only btnCancel is shown and it acts as the OK button. AcceptButton, and CancelButton as set
    /// in the designer, both point to btnCancel, so Enter and Escape reach the same button.
    /// </summary>
    public class OkMessageForm : MessageForm
    {
        public OkMessageForm(string message, MessageBoxIcon icon
            , string okText = "")
            : base(message, "", MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1)
        {
            this.btnCancel.Text = string.IsNullOrEmpty(okText) ? ML.GetText("INF_OK", "OK") : okText;
        }

        protected override void InitMessageStyle()
        {
            base.btnYes.Visible = false;
            this.btnOK.Visible = false;
            this.btnCancel.Visible = true;
            this.btnCancel.BackgroundSkin = "MsgBoxBlueButton";
            this.btnCancel.DialogResult = DialogResult.OK;
            this.AcceptButton = btnCancel;

            // No prevBtn is passed, because no other button is visible to push aside.
            base.AdjustButton(btnCancel);

            this.btnCancel.Focus();

            base.InitMessageStyle();
        }
    }

    /// <summary>
    /// btnYes returns Yes, btnOK returns No and btnCancel returns Cancel. defaultButtong picks
    /// which of the three gets focus and the blue skin.
    /// </summary>
    public class YesNoCancelMessageForm : MessageForm
    {
        public YesNoCancelMessageForm(string message, MessageBoxIcon icon,
            string yesText = "", string noText = "", string cancelText = ""
            , MessageBoxDefaultButton defaultButtong = MessageBoxDefaultButton.Button1)
            : base(message, "", MessageBoxButtons.YesNoCancel, icon, defaultButtong)
        {
            this.btnYes.Text = string.IsNullOrEmpty(yesText) ? ML.GetText("INF_Yes", "Yes") : yesText;
            this.btnOK.Text = string.IsNullOrEmpty(noText) ? ML.GetText("INF_No", "No") : noText;
            this.btnCancel.Text = string.IsNullOrEmpty(cancelText) ? ML.GetText("INF_Cancel", "Cancel") : cancelText;
        }

        protected override void InitMessageStyle()
        {
            base.btnYes.Visible = true;
            this.btnOK.Visible = true;
            this.btnCancel.Visible = true;
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;

            this.btnYes.DialogResult = DialogResult.Yes;
            this.btnOK.DialogResult = DialogResult.No;
            this.btnCancel.DialogResult = DialogResult.Cancel;

            // The chain runs from right to left: Cancel pushes No, No pushes Yes, and Yes is
            // widened last.
            base.AdjustButton(btnCancel, btnOK);
            base.AdjustButton(btnOK, btnYes);
            base.AdjustButton(btnYes);

            switch (defaultButton)
            {
                case MessageBoxDefaultButton.Button2:
                    btnOK.Focus();
                    this.btnCancel.BackgroundSkin = this.btnYes.BackgroundSkin = "MsgBoxButton";
                    this.btnOK.BackgroundSkin = "MsgBoxBlueButton";
                    break;
                case MessageBoxDefaultButton.Button3:
                    this.btnCancel.Focus();
                    this.btnYes.BackgroundSkin = this.btnOK.BackgroundSkin = "MsgBoxButton";
                    this.btnCancel.BackgroundSkin = "MsgBoxBlueButton";
                    break;
                default:
                    this.btnYes.Focus();
                    this.btnCancel.BackgroundSkin = this.btnOK.BackgroundSkin = "MsgBoxButton";
                    this.btnYes.BackgroundSkin = "MsgBoxBlueButton";
                    break;
            }

            // btnYes is the leftmost button here, so it is the one checked against the icon.
            if (this.btnYes.Left < imgIcon.Left)
            {
                this.ClientSize = new Size(this.ClientSize.Width + imgIcon.Left - btnYes.Left, this.ClientSize.Height);
            }

            base.InitMessageStyle();
        }
    }

    /// <summary>
    /// Same as the OK/Cancel form, except that the second button returns No instead of Cancel.
    /// </summary>
    public class OKCancelCloseMessageForm : MessageForm
    {
        public OKCancelCloseMessageForm(string message, MessageBoxIcon icon
            , string okText = "", string cancelText = "", bool okFocus = true)
            : base(message, "", MessageBoxButtons.OKCancel, icon, okFocus ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2)
        {
            this.btnOK.Text = string.IsNullOrEmpty(okText) ? ML.GetText("INF_OK", "OK") : okText;
            this.btnCancel.Text = string.IsNullOrEmpty(cancelText) ? ML.GetText("INF_Cancel", "Cancel") : cancelText;
        }

        protected override void InitMessageStyle()
        {
            base.btnYes.Visible = false;
            this.btnOK.Visible = true;
            this.btnCancel.Visible = true;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnCancel.DialogResult = DialogResult.No;
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;

            base.AdjustButton(btnCancel, btnOK);
            base.AdjustButton(btnOK);

            switch (defaultButton)
            {
                case MessageBoxDefaultButton.Button2:
                    this.btnCancel.Focus();
                    this.btnOK.BackgroundSkin = "MsgBoxButton";
                    this.btnCancel.BackgroundSkin = "MsgBoxBlueButton";
                    break;
                default:
                    this.btnOK.Focus();
                    this.btnOK.BackgroundSkin = "MsgBoxBlueButton";
                    this.btnCancel.BackgroundSkin = "MsgBoxButton";
                    break;
            }

            if (this.btnOK.Left < imgIcon.Left)
            {
                this.ClientSize = new Size(this.ClientSize.Width + imgIcon.Left - btnOK.Left, this.ClientSize.Height);
            }

            base.InitMessageStyle();
        }
    }
}
