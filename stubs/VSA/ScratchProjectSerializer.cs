// Stand-in for the serializer of the legacy visual analysis program, which is outside code. It
// reads a visual analysis project (*.vsp) as XML into the few classes below, which hold only what
// CyvaRex.Data.Format.Converter.LegacyVsaToScratchLegacy reads.
using System.IO;
using System.Xml.Serialization;

namespace VSA
{
    public class ScratchProjectSerializer
    {
        public ScratchProject DeSerializeObject(string FileName)
        {
            using (FileStream stream = File.OpenRead(FileName))
            {
                return (ScratchProject)new XmlSerializer(typeof(ScratchProject)).Deserialize(stream);
            }
        }
    }
}
