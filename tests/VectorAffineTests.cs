/*
 * Drives VectorAffine through its panel the way a user would. Open builds a panel, picks the mode
 * and types the inputs, and Run executes the tool and reads the two output boxes. The tests share
 * one job under the tools' JobName and change its outputs to feed the linked inputs.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using VisionCore;
using Xunit;

namespace ZenviNo
{
    public class VectorAffineTests
    {
        /// <summary>
        /// Constructing it registers the job by name, which is how GetJoeName finds it.
        /// </summary>
        static readonly Cthread Job = new Cthread("测试流程");

        static UI_VectorAffine Open(VectorAffine tool, int mode, params double[] values)
        {
            UI_VectorAffine panel = new UI_VectorAffine(tool);
            panel.comboBox1.SelectedIndex = mode;
            LinkControls[] links = { panel.linkControls2, panel.linkControls3, panel.linkControls4, panel.linkControls5, panel.linkControls6, panel.linkControls7, panel.linkControls8, panel.linkControls9 };
            // Values fill the first boxes in order; "R" keeps π/2 exact when it is parsed back.
            for (int i = 0; i < values.Length; i++)
                links[i].Text = values[i].ToString("R");
            return panel;
        }

        static string[] Run(VectorAffine tool)
        {
            // Instance is the most recently built panel, so Run reads the one Open just made.
            Assert.True(tool.ExeModule());
            return new[] { UI_VectorAffine.Instance.cTextBox1.TextStr, UI_VectorAffine.Instance.cTextBox2.TextStr };
        }

        /// <summary>
        /// In mode 0, input (1,1) moved by the target-minus-reference offset (5,6) gives (6,7). In
        /// mode 1, turning by π/2 takes (1,0) to (0,1), and moving by (10,0) gives (10,1).
        /// </summary>
        [Theory]
        [InlineData(0, new double[] { 10, 20, 0, 15, 26, 0, 1, 1 }, "6.0000", "7.0000")]
        [InlineData(1, new double[] { 0, 0, 0, 10, 0, Math.PI / 2, 1, 0 }, "10.0000", "1.0000")]
        public void ModesMapThePoint(int mode, double[] values, string x, string y)
        {
            VectorAffine tool = new VectorAffine { JobName = "测试流程" };
            Open(tool, mode, values);
            Assert.Equal(new[] { x, y }, Run(tool));
        }

        [Fact]
        public void CenterPointKeepsThePreviousOutputs()
        {
            VectorAffine tool = new VectorAffine { JobName = "测试流程" };
            Open(tool, 0, 10, 20, 0, 15, 26, 0, 1, 1);
            Run(tool);
            // With the inputs zeroed and the input point at (3,3), mode 2 still reports the first
            // run's (6,7).
            Open(tool, 2, 0, 0, 0, 0, 0, 0, 3, 3);
            Assert.Equal(new[] { "6.0000", "7.0000" }, Run(tool));
        }

        [Fact]
        public void LinksModeAndValuesSurviveSaveAndLoad()
        {
            Job.Outputs["Match.X"] = 10.0;
            Job.Outputs["Match.Y"] = 0.0;
            Job.Outputs["Match.Angle"] = Math.PI / 2;
            VectorAffine tool = new VectorAffine { JobName = "测试流程" };
            UI_VectorAffine panel = Open(tool, 1, 0, 0, 0, 5, 5, 0, 1, 0);
            // The links override the typed target (5,5,0) with (10,0,π/2).
            panel.linkControls5.Link("Match.X");
            panel.linkControls6.Link("Match.Y");
            panel.linkControls7.Link("Match.Angle");
            Assert.Equal(new[] { "10.0000", "1.0000" }, Run(tool));

            MemoryStream stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, tool);
            stream.Position = 0;
            VectorAffine loaded = (VectorAffine)new BinaryFormatter().Deserialize(stream);
            // The new panel becomes Instance for the loaded tool. Raising Match.X to 20 moves the
            // result to (20,1), so links are read at run time.
            new UI_VectorAffine(loaded);
            Job.Outputs["Match.X"] = 20.0;
            Assert.Equal(new[] { "20.0000", "1.0000" }, Run(loaded));
        }

        [Fact]
        public void FailuresLeaveTheValuesAsTheyWere()
        {
            Job.Outputs["Match.X"] = 1.0;
            Job.Outputs["Match.Count"] = 3;
            VectorAffine tool = new VectorAffine { JobName = "测试流程" };
            UI_VectorAffine panel = Open(tool, 0, 10, 20, 0, 15, 26, 0, 1, 1);
            // Box 8 is input X, now linked to 1.0, and the unparsable reference Y keeps 20, so the
            // result stays (6,7).
            panel.linkControls8.Link("Match.X");
            panel.linkControls3.Text = "不是数字";
            Assert.Equal(new[] { "6.0000", "7.0000" }, Run(tool));

            tool.ModuleParam.IsUse = false;
            panel.linkControls9.Text = "2";
            // With IsUse off, the run still succeeds, but input Y of 2, which would give an output
            // Y of 8, doesn't reach the outputs.
            Assert.Equal(new[] { "6.0000", "7.0000" }, Run(tool));

            tool.ModuleParam.IsUse = true;
            Job.Outputs["Match.X"] = 9.0;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            foreach (string name in new[] { "无此输出", "Match.Count" })
            {
                panel.linkControls5.Link(name);
                Assert.False(tool.ExeModule());
                // A missing output and an int-valued one both fail the run, and input X keeps 1.0
                // though Match.X is now 9.
                Assert.Equal(1.0, tool.intputpointx);
                Assert.Equal("7.0000", UI_VectorAffine.Instance.cTextBox2.TextStr);
            }
            // One failure message is logged for each failed name.
            Assert.Equal(2, Regex.Matches(output.ToString(), "获取对象失败").Count);
        }
    }
}
