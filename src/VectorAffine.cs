/*
 * Maps one input point through a rigid 2D transform built with HALCON from a source pose and a
 * target pose. GetInputs fills eight values, each from a linked output of another step looked up
 * by name through the cell from GetJoeName, or else from the stored field, which it then writes
 * into the matching UI control. ExeModule calls GetInputs, builds the matrix according to
 * VetorAffrinetype, transforms the point and shows the result in two text boxes. The fields are
 * the state shared between these two methods and the UI form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HalconDotNet;
using VisionCore;
namespace ZenviNo
{

    [System.ComponentModel.Category("定位引导"), System.ComponentModel.DisplayName("仿射变换")]
    [Serializable]
    public class VectorAffine : ToolBase
    {

        /// <summary>
        /// A null link name means the matching value is not linked and the stored field is used as
        /// it stands.
        /// </summary>
        internal string Linkstring1 = null;
        internal string Linkstring2 = null;
        internal string Linkstring3 = null;
        internal string Linkstring4 = null;
        internal string Linkstring5 = null;
        internal string Linkstring6 = null;
        internal string Linkstring7 = null;
        internal string Linkstring8 = null;
        internal string Linkstring9 = null;
        internal string Linkstring10 = null;
        /// <summary>
        /// Each holds the raw object last returned by the link lookup for the matching link, before
        /// it is cast to double.
        /// </summary>
        object sender1 = new object();
        object sender2 = new object();
        object sender3 = new object();
        object sender4 = new object();
        object sender5 = new object();
        object sender6 = new object();
        object sender7 = new object();
        object sender8 = new object();
        object sender9 = new object();
        object sender10 = new object();
        /// <summary>
        /// Source pose (position and angle) of the transform; the pointt fields below are the
        /// target pose, and the angles go to HALCON, which expects radians.
        /// </summary>
        internal double pointx = 0;
        internal double pointy = 0;
        internal double pointangle = 0;
        internal double pointtx = 0;
        internal double pointty = 0;
        internal double pointtangle = 0;
        /// <summary>
        /// The point that is transformed; its result lands in outputpointx and outputpointy.
        /// </summary>
        internal double intputpointx = 0;
        internal double intputpointy = 0;
        internal double outputpointx = 0;
        internal double outputpointy = 0;
        /// <summary>
        /// Not serialized; rebuilt lazily in GetInputs.
        /// </summary>
        [NonSerialized] Cthread unitCell;
        /// <summary>
        /// Reused on every run; VectorAngleToRigid overwrites its whole content each time, so
        /// nothing carries over between runs.
        /// </summary>
        HHomMat2D HHomMat2D = new HHomMat2D();
        /// <summary>
        /// The default mode ignores both angle fields and only translates.
        /// </summary>
        internal VetorAffrinetype VetorAffrinetype = VetorAffrinetype.PointtoPoint;

        /// <summary>
        /// Never set or read; kept because saved tools hold it.
        /// </summary>
        HImage hOutImage;

        internal void GetInputs()
        {
            try
            {

                if (unitCell == null)
                {
                    unitCell = GetJoeName();
                }
                // Each link follows the same pattern: when linked, the value is fetched and
                // unboxed; when not, the stored value is shown in its control so the form matches
                // what will be used.
                if (Linkstring1 != null)
                {
                    DataType linkDataType1 = UI_VectorAffine.Instance.linkControls2.DataType;
                    sender1 = unitCell.GeOutPutParamByName(Linkstring1, linkDataType1);
                    // This is an unboxing cast, so a linked output that is not a boxed double, or
                    // is null, throws here and lands in the catch below.
                    pointx = (double)sender1;
                }
                else
                    UI_VectorAffine.Instance.linkControls2.Text = pointx.ToString();
                if (Linkstring2 != null)
                {
                    DataType linkDataType2 = UI_VectorAffine.Instance.linkControls3.DataType;
                    sender2 = unitCell.GeOutPutParamByName(Linkstring2, linkDataType2);
                    pointy = (double)sender2;
                }
                else
                    UI_VectorAffine.Instance.linkControls3.Text = pointy.ToString();
                if (Linkstring3 != null)
                {
                    DataType linkDataType3 = UI_VectorAffine.Instance.linkControls4.DataType;
                    sender3 = unitCell.GeOutPutParamByName(Linkstring3, linkDataType3);
                    pointangle = (double)sender3;
                }
                else
                    UI_VectorAffine.Instance.linkControls4.Text = pointangle.ToString();
                if (Linkstring4 != null)
                {
                    DataType linkDataType4 = UI_VectorAffine.Instance.linkControls5.DataType;
                    sender4 = unitCell.GeOutPutParamByName(Linkstring4, linkDataType4);
                    pointtx = (double)sender4;
                }
                else
                {
                    UI_VectorAffine.Instance.linkControls5.Text = pointtx.ToString();
                }
                if (Linkstring5 != null)
                {
                    DataType linkDataType5 = UI_VectorAffine.Instance.linkControls6.DataType;
                    sender5 = unitCell.GeOutPutParamByName(Linkstring5, linkDataType5);
                    pointty = (double)sender5;
                }
                else
                    UI_VectorAffine.Instance.linkControls6.Text = pointty.ToString();
                if (Linkstring6 != null)
                {
                    DataType linkDataType6 = UI_VectorAffine.Instance.linkControls7.DataType;
                    sender6 = unitCell.GeOutPutParamByName(Linkstring6, linkDataType6);
                    pointtangle = (double)sender6;
                }
                else
                    UI_VectorAffine.Instance.linkControls7.Text = pointtangle.ToString();
                if (Linkstring7 != null)
                {
                    DataType linkDataType7 = UI_VectorAffine.Instance.linkControls8.DataType;
                    sender7 = unitCell.GeOutPutParamByName(Linkstring7, linkDataType7);
                    intputpointx = (double)sender7;
                }
                else
                    UI_VectorAffine.Instance.linkControls8.Text = intputpointx.ToString();
                if (Linkstring8 != null)
                {
                    DataType linkDataType8 = UI_VectorAffine.Instance.linkControls9.DataType;
                    sender8 = unitCell.GeOutPutParamByName(Linkstring8, linkDataType8);
                    intputpointy = (double)sender8;
                }
                else
                {
                    UI_VectorAffine.Instance.linkControls9.Text = intputpointy.ToString();
                }

            }
            catch
            {
                // One failed link stops all later links from being read; the error is passed on, so
                // ExeModule transforms no stale inputs and returns false.
                UI_Out.M_instance.Output("获取对象失败", Color.Red);
                throw;
            }
        }


        /// <summary>
        /// Returns true after a run and when the module is disabled; a failed link, a HALCON or UI
        /// exception returns false.
        /// </summary>
        public override bool ExeModule()
        {
            try
            {
                if (ModuleParam.IsUse)
                {
                    // If a link fails, GetInputs rethrows, the catch at the end of this method
                    // logs it, and the module returns false before any transform runs.
                    GetInputs();
                    switch (VetorAffrinetype)
                    {
                        // Nothing is computed in this mode, so the text boxes show the output left
                        // over from the previous run (zero at first).
                        case VetorAffrinetype.CenterPoint:
                            break;
                        case VetorAffrinetype.PointtoPoint:
                            // With both angles zero the matrix is a pure shift by target minus
                            // source: source (10, 20), target (15, 18) and input (100, 100) give
                            // (105, 98).
                            HHomMat2D.VectorAngleToRigid(pointx, pointy, 0, pointtx, pointty, 0);
                            outputpointx = HHomMat2D.AffineTransPoint2d(intputpointx, intputpointy, out outputpointy);
                            break;
                        case VetorAffrinetype.PointAtoPointA:
                            // The matrix rotates about the source point by the angle difference,
                            // then moves the source point onto the target, so an input equal to
                            // the source point always comes out at the target point.
                            HHomMat2D.VectorAngleToRigid(pointx, pointy, pointangle, pointtx, pointty, pointtangle);
                            outputpointx = HHomMat2D.AffineTransPoint2d(intputpointx, intputpointy, out outputpointy);
                            break;
                        default:
                            break;
                    }

                    // Shown with four decimals, so 105 appears as "105.0000"; the double fields
                    // keep full precision.
                    UI_VectorAffine.Instance.cTextBox1.TextStr = outputpointx.ToString("0.0000");
                    UI_VectorAffine.Instance.cTextBox2.TextStr = outputpointy.ToString("0.0000");
                }
                return true;
            }
            catch (Exception ex) { Log.SaveError(ex); return false; }
        }
    }
}
