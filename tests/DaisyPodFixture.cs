using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// A data folder of the test's own (two users, a student bookshelf, the sample title)
/// and a registry with only the settings the test gives.
/// </summary>
public sealed class DataFolder : IDisposable
{
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "dp4-" + Guid.NewGuid().ToString("N"));

    public const string Data =
        "<dp4 current_user=\"1\">" +
        "<user id=\"1\" name=\"やまだ たろう\" /><user id=\"2\" name=\"すずき はなこ\" />" +
        "<title id=\"101\" name=\"新しい国語 五\" kyouka=\"国語\" ruby=\"ルビあり\" user=\"1\" />" +
        "<title id=\"102\" name=\"新しい算数 五\" kyouka=\"算数\" ruby=\"総ルビ\" user=\"1\" />" +
        "<title id=\"103\" name=\"新しい理科 五\" kyouka=\"理科\" ruby=\"ルビなし\" user=\"2\" />" +
        "<title id=\"900\" name=\"サンプル\" kyouka=\"サンプル\" ruby=\"ルビあり\" user=\"0\" />" +
        "<bookshelf name=\"なかよし\"><title id=\"101\" /><title id=\"103\" /></bookshelf>" +
        "</dp4>";

    public DataFolder(bool data_dir_setting = true, string data = Data)
    {
        foreach (RegistryKey root in new[] { Registry.CurrentUser, Registry.LocalMachine })
        {
            root.DeleteSubKeyTree(DlManApp.REGISTRY_KEY, false);
        }
        Directory.CreateDirectory(Dir);
        File.WriteAllText(Path.Combine(Dir, "data.dp4"), data);
        foreach (string id in new[] { "101", "102", "103", "900" })
        {
            Directory.CreateDirectory(Path.Combine(Dir, "titles", id));
            File.WriteAllText(Path.Combine(Dir, "titles", id, "ncc.html"), "<html />");
        }
        if (data_dir_setting)
        {
            DlManApp.writeSetting(Registry.CurrentUser, "DataDir", Dir);
        }
    }

    public string DataFile => Path.Combine(Dir, "data.dp4");

    public void Dispose()
    {
        Directory.Delete(Dir, true);
    }
}

/// <summary>
/// Answers the windows a test opens, in order: each step gets the next form that shows.
/// A step runs from the message loop, so it may open a dialog of its own.
/// </summary>
public sealed class Dialogs : IDisposable
{
    readonly Queue<Action<Form>> steps;
    readonly HashSet<Form> seen = new HashSet<Form>();
    readonly Timer timer = new Timer { Interval = 50 };

    public Dialogs(params Action<Form>[] steps)
    {
        this.steps = new Queue<Action<Form>>(steps);
        timer.Tick += (sender, e) =>
        {
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !seen.Contains(f));
            if (form != null && this.steps.Count > 0)
            {
                seen.Add(form);
                Action<Form> step = this.steps.Dequeue();
                form.BeginInvoke(new Action(() => step(form)));
            }
        };
        timer.Start();
    }

    public void Dispose()
    {
        timer.Dispose();
        Assert.Empty(steps);
    }

    public static string MessageText(Form form)
    {
        return (string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    /// <summary>Answers a message box: checks its text, then closes it with the given result.</summary>
    public static Action<Form> Message(string expected, DialogResult result = DialogResult.OK)
    {
        return form =>
        {
            Assert.Contains(expected, MessageText(form));
            form.DialogResult = result;
        };
    }

    /// <summary>Answers a file dialog (types the name, then Open) or a folder dialog with a path.</summary>
    public static Action<Form> Pick(string path)
    {
        return form =>
        {
            object dialog = form.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            if (dialog is FolderBrowserDialog folder_dialog)
            {
                folder_dialog.SelectedPath = path;
                form.DialogResult = DialogResult.OK;
                return;
            }
            Func<string, object> field = name => typeof(FileDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            ((ComboBox)field("fileNameComboBox")).Text = path;
            ((Button)field("openSaveButton")).PerformClick();
        };
    }

    public static T Find<T>(Control root, Func<T, bool> match) where T : Control
    {
        return All<T>(root).First(match);
    }

    public static IEnumerable<T> All<T>(Control root) where T : Control
    {
        foreach (Control child in root.Controls)
        {
            if (child is T found)
            {
                yield return found;
            }
            foreach (T inner in All<T>(child))
            {
                yield return inner;
            }
        }
    }

    public static void Click(Form form, string text)
    {
        Find<Button>(form, button => button.Text.StartsWith(text)).PerformClick();
    }
}
