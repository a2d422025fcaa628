using System.Drawing;
using System.Windows.Forms;

namespace CyvaRex.DataViewer
{
    /// <summary>
    /// The check box of one series and the color its curves are drawn in.
    /// </summary>
    public class CheckBoxSelections
    {
        public CheckBox AssociatedCheckBox { get; }
        public Color Color { get; }

        public CheckBoxSelections(string name, CheckBox box, Color color)
        {
            AssociatedCheckBox = box;
            Color = color;
        }
    }
}
