/*
 * Draws one clickable wizard-step header as a number image followed by the step's title, and sizes
 * itself to fit them. Activate and Deactivate flip one flag that both painting and sizing read.
 * When active, the button shows the active image, bold text and the control's ForeColor. When
 * inactive, it shows the other image, regular text and gray text. A click is passed on as a
 * StepClick event that carries the index the button was built with.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// Tells which step of a wizard was clicked.
    /// </summary>
    public class StepEventArgs : EventArgs
    {
        public StepEventArgs(int stepIndex)
        {
            StepIndex = stepIndex;
        }

        public int StepIndex { get; private set; }
    }

    /// <summary>
    /// The header button of one wizard step: its number image and title, drawn bold while the
    /// step is active.
    /// </summary>
    public class StepButton : Control
    {
        /// <summary>
        /// Pixels left between the image and the title; sizing and text placement both use it, so
        /// the two agree.
        /// </summary>
        private const int ImageTextGap = 4;

        private readonly int stepIndex;
        private readonly Image activeImage;
        private readonly Image inactiveImage;
        private bool active;

        public StepButton(int stepIndex, string text, Image activeImage, Image inactiveImage)
        {
            // The fields are set before Text, because assigning Text runs OnTextChanged, which
            // already sizes the control from the images.
            this.stepIndex = stepIndex;
            this.activeImage = activeImage;
            this.inactiveImage = inactiveImage;

            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Cursor = Cursors.Hand;
            Margin = new Padding(3, 3, 12, 3);
            Name = "stepButton" + stepIndex;
            Text = text;
            UpdateSize();
        }

        /// <summary>Raised when the button is clicked.</summary>
        public event EventHandler<StepEventArgs> StepClick;

        public void Activate()
        {
            active = true;
            UpdateSize();
            Invalidate();
        }

        public void Deactivate()
        {
            active = false;
            UpdateSize();
            Invalidate();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            UpdateSize();
            Invalidate();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // The handler is copied to a local first, so the null check and the call see the same
            // delegate.
            EventHandler<StepEventArgs> handler = StepClick;
            if (handler != null)
            {
                handler(this, new StepEventArgs(stepIndex));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Image image = active ? activeImage : inactiveImage;
            int x = 0;
            if (image != null)
            {
                // The image is centred vertically: with a height of 20 and a 16-pixel image, its
                // top is (20 - 16) / 2 = 2.
                e.Graphics.DrawImage(image, 0, (Height - image.Height) / 2, image.Width, image.Height);
                x = image.Width + ImageTextGap;
            }

            using (Font font = new Font(Font, active ? FontStyle.Bold : FontStyle.Regular))
            {
                TextRenderer.DrawText(e.Graphics, Text, font, new Rectangle(x, 0, Width - x, Height),
                                      active ? ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
        }

        private void UpdateSize()
        {
            Image image = active ? activeImage : inactiveImage;
            // The title is measured in bold whatever the state, so the width fits the active title
            // and the text weight alone never changes the size. For a 16x16 image and a 60x15
            // title, the width is 16 + 4 + 60 + 2 = 82 and the height is max(16, 15) + 4 = 20.
            using (Font font = new Font(Font, FontStyle.Bold))
            {
                Size textSize = TextRenderer.MeasureText(Text ?? String.Empty, font);
                int imageWidth = (image == null) ? 0 : image.Width + ImageTextGap;
                int imageHeight = (image == null) ? 0 : image.Height;
                Size = new Size(imageWidth + textSize.Width + 2, Math.Max(imageHeight, textSize.Height) + 4);
            }
        }
    }
}
