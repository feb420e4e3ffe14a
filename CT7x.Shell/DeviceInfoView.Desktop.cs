/*
 * Shows read-only device details as five rows, each pairing a left caption label with a
 * right-aligned value label. The shared AdminPresenter is fetched before the designer controls are
 * built. InitializeControls styles every label from the graphics service. Each OnActivated call
 * rereads the presenter, so the values are current whenever the view is shown. Back navigation
 * goes one level back through the same presenter.
 */
using System;
using System.Windows.Forms;
using OpenNETCF.IoC;

namespace CT7x.Shell
{
    public partial class DeviceInfoView : BaseView
    {
        AdminPresenter Presenter;

        public DeviceInfoView()
        {
            // GetOrAdd returns the AdminPresenter already registered in the root services, or
            // creates and registers one, so this view shares its instance with the event log view.
            this.Presenter = RootWorkItem.Services.GetOrAdd<AdminPresenter>();

            this.InitializeComponent();

            this.InitializeView();
        }

        protected override void InitializeControls()
        {
            this.Watermark = null;

            //// Colors and fonts for message row controls.
            this.company.Font = this.serial.Font = this.memLoad.Font = this.usedMem.Font = this.version.Font = companyLabel.Font = serialLabel.Font = memLoadLabel.Font = usedMemLabel.Font = versionLabel.Font = this.GraphicsService.Fonts.Normal22pt;
            this.company.BackColor = this.serial.BackColor = this.memLoad.BackColor = this.usedMem.BackColor = this.version.BackColor = companyLabel.BackColor = serialLabel.BackColor = memLoadLabel.BackColor = usedMemLabel.BackColor = versionLabel.BackColor = this.GraphicsService.Colors.ViewBack;
            // Captions take the text color and values take the theme color, replacing the
            // ActiveCaptionText colors set in the designer.
            companyLabel.ForeColor = serialLabel.ForeColor = memLoadLabel.ForeColor = usedMemLabel.ForeColor = versionLabel.ForeColor = this.GraphicsService.Colors.TextColor;
            this.company.ForeColor = this.serial.ForeColor = this.memLoad.ForeColor = this.usedMem.ForeColor = this.version.ForeColor = this.GraphicsService.Colors.ThemeColor;
            
            this.HeaderBlock.Visible = true;
            this.NotificationBar.Visible = true;
            this.MenuBar.Visible = false;
        }


        public override void OnActivated()
        {
            // Layout stays suspended while the five values and the base activation run, so the
            // labels are laid out once at the end.
            this.SuspendLayout();

            this.company.Text = this.Presenter.CompanyName;
            this.serial.Text = this.Presenter.DeviceID;

            // The memory figure gets a percent sign, so 42 is shown as "42%"; the used storage
            // value is shown through its plain ToString with no unit.
            memLoad.Text = string.Format("{0}%", Presenter.MemoryLoadPercent);
            usedMem.Text = Presenter.UsedStorageSpace.ToString();
            version.Text = Presenter.AppVersion;

            base.OnActivated();

            this.ResumeLayout();
        }

        protected override void OnBackClick(object sender, EventArgs e)
        {
            Presenter.NavigateBack(1);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The whole surface is filled with the view background before base painting draws on
            // it.
            e.Graphics.Clear(this.GraphicsService.Colors.ViewBack);
            base.OnPaint(e);
        }

        protected override void UpdateStrings()
        {
            HeaderBlock.Text = StringService.GetString("DeviceInformation").ToUpper();
            // Only the header goes through the string service; these captions are fixed English
            // text.
            companyLabel.Text = "Company Name:";
            serialLabel.Text = "S/N:";
            memLoadLabel.Text = "Memory Load:";
            usedMemLabel.Text = "Used Memory Space:";
            versionLabel.Text = "Version:";
        
        }
    }
}
