/*
 * Carries a department's ID and name.
 */
namespace PrintManager.Api.Models {
    public class DepartmentModel {
        public int DepartmentID { get; set; }
        public string DepartmentName { get; set; }
    }
}
