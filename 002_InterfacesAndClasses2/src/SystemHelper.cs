using System.Security.Principal;

namespace InterfacesAndClasses2
{
    /// <summary>
    /// Facts about the running process.
    /// </summary>
    public static class SystemHelper
    {
        /// <summary>
        /// True when the process runs with administrator rights (under Mono: as root).
        /// </summary>
        public static bool IsRunAsAdministrator()
        {
            var identity = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
