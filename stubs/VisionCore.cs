// Stand-in for the host vision platform, which can't be had here: only the members that the tool and its
// panel call, doing the plain work of each.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace VisionCore
{
    public enum DataType
    {
        Double
    }

    [Serializable]
    public class ModuleParam
    {
        public bool IsUse = true;
    }

    [Serializable]
    public abstract class ToolBase
    {
        public ModuleParam ModuleParam = new ModuleParam();
        /// <summary>
        /// Name of the job the tool belongs to; saved with the tool so that the job is found again after loading.
        /// </summary>
        public string JobName;

        public abstract bool ExeModule();

        public Cthread GetJoeName()
        {
            Cthread job;
            Cthread.Jobs.TryGetValue(JobName ?? "", out job);
            return job;
        }
    }

    /// <summary>
    /// A job: holds the outputs that its earlier tools published, by name.
    /// </summary>
    public class Cthread
    {
        internal static readonly Dictionary<string, Cthread> Jobs = new Dictionary<string, Cthread>();
        public readonly Dictionary<string, object> Outputs = new Dictionary<string, object>();

        public Cthread(string name)
        {
            Jobs[name] = this;
        }

        public object GeOutPutParamByName(string name, DataType type)
        {
            return Outputs[name];
        }
    }

    public class UI_Out
    {
        public static readonly UI_Out M_instance = new UI_Out();

        public void Output(string text, Color color)
        {
            Console.WriteLine("[" + color.Name + "] " + text);
        }
    }

    public static class Log
    {
        public static void SaveError(Exception ex)
        {
            Console.Error.WriteLine(ex);
        }
    }

    /// <summary>
    /// A value box with a link button that links it to one of the job's outputs.
    /// </summary>
    public class LinkControls : UserControl
    {
        readonly TextBox box = new TextBox { Width = 130 };
        readonly Button button = new Button { Text = "链接", Left = 135, Width = 50 };
        public DataType DataType { get; set; }
        public Cthread Job;
        public string LinkName;
        public event EventHandler LinkChanged;

        public LinkControls()
        {
            Size = new Size(190, 24);
            box.TextChanged += (s, e) => OnTextChanged(e);
            button.Click += (s, e) =>
            {
                ContextMenuStrip menu = new ContextMenuStrip();
                foreach (string name in Job.Outputs.Keys)
                    menu.Items.Add(name, null, (s2, e2) => Link(name));
                menu.Items.Add("取消链接", null, (s2, e2) => Link(null));
                menu.Show(button, 0, button.Height);
            };
            Controls.Add(box);
            Controls.Add(button);
        }

        public override string Text
        {
            get { return box.Text; }
            set { box.Text = value; }
        }

        public void Link(string name)
        {
            LinkName = name;
            Text = name;
            LinkChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class CTextBox : TextBox
    {
        public CTextBox()
        {
            ReadOnly = true;
        }

        public string TextStr
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
