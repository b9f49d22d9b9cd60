// Example host: plays the part of the platform that loads the plug-in. It makes a job whose earlier tools
// are played by a few published outputs, creates the tool in it, opens the tool's panel and runs the tool.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VisionCore;
namespace ZenviNo
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Cthread job = new Cthread("流程1");
            job.Outputs["Match.X"] = 15.0;
            job.Outputs["Match.Y"] = 26.0;
            job.Outputs["Match.Angle"] = 0.5;
            job.Outputs["Match.Count"] = 3;
            VectorAffine tool = new VectorAffine { JobName = "流程1" };
            UI_VectorAffine panel = new UI_VectorAffine(tool);
            panel.Text = ((DisplayNameAttribute)Attribute.GetCustomAttribute(typeof(VectorAffine), typeof(DisplayNameAttribute))).DisplayName;
            Button run = new Button { Text = "执行", Left = 95, Top = 340 };
            run.Click += (s, e) => tool.ExeModule();
            panel.Height += 40;
            panel.Controls.Add(run);
            Application.Run(panel);
        }
    }
}
