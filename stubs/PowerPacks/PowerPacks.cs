// Stand-in for Microsoft.VisualBasic.PowerPacks, which is not served: only the ShapeContainer and
// LineShape that FormCfg.Designer.cs uses. The container takes no room of its own: it stays hidden
// and draws its shapes on its parent, so the controls under it stay visible and usable.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.PowerPacks
{
    public abstract class Shape
    {
        public string Name { get; set; }

        /// <summary>Draws the shape; its coordinates are relative to the container's origin.</summary>
        public abstract void Draw(Graphics g, Point origin);
    }

    public class LineShape : Shape
    {
        public Color BorderColor { get; set; }
        public int X1 { get; set; }
        public int X2 { get; set; }
        public int Y1 { get; set; }
        public int Y2 { get; set; }

        public override void Draw(Graphics g, Point origin)
        {
            using (Pen pen = new Pen(BorderColor))
                g.DrawLine(pen, origin.X + X1, origin.Y + Y1, origin.X + X2, origin.Y + Y2);
        }
    }

    public class ShapeContainer : Control
    {
        public ShapeContainer()
        {
            Shapes = new List<Shape>();
            Visible = false;
        }

        public List<Shape> Shapes { get; private set; }

        protected override void OnParentChanged(System.EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent != null)
                Parent.Paint += (sender, pe) =>
                {
                    foreach (Shape s in Shapes)
                        s.Draw(pe.Graphics, Location);
                };
        }
    }
}
