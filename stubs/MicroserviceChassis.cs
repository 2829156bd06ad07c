// Stand-in for the shared microservice chassis: the generic host that runs a service.
namespace Braroro.Elvovia.TC.Omnia.Libs.MicroserviceChassis
{
    #region Using Directives

    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Hosting;
    using Abstractions.Rest;
    using Elvovia.Libs.DependencyInjection;
    using Elvovia.Libs.Serialization;
    using MemoryStorage;
    using Messaging;
    using PubSub;
    using Rest.Microsoft;
    using StatusMap;

    #endregion

    public static class ServiceProgram
    {
        /// <summary>
        /// Runs the host with appsettings.json from beside the program and the environment variables,
        /// the shared services and the factory's registrations, until shutdown.
        /// </summary>
        public static async Task Main(DependencyFactoryBase factory, CancellationToken cancellationToken = default)
        {
            var builder = Host.CreateApplicationBuilder(new HostApplicationBuilderSettings
            {
                ContentRootPath = AppContext.BaseDirectory
            });
            builder.Services.AddSingleton<IRestClient, RestClient>();
            builder.Services.AddSingleton<IJsonSerializer, NewtonsoftJsonSerializer>();
            builder.Services.AddSingleton<IStatusMap, MemoryStatusMap>();
            builder.Services.AddSingleton<IMessageBroker, FileMessageBroker>();
            factory.Initialize(builder.Services);
            await builder.Build().RunAsync(cancellationToken);
        }
    }
}
