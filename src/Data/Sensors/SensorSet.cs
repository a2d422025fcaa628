using System;

namespace CyvaRex.Data.Sensors
{
    /// <summary>
    /// One sample of a scratch test.
    /// </summary>
    [Serializable]
    public class SensorSet
    {
        public ScaledValues Scaled { get; } = new ScaledValues();
        public RawValues Raw { get; } = new RawValues();

        [Serializable]
        public class ScaledValues
        {
            /// <summary>N</summary>
            public double NormalLoad { get; set; }
            /// <summary>N</summary>
            public double TangentionalLoad { get; set; }
            /// <summary>mm</summary>
            public double LateralPosition { get; set; }
            /// <summary>µm</summary>
            public double Depth { get; set; }
        }

        [Serializable]
        public class RawValues
        {
            public VirtualValues Virtual { get; } = new VirtualValues();
        }

        /// <summary>
        /// Values derived from the sensors by DataFile.
        /// </summary>
        [Serializable]
        public class VirtualValues
        {
            public int Record { get; set; }
            /// <summary>Lateral position relative to the scratch start.</summary>
            public double LateralPositionMm { get; set; }
            /// <summary>Tangential load / normal load, 0 where the normal load is 0.</summary>
            public double SCoF { get; set; }
            /// <summary>0 to 1; 1 when all incident light is reflected.</summary>
            public double Contrast { get; set; }
        }
    }
}
