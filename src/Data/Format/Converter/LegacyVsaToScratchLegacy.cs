/*
 * Turns each scratch of a visual analysis project into a linear ScratchLegacy mark, keyed by
 * scratch name. It copies the parameters and passes the samples to SetData, which derives the
 * lateral mm and SCoF values and marks the data as loaded.
 */
using System.Collections.Generic;
using System.Linq;

namespace CyvaRex.Data.Format.Converter
{
    public static class LegacyVsaToScratchLegacy
    {
        /// <summary>
        /// One loaded, linear mark for each scratch of a visual analysis project, by scratch name.
        /// </summary>
        public static Dictionary<string, ScratchLegacy> ConvertData(VSA.ScratchProject project)
        {
            // If two scratches share a name, Add throws, so the names in a project must be unique.
            Dictionary<string, ScratchLegacy> marks = new Dictionary<string, ScratchLegacy>();
            foreach (VSA.Scratch scratch in project.Scratches)
            {
                ScratchLegacy mark = new ScratchLegacy();
                mark.Parameters.Name = scratch.Name;
                mark.Parameters.Type = TestType.Linear;
                mark.Parameters.VelocityMmPerS = scratch.VelocityMmPerS;
                mark.Parameters.PointsPerMm = scratch.PointsPerMm;
                mark.Parameters.Mark.LengthMm = scratch.LengthMm;
                mark.SetData(scratch.Samples.Select(s => new[] { s.Record, s.NormalLoad, s.TangentialLoad, s.LateralPosition, s.Depth, s.Contrast }));
                marks.Add(scratch.Name, mark);
            }
            return marks;
        }
    }
}
