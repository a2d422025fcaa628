using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace CyvaRex.Data.Format
{
    /// <summary>
    /// The marks of a test, by sample set and mark name, with their source images; saved as a
    /// *.sp5 file.
    /// </summary>
    [Serializable]
    public class TestProject
    {
        public Dictionary<string, Dictionary<string, DataFile>> Samples { get; set; }
        public MarkSampleImage MarkSampleImages { get; set; }
        public List<string> TestSystems { get; set; }

        public void Serialize(string FileName)
        {
            using (FileStream stream = File.Create(FileName))
            {
                new BinaryFormatter().Serialize(stream, this);
            }
        }

        public static TestProject Deserialize(string FileName)
        {
            using (FileStream stream = File.OpenRead(FileName))
            {
                return (TestProject)new BinaryFormatter().Deserialize(stream);
            }
        }
    }
}
