/*
 * Declares a three-member enum with no other code.
 */
namespace ZenviNo
{
    enum VetorAffrinetype
    {
        /// <summary>
        /// Values are implicitly 0, 1, 2 in order, so reordering changes them.
        /// </summary>
        PointtoPoint,
        PointAtoPointA,
        CenterPoint
    }
}
