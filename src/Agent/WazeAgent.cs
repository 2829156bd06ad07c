/*
 * Collects routes from every configured Waze REST endpoint and merges them into one list. The REST
 * client is pointed at the configured Waze settings only when it has no base address yet. Each
 * endpoint is then read as a string and deserialized into a WazeDto. A failed read or parse is
 * logged as a warning and skipped, so one bad endpoint does not stop the others from being read.
 */
namespace Braroro.Elvovia.TC.Omnia.WazeTravelTimeAdapter.Agent
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using Config;
    using Libs.Abstractions.Logging;
    using Libs.Abstractions.Rest;
    using Elvovia.Libs.Serialization;

    #endregion

    internal class WazeAgent:IWazeAgent
    {
        public readonly IRestClient restClient;
        private readonly IJsonSerializer serializer;
        public readonly IAdapterConfig config;

        public WazeAgent(
            IRestClient restClient,
            IJsonSerializer serializer,
            IAdapterConfig config)
        {
            this.restClient = restClient ?? throw new ArgumentNullException(nameof(restClient));
            this.serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));
            this.config = config ?? throw new ArgumentNullException(nameof(config));
        }


        /// <summary>
        /// Routes are appended in endpoint order, and an endpoint whose payload has no Routes adds
        /// nothing. EndPoints must be non-null. An empty array returns an empty list, not null.
        /// </summary>
        public List<Route> GetPaths()
        {
            // This is skipped when a base address is already set, so an existing client
            // configuration is kept.
            if (restClient.BaseAddress == null)
            {
                restClient.Switch(config.WazeRest);
            }
            List<Route> routes  = new List<Route>();
            foreach (var endpoint in config.WazeRest.EndPoints)
            {
                if (!restClient.TryReadAsString(endpoint, out string strData, out Exception readAsStringError))
                {
                    Logger.Warn($"{endpoint} | Error on get paths. {readAsStringError.Message}");
                }
                else
                {

                    if (!serializer.TryDeserialize(strData, out WazeDto wazeDataDto, out Exception deserializeError))
                    {
                        Logger.Warn($"{endpoint} | Error while Deserialize Json for {typeof(WazeDto).FullName}: {deserializeError.Message}");
                    }
                    else if (wazeDataDto?.Routes != null)
                    {
                        routes.AddRange(wazeDataDto.Routes);
                    }
                    
                }
            }

            return routes;
        }

    }
}
