namespace SydeLioSubsite
{
    /// <summary>A department as the dashboard sees it: a row of SupportDepartment and its agents.</summary>
    public class SupportDepartment
    {
        public int DepartmentId { get; set; }

        public string Name { get; set; }

        /// <summary>Set by SubsiteService.UpdateDepartment.</summary>
        public string Description { get; set; }

        public SupportDepartmentAgent[] Agents { get; set; }
    }

    /// <summary>An agent of a department: a row of SupportDepartmentAgent.</summary>
    public class SupportDepartmentAgent
    {
        public int UserId { get; set; }
    }
}
