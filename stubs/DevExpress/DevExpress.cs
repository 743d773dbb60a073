// Stand-in for the DevExpress controls that the forms use (commercial, not served): a small replacement on plain
// Windows Forms with only the members the forms call, written from their callers. It shows what the forms set:
// captions, descriptions, fonts, label images left of the text, the wait form over its owner and the bar's position.
// The wait form runs on the caller's thread, so each command repaints it at once.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraEditors
{
    public enum ImageAlignToText
    {
        LeftCenter,
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseBackColor { get; set; }
    }

    /// <summary>What a control looks like; font and back colour pass on to the owner, where there is one.</summary>
    public class AppearanceSettings
    {
        private readonly Control owner;
        private Font font;
        private Color backColor;

        public AppearanceSettings(Control owner = null)
        {
            this.owner = owner;
        }

        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public Image Image { get; set; }
        public ContentAlignment ImageAlign { get; set; }

        public Font Font
        {
            get { return font; }
            set { font = value; if (owner != null) owner.Font = value; }
        }

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; if (owner != null) owner.BackColor = value; }
        }
    }

    public class LabelControl : Label
    {
        public LabelControl()
        {
            Appearance = new AppearanceSettings(this);
        }

        public AppearanceSettings Appearance { get; }
        public ImageAlignToText ImageAlignToText { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            int x = 0;
            Image image = Appearance.Image;
            if (image != null)
            {
                e.Graphics.DrawImage(image, 0, (Height - image.Height) / 2, image.Width, image.Height);
                x = image.Width + 4;
            }
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(x, 0, Width - x, Height), ForeColor, TextFormatFlags.VerticalCenter);
        }
    }

    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            Appearance = new AppearanceSettings(this);
        }

        public AppearanceSettings Appearance { get; }
    }

    public class ProgressBarProperties : ISupportInitialize
    {
        private readonly ProgressBar owner;

        public ProgressBarProperties(ProgressBar owner)
        {
            this.owner = owner;
        }

        public int Maximum
        {
            get { return owner.Maximum; }
            set { owner.Maximum = value; }
        }

        public int Step
        {
            get { return owner.Step; }
            set { owner.Step = value; }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ProgressBarControl : ProgressBar
    {
        public ProgressBarControl()
        {
            Properties = new ProgressBarProperties(this);
        }

        public ProgressBarProperties Properties { get; }

        public int Position
        {
            get { return Value; }
            set { Value = value; }
        }
    }
}

namespace DevExpress.XtraWaitForm
{
    /// <summary>A busy mark, then the caption over the description.</summary>
    public class ProgressPanel : Control
    {
        public ProgressPanel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            Appearance = new AppearanceSettings(this);
        }

        public AppearanceSettings Appearance { get; }
        public AppearanceSettings AppearanceCaption { get; } = new AppearanceSettings();
        public AppearanceSettings AppearanceDescription { get; } = new AppearanceSettings();
        public string Caption { get; set; }
        public string Description { get; set; }
        public int ImageHorzOffset { get; set; }
        /// <summary>
        /// AutoHeight is only stored in this stub, whereas DevExpress sizes the panel's height to
        /// its content when it is true.
        /// </summary>
        public bool AutoHeight { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle mark = new Rectangle(ImageHorzOffset, Height / 2 - 16, 32, 32);
            using (Pen pen = new Pen(Color.FromArgb(13, 131, 221), 4))
                e.Graphics.DrawArc(pen, mark, 0, 270);
            Font captionFont = AppearanceCaption.Font ?? Font;
            Font descriptionFont = AppearanceDescription.Font ?? Font;
            Size caption = TextRenderer.MeasureText(Caption, captionFont);
            Size description = TextRenderer.MeasureText(Description, descriptionFont);
            int y = (Height - caption.Height - description.Height) / 2;
            TextRenderer.DrawText(e.Graphics, Caption, captionFont, new Point(mark.Right + 16, y), ForeColor);
            TextRenderer.DrawText(e.Graphics, Description, descriptionFont, new Point(mark.Right + 16, y + caption.Height), ForeColor);
        }
    }
}

namespace DevExpress.XtraSplashScreen
{
    public class WaitForm : Form
    {
        public WaitForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
        }

        public virtual void SetCaption(string caption) { }
        public virtual void SetDescription(string description) { }
        public virtual void ProcessCommand(Enum cmd, object arg) { }
    }

    /// <summary>Shows one wait form at a time over its owner, passes commands to it and closes it.</summary>
    public class SplashScreenManager
    {
        private readonly WaitForm form;

        private SplashScreenManager(WaitForm form)
        {
            this.form = form;
        }

        /// <summary>The manager of the wait form now shown; null where none is.</summary>
        public static SplashScreenManager Default { get; private set; }

        /// <summary>
        /// Both fade arguments are ignored and the wait form runs on the caller's thread in this
        /// stub, unlike DevExpress, which shows it on a thread of its own and fades it in and out
        /// where asked; so here the form is refreshed by hand after showing and after each command.
        /// </summary>
        public static void ShowForm(Form parentForm, Type waitFormType, bool useFadeIn, bool useFadeOut)
        {
            WaitForm form = (WaitForm)Activator.CreateInstance(waitFormType);
            form.Show(parentForm);
            form.Location = new Point(parentForm.Left + (parentForm.Width - form.Width) / 2, parentForm.Top + (parentForm.Height - form.Height) / 2);
            form.Refresh();
            Default = new SplashScreenManager(form);
        }

        public void SendCommand(Enum cmd, object arg)
        {
            form.ProcessCommand(cmd, arg);
            form.Refresh();
        }

        public static void CloseForm(bool throwExceptionIfAlreadyClosed)
        {
            if (Default == null)
            {
                if (throwExceptionIfAlreadyClosed) throw new InvalidOperationException("No wait form is shown.");
                return;
            }
            Default.form.Close();
            Default = null;
        }
    }
}
