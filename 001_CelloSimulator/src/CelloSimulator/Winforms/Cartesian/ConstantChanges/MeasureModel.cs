/*
 * Pairs a point in time with a double value; it holds no logic.
 */
using System;

namespace CelloSimulator.Winforms.Cartesian.ConstantChanges
{
    public class MeasureModel
    {
        public DateTime DateTime { get; set; }
        public double Value { get; set; }
    }
}
