// Stand-in for DevComponents.Instrumentation.KnobControl, the rotary knob control, which cannot
// be had here. It keeps only the members frmMain sets and reads. Dragging with the mouse turns
// it: the pointer's angle around the centre, measured from StartAngle over SweepAngle, maps onto
// MinValue..MaxValue rounded to SelectionDecimals, and each change raises ValueChanged. It paints
// a round face and an indicator line at the current angle.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevComponents.Instrumentation
{
    public enum eKnobStyle
    {
        Style1
    }

    public class ValueChangedEventArgs : EventArgs
    {
        public ValueChangedEventArgs(decimal oldValue, decimal newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public decimal OldValue { get; }
        public decimal NewValue { get; }
    }

    public class KnobGradient
    {
        public Color Start { get; set; }
        public Color End { get; set; }
        public int GradientAngle { get; set; }
    }

    public class KnobColorTable
    {
        public KnobGradient KnobFaceColor { get; } = new KnobGradient { Start = Color.Black, End = Color.WhiteSmoke };
        public KnobGradient KnobIndicatorColor { get; } = new KnobGradient { Start = Color.Gray, End = Color.WhiteSmoke };
        public Color MajorTickColor { get; set; }
        public Color MinorTickColor { get; set; }
    }

    public class KnobControl : Control
    {
        private decimal value;
        private bool dragging;

        public KnobControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
        }

        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; } = 100;
        public eKnobStyle KnobStyle { get; set; }
        public int StartAngle { get; set; }
        public int SweepAngle { get; set; } = 360;
        public decimal MajorTickAmount { get; set; }
        public decimal MinorTickAmount { get; set; }
        public bool ShowTickLabels { get; set; }
        public int SelectionDecimals { get; set; }
        public bool AllowDecimalValueSelection { get; set; }
        public bool FocusCuesEnabled { get; set; }
        public KnobColorTable KnobColor { get; } = new KnobColorTable();

        /// <summary>Kept within MinValue..MaxValue; a change raises ValueChanged.</summary>
        public decimal Value
        {
            get => value;
            set
            {
                decimal v = Math.Max(MinValue, Math.Min(MaxValue, value));
                if (v == this.value)
                    return;
                decimal old = this.value;
                this.value = v;
                Invalidate();
                ValueChanged?.Invoke(this, new ValueChangedEventArgs(old, v));
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            dragging = true;
            TurnTo(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragging)
                TurnTo(e.Location);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            dragging = false;
            base.OnMouseUp(e);
        }

        /// <summary>Sets Value from the pointer's angle around the centre.</summary>
        private void TurnTo(Point p)
        {
            double dx = p.X - ClientSize.Width / 2.0, dy = p.Y - ClientSize.Height / 2.0;
            if ((dx == 0 && dy == 0) || SweepAngle == 0)
                return;
            // Screen angles run clockwise from 3 o'clock, as y grows downwards.
            double angle = Math.Atan2(dy, dx) * 180 / Math.PI;
            double sweep = Math.Abs(SweepAngle);
            double along = Mod(Math.Sign(SweepAngle) * (angle - StartAngle), 360);
            if (along > sweep)
                along = along - sweep < 360 - along ? sweep : 0; // past the end: the nearer end
            decimal v = MinValue + (MaxValue - MinValue) * (decimal)(along / sweep);
            Value = Math.Round(v, Math.Max(0, Math.Min(28, SelectionDecimals)), MidpointRounding.AwayFromZero);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int size = Math.Min(ClientSize.Width, ClientSize.Height) - 2;
            if (size < 4)
                return;
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle face = new Rectangle((ClientSize.Width - size) / 2, (ClientSize.Height - size) / 2, size, size);
            using (Brush brush = new LinearGradientBrush(face, KnobColor.KnobFaceColor.Start, KnobColor.KnobFaceColor.End, KnobColor.KnobFaceColor.GradientAngle))
                g.FillEllipse(brush, face);

            double span = (double)(MaxValue - MinValue);
            double along = span == 0 ? 0 : (double)(Value - MinValue) / span * SweepAngle;
            double rad = (StartAngle + along) * Math.PI / 180;
            float cx = face.X + size / 2f, cy = face.Y + size / 2f, r = size / 2f;
            float cos = (float)Math.Cos(rad), sin = (float)Math.Sin(rad), width = Math.Max(2, size / 20f);
            // A dark edge keeps the indicator visible wherever it lies on the face's gradient.
            using (Pen edge = new Pen(Color.Black, width + 2))
            using (Pen pen = new Pen(KnobColor.KnobIndicatorColor.Start, width))
                foreach (Pen p in new[] { edge, pen })
                    g.DrawLine(p, cx + cos * r * 0.3f, cy + sin * r * 0.3f, cx + cos * r * 0.9f, cy + sin * r * 0.9f);
        }

        private static double Mod(double a, double m) => ((a % m) + m) % m;
    }
}
