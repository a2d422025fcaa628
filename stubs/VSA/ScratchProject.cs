// Stand-in for the project classes of the legacy visual analysis program, which is outside code:
// only the scratches, with the values that the converter reads.
using System.Collections.Generic;
using System.Xml.Serialization;

namespace VSA
{
    public class ScratchProject
    {
        public List<Scratch> Scratches { get; set; } = new List<Scratch>();
    }

    public class Scratch
    {
        [XmlAttribute]
        public string Name { get; set; }
        [XmlAttribute]
        public double LengthMm { get; set; }
        [XmlAttribute]
        public double VelocityMmPerS { get; set; }
        [XmlAttribute]
        public double PointsPerMm { get; set; }
        [XmlElement("Sample")]
        public List<ScratchSample> Samples { get; set; } = new List<ScratchSample>();
    }

    public class ScratchSample
    {
        [XmlAttribute]
        public int Record { get; set; }
        [XmlAttribute]
        public double NormalLoad { get; set; }
        [XmlAttribute]
        public double TangentialLoad { get; set; }
        [XmlAttribute]
        public double LateralPosition { get; set; }
        [XmlAttribute]
        public double Depth { get; set; }
        [XmlAttribute]
        public double Contrast { get; set; }
    }
}
