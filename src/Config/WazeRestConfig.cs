/*
 * Extends the REST client settings with the endpoint paths that are polled on each tick.
 */
namespace Braroro.Elvovia.TC.Omnia.WazeTravelTimeAdapter.Config
{
    #region Using Directives

    using Libs.Rest.Microsoft.Config;

    #endregion

    public class WazeRestConfig:RestClientConfiguration
    {
        public string[] EndPoints { get; set; }
    }
}
