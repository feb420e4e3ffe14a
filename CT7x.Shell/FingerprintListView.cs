/*
 * Shows one button per fingerprint slot for the employee being managed, and passes taps to the
 * shared FingerprintPresenter. InitializeComponent sizes the slot array from the presenter, and
 * InitializeControls styles the buttons and wires their handlers. Each activation fetches the
 * employee's prints and stores the matching template, or null, in each slot button's Tag. The
 * click handlers read that Tag to choose between re-enrolling and a fresh enrollment, and
 * ReleaseResources unhooks the same handlers.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CT7x.Shell.Constants;
using CT7x.Shell.Controls;
using OpenNETCF.IoC;
using PC600.Infrastructure.BusinessEntities;

namespace CT7x.Shell
{
    /// <summary>
    /// The managed employee's fingerprint slots, primary first. A slot holding a print shows the
    /// finger and re-enrolls it when tapped; an empty slot starts a new enrollment for that slot.
    /// "delete all" removes every print after confirmation, and "security" opens the match
    /// strictness setting.
    /// </summary>
    class FingerprintListView : BaseView
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Index in this array is the slot number, matched against a template's SavedIndex.
        /// </summary>
        private FingerprintButton[] slotButtons;
        private MetroButton btnDelete;
        private MetroButton btnSecurity;

        private FingerprintPresenter Presenter { get; set; }

        public FingerprintListView()
        {
            // Presenter must be set before InitializeComponent, which reads
            // MaxEnrollmentsPerEmployee from it to size the slot array.
            Presenter = RootWorkItem.Services.GetOrAdd<FingerprintPresenter>();
            // Creates slotButtons and the two command buttons that InitializeControls then styles
            // and wires, so it has to come first.
            InitializeComponent();
            InitializeView();
        }

        protected override void InitializeControls()
        {
            this.SuspendLayout();

            this.Watermark = null;
            this.HeaderBlock.Visible = true;
            this.NotificationBar.Visible = true;
            this.MenuBar.Visible = false;

            foreach (var fb in slotButtons)
            {
                fb.Font = GraphicsService.Fonts.Normal16pt;
                fb.ForeColor = GraphicsService.Colors.TextColor;
                fb.BackColor = GraphicsService.Colors.ViewBack;
                fb.Click += new EventHandler(slot_Click);
            }

            foreach (var b in new[] { btnDelete, btnSecurity })
            {
                b.Font = GraphicsService.Fonts.Normal14pt;
                b.BackColor = GraphicsService.Colors.ViewBack;
                b.ForeColor = GraphicsService.Colors.TextColor;
                b.ActiveColor = GraphicsService.Colors.ThemeColor;
            }
            btnDelete.Click += new EventHandler(btnDelete_Click);
            btnSecurity.Click += new EventHandler(btnSecurity_Click);

            this.ResumeLayout();
        }

        /// <summary>
        /// The slots are read again on every activation, so a print enrolled or deleted meanwhile
        /// shows at once.
        /// </summary>
        public override void OnActivated()
        {
            // Templates flagged IsDeleted are dropped here, so their slots show as empty and offer
            // a new enrollment.
            var templates = Presenter.GetFingerprintsForManagedEmployee().Where(t => !t.IsDeleted).ToArray();

            for (int slot = 0; slot < slotButtons.Length; slot++)
            {
                // If two templates share a SavedIndex, the first one listed wins; a template whose
                // SavedIndex is outside 0 to Length-1 gets no button.
                IFingerprintFMD template = templates.FirstOrDefault(t => t.SavedIndex == slot);
                FingerprintButton fb = slotButtons[slot];
                // The Tag is overwritten on every pass, so a slot emptied since the last
                // activation holds null again rather than a stale template.
                fb.Tag = template;
                if (template == null)
                {
                    fb.Content = FingerprintButton.ButtonContent.Add;
                }
                else
                {
                    // FingerIndex is cast straight to FingerID, so the two numbering schemes must
                    // agree.
                    fb.PrintID = (FingerID)template.FingerIndex;
                    fb.Content = FingerprintButton.ButtonContent.Fingerprint;
                }
            }

            // With no prints left there is nothing to delete, so "delete all" is hidden.
            btnDelete.Visible = templates.Length > 0;
            base.OnActivated();
        }

        void slot_Click(object sender, EventArgs e)
        {
            // The Tag set in OnActivated decides the action: a template means re-enroll that
            // finger, null means the slot is empty.
            var template = (sender as FingerprintButton).Tag as IFingerprintFMD;
            if (template != null)
            {
                Presenter.ReEnrollFinger(template);
            }
            else
            {
                // The only slot information passed on is whether the tapped button is slot 0, the
                // primary slot.
                Presenter.SelectFingerSlot(sender == slotButtons[0], null);
            }
        }

        void btnDelete_Click(object sender, EventArgs e)
        {
            // Nothing is deleted unless the confirmation returns true.
            if (NavigationService.VerifyFingerprintDelete())
            {
                Presenter.DeleteFingerprintsForUser();
            }
        }

        void btnSecurity_Click(object sender, EventArgs e)
        {
            Presenter.BeginSecurityMenu();
        }

        protected override void OnBackClick(object sender, EventArgs e)
        {
            Presenter.NavigateBack();
        }

        protected override void ReleaseResources()
        {
            foreach (var fb in slotButtons)
            {
                // A new delegate built from the same method and target compares equal to the one
                // added, so this removes the handler.
                fb.Click -= new EventHandler(slot_Click);
            }
            btnDelete.Click -= new EventHandler(btnDelete_Click);
            btnSecurity.Click -= new EventHandler(btnSecurity_Click);
            base.ReleaseResources();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            using (SolidBrush sb = new SolidBrush(GraphicsService.Colors.TextColor))
            {
                // Each label sits 30 pixels above its slot button (82 above 112, and 192 above 222
                // for slot 1 at 112 + 110); only these two captions are drawn.
                e.Graphics.DrawString("Primary", GraphicsService.Fonts.Normal16pt, sb, 78, 82);
                e.Graphics.DrawString("Secondary", GraphicsService.Fonts.Normal16pt, sb, 78, 192);
            }
        }

        protected override void UpdateStrings()
        {
            HeaderBlock.Text = Presenter.EmployeeBeingManaged.GetDisplayableName();
            HeaderBlock.SecondaryText = "Fingerprints";
            btnDelete.Text = "delete all";
            btnSecurity.Text = "security";
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned here, so this only runs if a container is added later.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Slot i is placed at y = 112 + i * 110, so slot 0 is at 112 and slot 1 at 222, level with
        /// btnSecurity and btnDelete in the right-hand column.
        /// </summary>
        private void InitializeComponent()
        {
            // One button per slot the reader allows for an employee; slot 0 is the primary print.
            slotButtons = new FingerprintButton[Presenter.MaxEnrollmentsPerEmployee];
            this.btnDelete = new MetroButton();
            this.btnSecurity = new MetroButton();
            this.SuspendLayout();
            for (int i = 0; i < slotButtons.Length; i++)
            {
                slotButtons[i] = new FingerprintButton();
                slotButtons[i].Location = new Point(78, 112 + i * 110);
                slotButtons[i].Name = "slot" + i;
                slotButtons[i].Size = new Size(330, 64);
                slotButtons[i].TabIndex = i;
                this.Controls.Add(slotButtons[i]);
            }
            // 
            // btnSecurity
            // 
            this.btnSecurity.Location = new Point(516, 112);
            this.btnSecurity.Name = "btnSecurity";
            this.btnSecurity.Size = new Size(206, 48);
            this.btnSecurity.TabIndex = 10;
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new Point(516, 222);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(206, 48);
            this.btnDelete.TabIndex = 11;
            // 
            // FingerprintListView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Black;
            this.Controls.Add(this.btnSecurity);
            this.Controls.Add(this.btnDelete);
            this.Name = "FingerprintListView";
            this.Size = new Size(800, 480);
            this.ResumeLayout(false);
        }
    }
}
