using System;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;

namespace PC600.DAL.BusinessEntities
{
	/// <summary>
	/// The administrator acting as a user (signed in with the admin password). It is no stored
	/// employee: its empty GUID stands for every employee, and it has supervisor rights.
	/// </summary>
	public class EmployeeAdmin : Employee
	{
		public EmployeeAdmin()
		{
			GUID = Guid.Empty;
			FirstName = "Administrator";
			EmployeeClass = (EmployeeClass)EntityService.SupervisorClass;
			EmployeeStatus = EmployeeStatus.Active;
			SupportedUserValidationTypes = UserValidationTypes.PIN;
		}
	}
}
