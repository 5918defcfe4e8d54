// Shows one box: Example.exe "message" MsgBoxType MessageBoxIcon, e.g. "Save?" YesNo Question.
// Prints the DialogResult of the button pressed.
using System;
using System.Windows.Forms;
using Syromex.DrFone.Common.MsgBox;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        MsgBoxType type = (MsgBoxType)Enum.Parse(typeof(MsgBoxType), args[1]);
        MessageBoxIcon icon = (MessageBoxIcon)Enum.Parse(typeof(MessageBoxIcon), args[2]);
        Console.WriteLine(MsgBox.Show(null, args[0], type, icon));
    }
}
