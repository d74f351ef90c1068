using NordaRia.DatabaseServices;
using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
    public sealed partial class InputPointContext
    {
        /// <summary>
        /// Wraps the host's input point. The host's command line takes points from the keyboard,
        /// so nothing is picked under an aperture, no key point or alignment path is tracked and
        /// no custom object snap mode is on: those lists are empty.
        /// </summary>
        internal unsafe InputPointContext(GcEdInputPoint* pInputPoint)
        {
            mpImp = pInputPoint;
            mPickedEntities = new FullSubentityPath[0];
            mKeyEntities = new FullSubentityPath[0];
            mAlignmentPaths = new Curve3d[0];
            mCustomOsnapModes = new CustomObjectSnapMode[0];
            mCustomOsnapModeOverrides = new CustomObjectSnapMode[0];
        }

        /// <summary>
        /// The point that the host computed for this input.
        /// </summary>
        public unsafe Point3d ComputedPoint
        {
            get
            {
                OdGePoint3d p = NativeMethods.GetInputPointComputedPoint(mpImp);
                return new Point3d(p.x, p.y, p.z);
            }
        }
    }
}
