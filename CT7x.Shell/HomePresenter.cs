using System;
using OpenNETCF.IoC;
using PC600.Infrastructure.BusinessEntities;

namespace CT7x.Shell
{
    /// <summary>
    /// Backs the home screen and the employee's own transactions reached from it: the clock
    /// strings, which transaction tiles the terminal offers, and amount entry. Identification
    /// itself (PIN, badge, finger) is PINPresenter's.
    /// </summary>
    internal class HomePresenter : PresenterBase
    {
        /// <summary>
        /// The terminal offers department transfers (setting "TransfersEnabled").
        /// </summary>
        public bool TransfersEnabled
        {
            get { return ConfigurationService.TransfersEnabled; }
        }

        /// <summary>
        /// The terminal takes amounts such as tips (setting "TipsEnabled").
        /// </summary>
        public bool TipsEnabled
        {
            get { return ConfigurationService.TipsEnabled; }
        }

        /// <summary>
        /// Stores an amount for the active user at the terminal's current time, then punches the
        /// employee with the confirmation, as every other punch. Without an active user there is
        /// nobody to store it for, and the terminal goes home.
        /// </summary>
        public void AddAmount(decimal amount, int decimals)
        {
            IEmployee employee = Context.ActiveUser;
            if (employee == null)
            {
                ShowHomeView();
                return;
            }
            DataService.AddAmount(employee.GetID(), amount, decimals, TimeService.GetCurrentTime());
            RootWorkItem.Services.GetOrAdd<PINPresenter>().AddEmployeePunchAndShowConfirmation(employee, 0);
        }
    }
}
