/*
 * Read-only view of the adapter settings, so consumers cannot change the bound configuration.
 */
namespace Braroro.Elvovia.TC.Omnia.WazeTravelTimeAdapter.Config
{
    #region Using Directives

    using Libs.Abstractions.Util;

    #endregion

    public interface IAdapterConfig
    {
        TimerOptions Timer { get; }
        WazeRestConfig WazeRest { get; }

        string OutcomingQueue { get; }

        string PathType { get; }
    }
}
