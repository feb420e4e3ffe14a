/*
 * Tracks the enrollment in m_state, which decides both which reader events still change the screen
 * and what the single button does. The constructor subscribes to the presenter's four reader
 * events, and ReleaseResources removes them. Each handler queues its work with
 * BeginInvokeIfRequired and checks or sets m_state there, so all state changes happen on the UI
 * thread. On-screen text is not held in labels: ShowText stores a prompt and a detail, and OnPaint
 * draws them over the base view's picture. A button tap or a new activation moves the state back
 * to Enrolling or on out of the view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CT7x.Fingerprint;
using CT7x.Shell.Constants;
using CT7x.Shell.Controls;
using OpenNETCF;
using OpenNETCF.IoC;

namespace CT7x.Shell
{
    /// <summary>
    /// Takes the finger chosen on the selection screen through enrollment: the picture fills one
    /// step per accepted sample and the touches taken are counted against the reader's
    /// SamplesPerEnrollment, then the same finger is placed once more to verify the new print.
    /// A verified print is saved and "done" returns to the fingerprint list; a failed enrollment or
    /// a print that does not verify offers "retry", which starts the enrollment over.
    /// The reader's events arrive on its own thread and are handled on the UI thread.
    /// </summary>
    class EnrollmentView : FingerprintBaseView
    {
        /// <summary>
        /// Enrolling and Verifying are the phases in progress; Saved and Failed are the end states,
        /// where btnAction is shown with "done" or "retry".
        /// </summary>
        private enum EnrollState
        {
            Enrolling,
            Verifying,
            Saved,
            Failed
        }

        // Created by the field initializers, because the base constructor already runs
        // InitializeControls.
        private MetroButton btnAction = new MetroButton();
        /// <summary>
        /// Starts as Enrolling (the enum's first value) and is set again by ShowEnrolling on every
        /// activation.
        /// </summary>
        private EnrollState m_state;
        private string m_prompt;
        private string m_detail;

        /// <summary>
        /// These subscriptions must match the removals in ReleaseResources; removing a new delegate
        /// of the same method and target detaches the one added here.
        /// </summary>
        public EnrollmentView()
        {
            Presenter.EnrollmentFingerAccepted += new EventHandler(Presenter_EnrollmentFingerAccepted);
            Presenter.EnrollmentSuccess += new EventHandler(Presenter_EnrollmentSuccess);
            Presenter.EnrollmentFailed += new EventHandler(Presenter_EnrollmentFailed);
            Presenter.VerifyComplete += new EventHandler<GenericEventArgs<double>>(Presenter_VerifyComplete);
        }

        protected override void InitializeControls()
        {
            base.InitializeControls();

            btnAction.Location = new Point(470, 382);
            btnAction.Name = "btnAction";
            btnAction.Size = new Size(206, 48);
            btnAction.Font = GraphicsService.Fonts.Normal14pt;
            btnAction.BackColor = GraphicsService.Colors.ViewBack;
            btnAction.ForeColor = GraphicsService.Colors.TextColor;
            btnAction.ActiveColor = GraphicsService.Colors.ThemeColor;
            // Stays hidden while enrolling or verifying; only Saved and Failed give it text and
            // show it.
            btnAction.Visible = false;
            btnAction.Click += new EventHandler(btnAction_Click);
            Controls.Add(btnAction);
        }

        public override void OnActivated()
        {
            // Each activation resets the phase to Enrolling and draws the picture and count for
            // the presenter's current EnrollStep.
            ShowEnrolling();
            base.OnActivated();
        }

        /// <summary>
        /// Leaving the screen puts the reader back to identifying employees.
        /// </summary>
        public override void OnDeactivated()
        {
            // Saved and Failed do not hand the reader back here; only an enrollment or
            // verification still under way is cut off.
            if (m_state == EnrollState.Enrolling || m_state == EnrollState.Verifying)
            {
                Presenter.BeginIdentification();
            }
            base.OnDeactivated();
        }

        private int SamplesPerEnrollment
        {
            // Read from the service on every use rather than cached in the view.
            get { return RootWorkItem.Services.Get<FingerprintService>().SamplesPerEnrollment; }
        }

        private string FingerName
        {
            get
            {
                // Thumbs show their description alone; every other finger gets " finger" appended.
                string name = EnumHelper.GetDescription(Presenter.enrollFinger);
                if (Presenter.enrollFinger != FingerID.LeftThumb && Presenter.enrollFinger != FingerID.RightThumb)
                {
                    name += " finger";
                }
                return name;
            }
        }

        private void ShowEnrolling()
        {
            m_state = EnrollState.Enrolling;
            btnAction.Visible = false;
            ShowStep();
        }

        private void ShowStep()
        {
            // The picture follows the accepted-sample count. For example, with EnrollStep 2 and
            // SamplesPerEnrollment 4 this shows Enroll2 and the text "2 of 4 touches taken".
            DisplayState = EnrollImage(Presenter.EnrollStep);
            ShowText(string.Format("Place your\r\n{0}\r\non the reader", FingerName),
                string.Format("{0} of {1} touches taken\r\nLift it and place it again", Presenter.EnrollStep, SamplesPerEnrollment));
        }

        /// <summary>
        /// There are five pictures: steps 0 to 3 map one to one, and every other value, including 4
        /// and above or a negative step, falls to Enroll4.
        /// </summary>
        private static FingerprintDisplayState EnrollImage(int step)
        {
            switch (step)
            {
                case 0:
                    return FingerprintDisplayState.Enroll0;
                case 1:
                    return FingerprintDisplayState.Enroll1;
                case 2:
                    return FingerprintDisplayState.Enroll2;
                case 3:
                    return FingerprintDisplayState.Enroll3;
                default:
                    return FingerprintDisplayState.Enroll4;
            }
        }

        void Presenter_EnrollmentFingerAccepted(object sender, EventArgs e)
        {
            this.BeginInvokeIfRequired(t =>
            {
                // A sample accepted after the phase has moved on to verifying, failed or saved is
                // ignored, so a late event cannot bring back the step prompt.
                if (m_state == EnrollState.Enrolling)
                {
                    ShowStep();
                }
            });
        }

        /// <summary>
        /// All samples are in: the new print is verified against one more touch.
        /// </summary>
        void Presenter_EnrollmentSuccess(object sender, EventArgs e)
        {
            this.BeginInvokeIfRequired(t =>
            {
                // The state changes before verification starts, so the VerifyComplete result is
                // accepted only once this code has run.
                m_state = EnrollState.Verifying;
                DisplayState = FingerprintDisplayState.Enroll4;
                ShowText("Place the same finger\r\nonce more to verify", string.Empty);
                Presenter.BeginVerifyFromEnrollment();
            });
        }

        void Presenter_EnrollmentFailed(object sender, EventArgs e)
        {
            this.BeginInvokeIfRequired(t => ShowFailed("Enrollment failed"));
        }

        void Presenter_VerifyComplete(object sender, GenericEventArgs<double> e)
        {
            // The score is copied out of the event args on the raising thread, so the queued
            // closure carries only the number.
            double score = e.Value;
            this.BeginInvokeIfRequired(t =>
            {
                // A result that arrives in any other phase, such as after a retry or a failure, is
                // dropped.
                if (m_state != EnrollState.Verifying)
                {
                    return;
                }

                // Any score above zero counts as a match; zero or a negative score leads to the
                // failure screen.
                if (score > 0)
                {
                    Presenter.SaveVerifiedEnrollment();
                    m_state = EnrollState.Saved;
                    DisplayState = FingerprintDisplayState.VerifyGreen;
                    ShowText("Fingerprint saved", FingerName);
                    btnAction.Text = "done";
                    btnAction.Visible = true;
                }
                else
                {
                    ShowFailed("The prints did not match");
                }
            });
        }

        /// <summary>
        /// Shared by the failed-enrollment and failed-verification paths; only the reason text
        /// differs.
        /// </summary>
        private void ShowFailed(string reason)
        {
            m_state = EnrollState.Failed;
            DisplayState = FingerprintDisplayState.VerifyRed;
            ShowText(reason, "Tap retry to enroll\r\nthe finger again");
            btnAction.Text = "retry";
            btnAction.Visible = true;
        }

        void btnAction_Click(object sender, EventArgs e)
        {
            // In Enrolling or Verifying a tap does nothing, since the button is hidden then.
            if (m_state == EnrollState.Saved)
            {
                // Back past the finger selection to the employee's fingerprint list.
                Presenter.NavigateBack(2);
            }
            else if (m_state == EnrollState.Failed)
            {
                Presenter.RetryEnrollment();
                // ShowEnrolling reads Presenter.EnrollStep, so it runs after RetryEnrollment.
                ShowEnrolling();
            }
        }

        private void ShowText(string prompt, string detail)
        {
            m_prompt = prompt;
            m_detail = detail;
            // Invalidate schedules OnPaint, which draws the stored text; nothing is drawn here
            // directly.
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The base view paints first, so the text lands on top of it at fixed positions: the
            // prompt at (330, 110) and the detail at (330, 260).
            base.OnPaint(e);

            using (SolidBrush sb = new SolidBrush(GraphicsService.Colors.TextColor))
            {
                if (!string.IsNullOrEmpty(m_prompt))
                {
                    e.Graphics.DrawString(m_prompt, GraphicsService.Fonts.Bold24pt, sb, 330, 110);
                }
                // An empty detail, as in the verify prompt, draws nothing in the lower slot.
                if (!string.IsNullOrEmpty(m_detail))
                {
                    e.Graphics.DrawString(m_detail, GraphicsService.Fonts.Normal20pt, sb, 330, 260);
                }
            }
        }

        protected override void UpdateStrings()
        {
            HeaderBlock.Text = Presenter.EmployeeBeingManaged.GetDisplayableName();
            HeaderBlock.SecondaryText = "Enrollment";
        }

        protected override void ReleaseResources()
        {
            // Mirrors the constructor's four subscriptions and also detaches the button handler
            // before the base releases its own resources.
            Presenter.EnrollmentFingerAccepted -= new EventHandler(Presenter_EnrollmentFingerAccepted);
            Presenter.EnrollmentSuccess -= new EventHandler(Presenter_EnrollmentSuccess);
            Presenter.EnrollmentFailed -= new EventHandler(Presenter_EnrollmentFailed);
            Presenter.VerifyComplete -= new EventHandler<GenericEventArgs<double>>(Presenter_VerifyComplete);
            btnAction.Click -= new EventHandler(btnAction_Click);
            base.ReleaseResources();
        }
    }
}
