using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CyvaRex.DataViewer.Tests
{
    /// <summary>
    /// Reaches the viewer's handlers and controls, which are private as the designer made them.
    /// </summary>
    static class Ui
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public static string Data(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);
        }

        public static string Temp(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
        }

        /// <summary>The stand-alone viewer, shown, with the given data files opened.</summary>
        public static DataViewer Viewer(params string[] files)
        {
            DataViewer v = new DataViewer(null, false);
            v.Show();
            foreach (string file in files)
                v.OpenScratchDataFile(Data(file));
            return v;
        }

        public static T Get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, Private).GetValue(o);
        }

        public static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, Private).Invoke(o, args);
        }

        public static void Menu(DataViewer v, string item)
        {
            Get<ToolStripMenuItem>(v, item).PerformClick();
        }

        /// <summary>A mouse click: a check box toggles, then raises Click.</summary>
        public static void Click(Control c)
        {
            typeof(Control).GetMethod("OnClick", Private).Invoke(c, new object[] { EventArgs.Empty });
        }

        public static string[] Marks(DataViewer v)
        {
            return Get<ListView>(v, "listViewMarks").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        public static void Select(DataViewer v, params string[] marks)
        {
            ListView list = Get<ListView>(v, "listViewMarks");
            list.SelectedItems.Clear();
            foreach (string mark in marks)
                list.FindItemWithText(mark).Selected = true;
        }

        public static string Text(DataViewer v, string label)
        {
            return Get<Control>(v, label).Text;
        }

        public static T Window<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().Last();
        }
    }

    /// <summary>
    /// While it lives, answers each modal window of Windows Forms as a user would: a file dialog
    /// gets FileName typed into its name box and its Open or Save button pressed; a message box is
    /// closed. Captions keeps the title of each window answered.
    /// </summary>
    sealed class Answer : IDisposable
    {
        public readonly List<string> Captions = new List<string>();
        private readonly Timer timer = new Timer { Interval = 50 };

        public Answer(string FileName = null)
        {
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.GetType().Namespace == "System.Windows.Forms");
                if (f == null)
                    return;
                Captions.Add(f.Text);
                ComboBox name = f.Controls.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                if (name == null)
                {
                    f.Close();
                    return;
                }
                name.Text = FileName;
                f.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
