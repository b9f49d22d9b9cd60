// Stand-in for HALCON's .NET interface, which can't be had here: only the members the tool calls,
// computing for real.
using System;

namespace HalconDotNet
{
    [Serializable]
    public class HHomMat2D
    {
        double cos = 1, sin, row, column;

        /// <summary>
        /// Rotates by angle2 - angle1 (radians) about (row1, column1), then moves that point onto (row2, column2).
        /// </summary>
        public void VectorAngleToRigid(double row1, double column1, double angle1, double row2, double column2, double angle2)
        {
            cos = Math.Cos(angle2 - angle1);
            sin = Math.Sin(angle2 - angle1);
            row = row2 - cos * row1 + sin * column1;
            column = column2 - sin * row1 - cos * column1;
        }

        public double AffineTransPoint2d(double px, double py, out double qy)
        {
            qy = sin * px + cos * py + column;
            return cos * px - sin * py + row;
        }
    }

    [Serializable]
    public class HImage
    {
    }
}
