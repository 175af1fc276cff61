/*
 * Unites a list of Revit solids into one through a chain of Boolean unions. The first pair is
 * joined into a new solid, and each later solid is added to that result in place.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace CommonUtils
{
    public class SolidHandler
    {
        /// <summary>
        /// Returns a new solid and leaves both inputs unchanged.
        /// </summary>
        static Solid UniteSolidPair(Solid a, Solid b)
        {
            return BooleanOperationsUtils.ExecuteBooleanOperation(a, b, BooleanOperationsType.Union);
        }

        /// <summary>
        /// Alters the solid passed as a instead of returning a new one.
        /// </summary>
        static void UniteSolidPairInPlace(ref Solid a, Solid b)
        {
            BooleanOperationsUtils.ExecuteBooleanOperationModifyingOriginalSolid(a, b, BooleanOperationsType.Union);
        }


        /// <summary>
        /// 合并多个几何体
        /// </summary>
        /// <param name="solidsToMerge"></param>
        /// <returns></returns>
        public static Solid UniteSolids(List<Solid> solidsToMerge)
        {
            int solidCount = solidsToMerge.Count;
            // A single solid is returned as is, not as a copy. An empty list fails at the index,
            // so at least one solid is required.
            if (solidCount == 1)
            {
                return solidsToMerge[0];
            }

            // perform the first union to setup the target
            Solid mergedSolid = UniteSolidPair(solidsToMerge[0], solidsToMerge[1]);

            // mergedSolid is already a new solid, so the in-place unions never alter the caller's
            // first two solids. With four solids, indices 2 and 3 are added in turn.
            if (solidCount > 2)
            {
                // there are at least 3 solids to unite
                for (int i = 2; i < solidsToMerge.Count; ++i)
                {
                    UniteSolidPairInPlace(ref mergedSolid, solidsToMerge[i]);
                }
            }

            return mergedSolid;
        }
      
    }
}
