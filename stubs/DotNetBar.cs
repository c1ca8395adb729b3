// Stand-in for DevComponents DotNetBar (not served by any package registry here):
// only the members that the program calls, on plain Windows Forms.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eColorSchemePart { None, PanelBackground, PanelBackground2, PanelBorder, PanelText }

    public enum eBorderType { None, SingleLine }

    public class ColorEx
    {
        public eColorSchemePart ColorSchemePart = eColorSchemePart.None;

        //System color that stands for the part of the color scheme...
        public Color Color
        {
            get
            {
                // Each part maps to a fixed system color here, so both background parts give
                // Control and the gradient that PanelEx paints is flat. DotNetBar takes these
                // colors from its active color scheme instead.
                switch (ColorSchemePart)
                {
                    case eColorSchemePart.PanelBorder: return SystemColors.ControlDark;
                    case eColorSchemePart.PanelText: return SystemColors.ControlText;
                    default: return SystemColors.Control;
                }
            }
        }
    }

    public class ElementStyle
    {
        public string Class = "";
        public StringAlignment Alignment = StringAlignment.Near;
        public ColorEx BackColor1 = new ColorEx();
        public ColorEx BackColor2 = new ColorEx();
        public ColorEx BorderColor = new ColorEx();
        public ColorEx ForeColor = new ColorEx();
        public eBorderType Border = eBorderType.None;
        public int GradientAngle = 0;
    }

    //Panel that shows its text, aligned as its style says, inside its border...
    public class PanelEx : Panel
    {
        public ElementStyle Style = new ElementStyle();
        public Color CanvasColor { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (LinearGradientBrush BackBrush = new LinearGradientBrush(ClientRectangle, Style.BackColor1.Color, Style.BackColor2.Color, Style.GradientAngle))
            {
                e.Graphics.FillRectangle(BackBrush, ClientRectangle);
            }

            if (Style.Border == eBorderType.SingleLine)
            {
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Style.BorderColor.Color, ButtonBorderStyle.Solid);
            }

            using (StringFormat Format = new StringFormat { Alignment = Style.Alignment, LineAlignment = StringAlignment.Center })
            using (SolidBrush TextBrush = new SolidBrush(Style.ForeColor.Color))
            {
                e.Graphics.DrawString(Text, Font, TextBrush, ClientRectangle, Format);
            }
        }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class ListViewEx : ListView
    {
        public ElementStyle Border = new ElementStyle();
    }
}
