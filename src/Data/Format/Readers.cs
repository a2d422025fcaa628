using System;

namespace CyvaRex.Data.Format
{
    /// <summary>Comma-separated data files (*.csv) whose first line is "Kato".</summary>
    [Serializable]
    public class Kato : DataFile
    {
        public Kato() : base("Kato", ',')
        {
        }
    }

    /// <summary>Tab-separated data files (*.txt) whose first line is "Scratch3".</summary>
    [Serializable]
    public class Scratch3 : DataFile
    {
        public Scratch3() : base("Scratch3", '\t')
        {
        }
    }

    /// <summary>Comma-separated data files (*.csv) whose first line is "Scratch4".</summary>
    [Serializable]
    public class Scratch4 : DataFile
    {
        public Scratch4() : base("Scratch4", ',')
        {
        }
    }

    /// <summary>Tab-separated data files (*.sdf) whose first line is "Scratch5".</summary>
    [Serializable]
    public class Scratch5 : DataFile
    {
        public Scratch5() : base("Scratch5", '\t')
        {
        }
    }

    /// <summary>A mark converted from a visual analysis project; it has no file format.</summary>
    [Serializable]
    public class ScratchLegacy : DataFile
    {
    }
}
