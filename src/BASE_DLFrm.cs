/*
 * Splash wait form showing a captioned progress panel and a progress bar, driven from another form
 * through SplashScreenManager commands.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;

namespace OnlineExeUpdator
{
    /// <summary>
    /// Represents a default wait form.
    /// </summary>
    public partial class BASE_DLFrm : WaitForm
    {
        /// <summary>
        /// Commands accepted by ProcessCommand; only SetProgress changes anything.
        /// </summary>
        public enum WaitFormCommand
        {
            SetProgress,
            Command2,
            Command3,
        }
        public BASE_DLFrm()
        {
            InitializeComponent();
            this.progressPanel1.AutoHeight = true;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
        }

        public override void SetCaption(string caption)
        {
            base.SetCaption(caption);
            this.progressPanel1.Caption = caption;
        }
        public override void SetDescription(string description)
        {
            base.SetDescription(description);
            this.progressPanel1.Description = description;
        }

        /// <summary>
        /// cmd must be a WaitFormCommand or the cast throws; for SetProgress, arg must be a boxed
        /// int, which becomes the bar position on the 0 to 150 scale set in the designer.
        /// </summary>
        public override void ProcessCommand(Enum cmd, object arg)
        {
            base.ProcessCommand(cmd, arg);
            WaitFormCommand command = (WaitFormCommand)cmd;
            if (command == WaitFormCommand.SetProgress)
            {
                progressBarControl1.Position = (int)arg;
            }
        }
    }
}
