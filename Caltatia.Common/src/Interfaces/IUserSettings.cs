using System;
using System.Threading.Tasks;

namespace Caltatia.Common.Interfaces {
    /// <summary>
    /// Interface containing properties that are stored to the device
    /// </summary>
    public interface IUserSettings {
        // Save username to device storage
        string Username { get; set; }

        string DefaultSmsText { get;  set; }

        int DatabaseVersion { get; set; }

        /// <summary>
        /// Last time the patient list was updated.
        /// </summary>
        DateTime LastPatientsUpdate { get; set; }

        /// <summary>
        /// Manually save all the properties
        /// </summary>
        Task SaveSettings();
    }
}
