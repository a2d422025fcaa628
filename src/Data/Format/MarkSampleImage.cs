using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

namespace CyvaRex.Data.Format
{
    /// <summary>
    /// The source image of each mark, by mark name. Several marks may share one image.
    /// </summary>
    [Serializable]
    public class MarkSampleImage : Dictionary<string, Image>
    {
        public MarkSampleImage()
        {
        }

        protected MarkSampleImage(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Whether both marks hold the same Image object; false for a null or absent name.
        /// </summary>
        public bool IsSameValue(string a, string b)
        {
            return a != null && b != null && ContainsKey(a) && ContainsKey(b) && ReferenceEquals(this[a], this[b]);
        }
    }
}
