/*
 * Runs MsgBox and the MessageForm subclasses through real modal loops on the test thread. Answer
 * starts a Windows Forms timer before the blocking show call; the timer ticks inside the box's
 * modal loop, finds the open MessageForm and hands it to a test action that must close it. Helpers
 * use reflection to reach ProcessDialogKey, so keys can be simulated, and the static
 * messageFormList field of MsgBox, so registrations can be checked. Tests run one at a time
 * because they share that list, Application.OpenForms and the thread's UI culture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Syromex.DrFone.Common.MsgBox;
using WUL.Ctrls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MsgBoxTests
{
    // Runs show and, once a message box is open, hands it to act, which must close it. A failure
    // inside act, or a box left open for two seconds, closes the box and is thrown from here.
    static DialogResult Answer(Func<DialogResult> show, Action<MessageForm> act)
    {
        Exception error = null;
        MessageForm box = null;
        // Counts 50 ms ticks only after a box is found, so 40 ticks give the two-second limit.
        int ticks = 0;
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += delegate
        {
            // Once a box is found, act has already run and later ticks only count toward the
            // timeout.
            if (box != null)
            {
                if (++ticks == 40)
                {
                    // The ?? keeps a failure already thrown by act rather than replacing it with
                    // the timeout message.
                    error = error ?? new Exception("The box stayed open.");
                    box.Close();
                }
                return;
            }
            // Until the box is shown this finds nothing and the tick just waits; the last visible
            // MessageForm is taken.
            box = Application.OpenForms.OfType<MessageForm>().LastOrDefault(f => f.Visible);
            if (box == null)
                return;
            try
            {
                // act runs on the UI thread inside the box's modal loop, so it can read and click
                // controls directly.
                act(box);
            }
            catch (Exception e)
            {
                error = e;
                box.Close();
            }
        };
        timer.Start();
        // Blocks until the box closes; the timer keeps ticking because the modal loop pumps
        // messages.
        DialogResult result = show();
        // Disposed before any throw so the timer cannot fire into a later test's box.
        timer.Dispose();
        if (error != null)
            throw error;
        return result;
    }

    /// <summary>
    /// Shows a form the test built itself, with no owner.
    /// </summary>
    static DialogResult Answer(MessageForm box, Action<MessageForm> act)
    {
        return Answer(() => MsgBox.Show(null, box), act);
    }

    // Sends a key the way the form receives it from the keyboard.
    static void Press(Form box, Keys key)
    {
        // ProcessDialogKey is protected, so it is invoked by reflection; Form maps Enter to its
        // AcceptButton and Escape to its CancelButton there.
        typeof(Form).GetMethod("ProcessDialogKey", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(box, new object[] { key });
    }

    static IList ListedForms()
    {
        // Reads the private static list of registered forms by field name; a rename in MsgBox
        // breaks these tests.
        return (IList)typeof(MsgBox).GetField("messageFormList", BindingFlags.Static | BindingFlags.NonPublic)
            .GetValue(null);
    }

    static string[] ShownTexts(MessageForm box)
    {
        // Always in Yes, OK, Cancel order with hidden buttons dropped, so expected texts compare
        // position by position.
        return new[] { box.btnYes, box.btnOK, box.btnCancel }.Where(b => b.Visible).Select(b => b.Text).ToArray();
    }

    [Fact]
    public void YesNoBoxAnsweredWithNoReturnsNoAndLeavesTheList()
    {
        MessageForm shown = null;
        DialogResult result = Answer(() => MsgBox.Show(null, "Save the file?", MsgBoxType.YesNo, MessageBoxIcon.Question),
            box =>
            {
                shown = box;
                // In a Yes/No box the btnCancel slot carries No, which is what the result must be.
                box.btnCancel.PerformClick();
            });
        Assert.Equal(DialogResult.No, result);
        Assert.DoesNotContain(shown, ListedForms().Cast<object>());
    }

    /// <summary>
    /// Each row opens two boxes, one answered with Enter and one with Escape; the value 99 names no
    /// type and must behave like OK.
    /// </summary>
    [Theory]
    [InlineData(MsgBoxType.OK, "OK", DialogResult.OK, DialogResult.OK)]
    [InlineData(MsgBoxType.OkCancel, "OK Cancel", DialogResult.OK, DialogResult.Cancel)]
    [InlineData(MsgBoxType.YesNo, "Yes No", DialogResult.Yes, DialogResult.No)]
    [InlineData(MsgBoxType.YesNoCacel, "Yes No Cancel", DialogResult.Yes, DialogResult.Cancel)]
    [InlineData((MsgBoxType)99, "OK", DialogResult.OK, DialogResult.OK)]
    public void EachTypeShowsItsButtonsAndAnswersEnterAndEsc(MsgBoxType type, string texts, DialogResult enter, DialogResult esc)
    {
        string[] shown = null;
        Assert.Equal(enter, Answer(() => MsgBox.Show(null, "Message", type, MessageBoxIcon.Information), box =>
        {
            shown = ShownTexts(box);
            Press(box, Keys.Enter);
        }));
        Assert.Equal(texts.Split(' '), shown);
        Assert.Equal(esc, Answer(() => MsgBox.Show(null, "Message", type, MessageBoxIcon.Information),
            box => Press(box, Keys.Escape)));
    }

    /// <summary>
    /// An owner whose Handle getter throws; the box must still open and answer normally.
    /// </summary>
    class ThrowingOwner : IWin32Window
    {
        public IntPtr Handle
        {
            get { throw new InvalidOperationException(); }
        }
    }

    [Fact]
    public void OwnerWhoseHandleThrowsFallsBackToTheActiveForm()
    {
        Assert.Equal(DialogResult.OK, Answer(() => MsgBox.Show(new ThrowingOwner(), "Message", MsgBoxType.OK, MessageBoxIcon.None),
            box => box.btnCancel.PerformClick()));
    }

    /// <summary>
    /// Each row gives a factory, so every run gets a fresh form, the expected button texts, the
    /// name of the button that must be focused and blue-skinned, and the Escape result.
    /// </summary>
    public static IEnumerable<object[]> CustomBoxes()
    {
        yield return new object[] { (Func<MessageForm>)(() => new OkMessageForm("m", MessageBoxIcon.Warning, "Fine")),
            "Fine", "btnCancel", DialogResult.OK };
        yield return new object[] { (Func<MessageForm>)(() => new OKCancelMessageForm("m", MessageBoxIcon.Warning, "Go", "Stop", false)),
            "Go Stop", "btnCancel", DialogResult.Cancel };
        yield return new object[] { (Func<MessageForm>)(() => new YesNoMessageForm("m", MessageBoxIcon.Warning, "Sure", "Never", false)),
            "Sure Never", "btnCancel", DialogResult.No };
        // Button2 of a Yes/No/Cancel box is the middle slot, btnOK.
        yield return new object[] { (Func<MessageForm>)(() => new YesNoCancelMessageForm("m", MessageBoxIcon.Warning, "A", "B", "C", MessageBoxDefaultButton.Button2)),
            "A B C", "btnOK", DialogResult.Cancel };
        yield return new object[] { (Func<MessageForm>)(() => new YesNoCancelMessageForm("m", MessageBoxIcon.Warning, "A", "B", "C", MessageBoxDefaultButton.Button3)),
            "A B C", "btnCancel", DialogResult.Cancel };
        // Here Escape is expected to answer No rather than Cancel.
        yield return new object[] { (Func<MessageForm>)(() => new OKCancelCloseMessageForm("m", MessageBoxIcon.Warning, "Go", "Stop")),
            "Go Stop", "btnOK", DialogResult.No };
    }

    [Theory]
    [MemberData(nameof(CustomBoxes))]
    public void CustomBoxShowsItsTextsAndFocusesItsDefaultButton(Func<MessageForm> create, string texts, string focused, DialogResult esc)
    {
        Assert.Equal(esc, Answer(create(), box =>
        {
            Assert.Equal(texts.Split(' '), ShownTexts(box));
            // Every visible button is checked, so exactly the named one is focused and skinned
            // blue and the rest keep the plain skin.
            foreach (GButton b in new[] { box.btnYes, box.btnOK, box.btnCancel }.Where(b => b.Visible))
            {
                Assert.Equal(b.Name == focused, b.Focused);
                Assert.Equal(b.Name == focused ? "MsgBoxBlueButton" : "MsgBoxButton", b.BackgroundSkin);
            }
            Press(box, Keys.Escape);
        }));
    }

    [Fact]
    public void ShortMessageNarrowsTheBoxToTheTextButNotBelowItsMinimum()
    {
        string text = "A message of some three hundred pixels in width";
        Answer(new OkMessageForm(text, MessageBoxIcon.Warning), box =>
        {
            // A single-line text sets the label to its measured width, and this text is wide
            // enough to push the box past its minimum.
            Assert.Equal(TextRenderer.MeasureText(text, box.lblMessage.Font).Width, box.lblMessage.Width);
            Assert.True(box.Width > box.MinimumSize.Width);
            box.Close();
        });
        // "Hi" would make a narrower box, so the width must stop at MinimumSize.
        Answer(new OkMessageForm("Hi", MessageBoxIcon.Warning), box =>
        {
            Assert.Equal(box.MinimumSize.Width, box.Width);
            box.Close();
        });
    }

    [Fact]
    public void LongMessageWrapsAndTheBoxGrowsToShowItAboveTheButtons()
    {
        string text = string.Join(" ", Enumerable.Repeat("A long message that wraps.", 20));
        Answer(new OKCancelMessageForm(text, MessageBoxIcon.Warning), box =>
        {
            // Taller than four single lines proves the text wrapped rather than widening the box.
            Assert.True(box.lblMessage.Height > 4 * TextRenderer.MeasureText("A", box.lblMessage.Font).Height);
            // The label must end above the buttons and the buttons must stay inside the client
            // area.
            Assert.True(box.lblMessage.Bottom <= box.btnOK.Top);
            Assert.True(box.btnOK.Bottom <= box.ClientSize.Height);
            box.Close();
        });
    }

    [Fact]
    public void WideButtonTextWidensItsButtonLeftwardsClearOfItsNeighbour()
    {
        string cancel = "Close without saving the changes";
        Answer(new OKCancelMessageForm("m", MessageBoxIcon.Warning, "OK", cancel), box =>
        {
            Assert.True(box.btnCancel.Width >= TextRenderer.MeasureText(cancel, box.btnCancel.Font).Width);
            Assert.True(box.btnCancel.Right <= box.ClientSize.Width);
            // Widening goes leftwards, keeping at least 12 pixels between the OK button and its
            // neighbour.
            Assert.True(box.btnOK.Right + 12 <= box.btnCancel.Left);
            box.Close();
        });
    }

    [Fact]
    public void BoxGrowsWhenButtonsPassTheIconsLeftEdge()
    {
        // Thirty W per button makes the row wider than the room right of the icon, so the first
        // button must line up with the icon's left edge.
        string wide = new string('W', 30);
        Answer(new YesNoCancelMessageForm("m", MessageBoxIcon.Warning, wide, wide, wide), box =>
        {
            Assert.Equal(box.imgIcon.Left, box.btnYes.Left);
            Assert.True(box.btnOK.Right < box.btnCancel.Left && box.btnCancel.Right <= box.ClientSize.Width);
            box.Close();
        });
    }

    static byte[] Pixels(Image image)
    {
        // Converts the image to bytes so two images compare by value, not by reference.
        return (byte[])new ImageConverter().ConvertTo(image, typeof(byte[]));
    }

    [Theory]
    [InlineData(MessageBoxIcon.Hand, "MsgBoxWarningMarkImage")]
    [InlineData(MessageBoxIcon.Warning, "MsgBoxWarningMarkImage")]
    [InlineData(MessageBoxIcon.Information, "MsgBoxWarningMarkImage")]
    [InlineData(MessageBoxIcon.Question, "MsgBoxQuestionMarkImage")]
    public void MissingSkinShowsTheMatchingSystemIcon(MessageBoxIcon icon, string skin)
    {
        // Hand, Warning and Information share one skin name but must each show their own system
        // icon when no skin file exists.
        Icon system = icon == MessageBoxIcon.Hand ? SystemIcons.Error : icon == MessageBoxIcon.Warning ? SystemIcons.Warning
            : icon == MessageBoxIcon.Information ? SystemIcons.Information : SystemIcons.Question;
        Answer(new OkMessageForm("m", icon), box =>
        {
            Assert.Equal(skin, box.imgIcon.SkinName);
            Assert.True(box.imgIcon.Visible);
            Assert.Equal(Pixels(system.ToBitmap()), Pixels(box.imgIcon.Image));
            box.Close();
        });
    }

    [Fact]
    public void NoIconHidesTheIconAndCentresTheMessage()
    {
        Answer(new OkMessageForm("m", MessageBoxIcon.None), box =>
        {
            Assert.False(box.imgIcon.Visible);
            // With the icon hidden the label sits at half of the spare width.
            Assert.Equal((box.Width - box.lblMessage.Width) / 2, box.lblMessage.Left);
            Assert.Equal(ContentAlignment.MiddleCenter, box.lblMessage.TextAlign);
            box.Close();
        });
    }

    [Fact]
    public void EmptyButtonTextsTakeTheCurrentLanguagesText()
    {
        // ML.GetText reads Lang/<culture>.txt beside the program, so the file is written there and
        // the UI culture set to match.
        string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lang");
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "de-DE.txt"), "INF_OK=Gut\nINF_Cancel=Abbrechen\nINF_Yes=Ja\nINF_No=Nein\n");
        CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
        Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
        try
        {
            // null and an empty string both count as empty texts; the texts are set in the
            // constructor, so the forms are never shown.
            using (MessageForm box = new YesNoCancelMessageForm("m", MessageBoxIcon.Question, null, ""))
            {
                Assert.Equal(new[] { "Ja", "Nein", "Abbrechen" }, new[] { box.btnYes.Text, box.btnOK.Text, box.btnCancel.Text });
            }
            using (MessageForm box = new OkMessageForm("m", MessageBoxIcon.Question))
            {
                Assert.Equal("Gut", box.btnCancel.Text);
            }
        }
        finally
        {
            // Restoring the culture and deleting the folder lets later tests see the built-in
            // fallback texts.
            Thread.CurrentThread.CurrentUICulture = culture;
            Directory.Delete(dir, true);
        }
    }

    /// <summary>
    /// Shows a modeless box that MsgBox knows of only after AddInstanceForm.
    /// </summary>
    static OkMessageForm OpenBox(object tag)
    {
        OkMessageForm form = new OkMessageForm("m", MessageBoxIcon.None) { Tag = tag };
        form.Show();
        return form;
    }

    [Fact]
    public void CloseRecoveryBoxClosesOnlyListedBoxesTaggedNinetyNine()
    {
        OkMessageForm registered = null, other = null;
        // The modal box is tagged 99 too, so CloseRecoveryBox closes it and Show returns Cancel.
        DialogResult result = Answer(() => MsgBox.Show(null, new OkMessageForm("m", MessageBoxIcon.None) { Tag = 99 }), box =>
        {
            registered = OpenBox(99);
            other = OpenBox(1);
            MsgBox.AddInstanceForm(registered);
            // The second add of the same form must not make a second list entry.
            MsgBox.AddInstanceForm(registered);
            MsgBox.AddInstanceForm(other);
            Assert.Equal(1, ListedForms().Cast<object>().Count(f => f == registered));
            MsgBox.CloseRecoveryBox();
        });
        try
        {
            Assert.Equal(DialogResult.Cancel, result);
            Assert.True(registered.IsDisposed);
            Assert.True(other.Visible);
            Assert.Contains(other, ListedForms().Cast<object>());
            Assert.DoesNotContain(registered, ListedForms().Cast<object>());
        }
        finally
        {
            // Closes the still-open untagged box so it does not leak into later tests.
            MsgBox.CloseAll();
        }
    }

    [Fact]
    public void CloseAllClosesEveryListedBoxAndEmptiesTheList()
    {
        OkMessageForm registered = null;
        DialogResult result = Answer(() => MsgBox.Show(null, "m", MsgBoxType.OkCancel, MessageBoxIcon.None), box =>
        {
            registered = OpenBox(null);
            MsgBox.AddInstanceForm(registered);
            // Called from inside the modal box's loop, it also closes that box, which then answers
            // Cancel.
            MsgBox.CloseAll();
        });
        Assert.Equal(DialogResult.Cancel, result);
        Assert.True(registered.IsDisposed);
        Assert.Empty(ListedForms());
    }
}
