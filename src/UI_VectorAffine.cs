/*
 * Builds the tool's settings form and binds each control straight to the tool. The combo box sets
 * the mode, and each link box reads and writes one private value field and one Linkstring field of
 * VectorAffine through reflection. The two read-only boxes are left for the tool's run to fill.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using VisionCore;
namespace ZenviNo
{

    /// <summary>
    /// Settings panel of VectorAffine: the mode, the eight inputs with their links, and the output point.
    /// </summary>
    public class UI_VectorAffine : Form
    {
        /// <summary>
        /// Set by every constructor, so it points at the latest panel; the tests read the outputs
        /// from here.
        /// </summary>
        public static UI_VectorAffine Instance;
        /// <summary>
        /// Parallel to labels and the link boxes: entry i is the value field behind box i, whose
        /// link field is Linkstring(i+1).
        /// </summary>
        static readonly string[] fieldNames = { "pointx", "pointy", "pointangle", "pointtx", "pointty", "pointtangle", "intputpointx", "intputpointy" };
        static readonly string[] labels = { "参考点X", "参考点Y", "参考角度", "目标点X", "目标点Y", "目标角度", "输入点X", "输入点Y" };
        internal ComboBox comboBox1 = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        internal LinkControls linkControls2 = new LinkControls(), linkControls3 = new LinkControls(), linkControls4 = new LinkControls(),
            linkControls5 = new LinkControls(), linkControls6 = new LinkControls(), linkControls7 = new LinkControls(),
            linkControls8 = new LinkControls(), linkControls9 = new LinkControls();
        internal CTextBox cTextBox1 = new CTextBox(), cTextBox2 = new CTextBox();

        public UI_VectorAffine(VectorAffine tool)
        {
            Instance = this;
            ClientSize = new Size(300, 340);
            comboBox1.Items.AddRange(new object[] { "点到点", "点角到点角", "中心点" });
            // Item order must match the enum's values. The index is set before the handler is
            // added, so the initial selection writes nothing back.
            comboBox1.SelectedIndex = (int)tool.VetorAffrinetype;
            comboBox1.SelectedIndexChanged += (s, e) => tool.VetorAffrinetype = (VetorAffrinetype)comboBox1.SelectedIndex;
            AddRow("模式", comboBox1, 0);
            LinkControls[] links = { linkControls2, linkControls3, linkControls4, linkControls5, linkControls6, linkControls7, linkControls8, linkControls9 };
            for (int i = 0; i < links.Length; i++)
            {
                LinkControls link = links[i];
                FieldInfo value = typeof(VectorAffine).GetField(fieldNames[i], BindingFlags.NonPublic | BindingFlags.Instance);
                FieldInfo linkstring = typeof(VectorAffine).GetField("Linkstring" + (i + 1), BindingFlags.NonPublic | BindingFlags.Instance);
                link.DataType = DataType.Double;
                link.Job = tool.GetJoeName();
                link.LinkName = (string)linkstring.GetValue(tool);
                // A linked box shows the output name, and an unlinked one shows the stored number.
                link.Text = link.LinkName ?? value.GetValue(tool).ToString();
                link.TextChanged += (s, e) =>
                {
                    double number;
                    // Text that doesn't parse, including a link name put in the box, leaves the
                    // field as it was.
                    if (double.TryParse(link.Text, out number))
                        value.SetValue(tool, number);
                };
                link.LinkChanged += (s, e) =>
                {
                    linkstring.SetValue(tool, link.LinkName);
                    // Unlinking empties the box, so the stored number is shown again.
                    if (link.LinkName == null)
                        link.Text = value.GetValue(tool).ToString();
                };
                AddRow(labels[i], link, i + 1);
            }
            AddRow("输出点X", cTextBox1, 9);
            AddRow("输出点Y", cTextBox2, 10);
        }

        void AddRow(string label, Control control, int row)
        {
            // Rows are 30 px apart, and each label sits 3 px lower to line up with its control's
            // text.
            Controls.Add(new Label { Text = label, Left = 10, Top = 13 + row * 30, Width = 80 });
            control.Location = new Point(95, 10 + row * 30);
            Controls.Add(control);
        }
    }
}
