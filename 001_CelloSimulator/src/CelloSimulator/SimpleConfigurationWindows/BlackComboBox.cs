/*
 * Combobox with a black background that paints its own items and border. The constructor turns on
 * variable owner draw, so WinForms raises MeasureItem to size each item from CustomItemHeight and
 * CustomItemWidth, and DrawItem to paint its text. WndProc draws a gray frame and arrow divider
 * after every normal paint.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CelloSimulator.SimpleConfigurationWindows
{
    /// <summary>
    /// Creates a black Combobox, with items being drawn with custom colors
    /// </summary>
    class BlackComboBox : ComboBox
    {
        /// <summary>
        /// Windows paint message, tested in WndProc.
        /// </summary>
        private const int WM_PAINT = 0Xf;

        public StringAlignment CustomTextAlign { get; set; }
        public int CustomTextYOffset { get; set; }
        public int CustomItemHeight { get; set; } = 50;
        public int CustomItemWidth { get; set; } = 200;

        /// <summary>
        /// Read once at construction and used as the width of the arrow area when drawing the
        /// divider.
        /// </summary>
        private int buttonWidth = SystemInformation.HorizontalScrollBarArrowWidth;

        /// <summary>
        /// Constructs and initializes the black combobox
        /// </summary>
        public BlackComboBox() : base()
        {
            this.BackColor = Color.Black;
            this.ForeColor = Color.WhiteSmoke;

            // Computed once from the default height, giving 50 / 5 = 10 pixels. Setting
            // CustomItemHeight later does not change it.
            CustomTextYOffset = CustomItemHeight / 5;

            this.DrawMode = DrawMode.OwnerDrawVariable;
            this.DropDownStyle = ComboBoxStyle.DropDownList;

            this.DrawItem += ComboBox_DrawItem;
            this.MeasureItem += ComboBox_MeasureItem;
        }

        /// <summary>
        /// Intercept the WindowsMessages sent to the combobox instance
        /// This is used to paint a border
        /// </summary>
        /// <param name="m">message send to the combobox</param>
        protected override void WndProc(ref Message m)
        {
            // The default painting runs first so that the border drawn afterwards lies on top of
            // it.
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT)
            {
                using (Graphics g = Graphics.FromHwnd(this.Handle))
                {
                    using (Pen p = new Pen(Color.DimGray))
                    {
                        g.DrawRectangle(p, 0, 0, this.Width - 1, this.Height - 1);
                        // This vertical line sits buttonWidth pixels from the right edge and
                        // separates the text area from the arrow.
                        g.DrawLine(p, this.Width - buttonWidth, 0, this.Width - buttonWidth, this.Height);
                    }
                }
            }
        }

        private void ComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // The index is -1 when there is no item to draw, such as an empty edit area, so only
            // the background is painted.
            if (e.Index >= 0)
            {
                StringFormat stringFormat = new StringFormat();
                stringFormat.LineAlignment = CustomTextAlign;
                stringFormat.Alignment = CustomTextAlign;
                stringFormat.FormatFlags = StringFormatFlags.NoWrap;

                Brush brush = new SolidBrush(this.ForeColor);

                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    brush = SystemBrushes.ButtonFace;
                }

                // Text starts 3 pixels in from the left and CustomTextYOffset below the item's
                // top.
                e.Graphics.DrawString(
                    this.Items[e.Index].ToString(),
                    this.Font,
                    brush,
                    new RectangleF(e.Bounds.X + 3, e.Bounds.Y + CustomTextYOffset, e.Bounds.Width, e.Bounds.Height),
                    stringFormat);
            }
        }

        private void ComboBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            e.ItemHeight = CustomItemHeight;
            e.ItemWidth = CustomItemWidth;
            // Limits the open list to seven item heights, 7 × 50 = 350 pixels by default. The
            // value is set again each time an item is measured.
            this.DropDownHeight = CustomItemHeight * 7;
        }



    }

}
