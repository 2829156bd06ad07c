/*
 * Binds the WazeAdapter configuration section to the settings the service reads.
 */
namespace Braroro.Elvovia.TC.Omnia.WazeTravelTimeAdapter.Config
{
    #region Using Directives

    using Libs.Abstractions.Config;
    using Libs.Abstractions.Util;

    #endregion
    [ConfigSection("WazeAdapter")]
    public class AdapterConfig :IAdapterConfig
    {

        public TimerOptions Timer { get; set; }
        public WazeRestConfig WazeRest { get; set; }

        public string OutcomingQueue { get; set; }

        /// <summary>
        /// Defaults to STATIC, so routes of any other type are dropped when no path type is
        /// configured.
        /// </summary>
        public string PathType { get; set; } = "STATIC";

    }

}
