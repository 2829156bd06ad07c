/*
 * Wires the adapter into the dependency container: the Waze agent implementation, the
 * configuration bound to its section, and CoreService as the hosted service.
 */
namespace Braroro.Elvovia.TC.Omnia.WazeTravelTimeAdapter
{
    #region Using Directives

    using Agent;
    using Config;
    using Libs.Abstractions.Config;
    using Libs.Abstractions.ServiceHosting;
    using Libs.MemoryStorage;
    using Libs.Messaging;
    using Libs.PubSub;
    using Libs.Rest.Microsoft;
    using Libs.StatusMap;
    using Elvovia.Libs.DependencyInjection;
    using Elvovia.Libs.Serialization;

    #endregion

    internal class DependencyFactory : DependencyFactoryBase<DependencyFactory>
    {
        protected override void OnInitialize()
        {

            // CoreService receives the agent through IWazeAgent, so changing this registration
            // changes where routes come from.
            RegisterType<IWazeAgent, WazeAgent>();
            
            this.RegisterConfig<IAdapterConfig, AdapterConfig>();

            this.RegisterService<CoreService>();

        }
    }
}
