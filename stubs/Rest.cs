// Stand-in for the shared REST library: a client over HttpClient and its configuration.
namespace Braroro.Elvovia.TC.Omnia.Libs.Rest.Microsoft.Config
{
    /// <summary>
    /// Where a REST client sends its requests.
    /// </summary>
    public class RestClientConfiguration
    {
        public string BaseAddress { get; set; }
    }
}

namespace Braroro.Elvovia.TC.Omnia.Libs.Rest.Microsoft
{
    #region Using Directives

    using System;
    using System.Net.Http;
    using Abstractions.Rest;
    using Config;

    #endregion

    /// <summary>
    /// Reads endpoints over HTTP, relative to the base address of the configuration it was switched to.
    /// </summary>
    public class RestClient : IRestClient
    {
        private HttpClient httpClient = new HttpClient();

        public Uri BaseAddress => httpClient.BaseAddress;

        public void Switch(RestClientConfiguration config)
        {
            httpClient = new HttpClient { BaseAddress = new Uri(config.BaseAddress) };
        }

        /// <summary>
        /// False, with the error, when the request fails or its status is not a success.
        /// </summary>
        public bool TryReadAsString(string endpoint, out string data, out Exception error)
        {
            try
            {
                data = httpClient.GetStringAsync(endpoint).GetAwaiter().GetResult();
                error = null;
                return true;
            }
            catch (Exception e)
            {
                data = null;
                error = e;
                return false;
            }
        }
    }
}
