namespace PC600.Infrastructure.BusinessEntities
{
	/// <summary>Creates new entities for the presenters to fill and hand to the data store.</summary>
	public static class EntityService
	{
		public static IEmployeeClass RegularClass
		{
			get { return new EmployeeClass { EmployeeClassID = EmployeeClass.RegularClassID, Name = "Regular" }; }
		}

		public static IEmployeeClass SupervisorClass
		{
			get { return new EmployeeClass { EmployeeClassID = EmployeeClass.SupervisorClassID, Name = "Supervisor" }; }
		}

		public static IEmployee CreateEmployee()
		{
			return new Employee();
		}

		public static IEmployeeClass CreateEmployeeClass()
		{
			return new EmployeeClass();
		}

		public static ISupervisedEmployee CreateSupervisedEmployee()
		{
			return new SupervisorAssignment();
		}

		/// <summary>A message made at the terminal is for the employee's next punch only.</summary>
		public static ICustomMessage CreateCustomMessage()
		{
			return new CustomMessage { Remaining = 1 };
		}

		public static IAudioCue CreateAudioCue()
		{
			return new AudioCue();
		}
	}
}
