/*
 * Contract for fetching the current list of routes. The hosted service calls it on each timer
 * tick.
 */
namespace Braroro.Elvovia.TC.Omnia.WazeTravelTimeAdapter.Agent
{
    #region Using Directives

    using System.Collections.Generic;

    #endregion

    public interface IWazeAgent
    {
        List<Route> GetPaths();
    }
}
