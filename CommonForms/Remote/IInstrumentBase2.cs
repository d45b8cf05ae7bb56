namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// A module's remote object with a role in the system ("CM", "CM-2", ...).
    /// </summary>
    public interface IInstrumentBase2 : IInstrumentBase
    {
        string RoleID { get; set; }

        /// <summary>
        /// Name of the module's role; "" when none was given.
        /// </summary>
        string RoleName { get; set; }

        string RoleRoot { get; }

        int RoleIndex { get; }

        /// <summary>
        /// Number of modules that share this module's role root.
        /// </summary>
        int RoleCount { get; }

        void ApplyRole(int roleNumber);

        void ApplyRole(string roleString);
    }
}
